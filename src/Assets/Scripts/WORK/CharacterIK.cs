using UnityEngine;

// How much the character's head and right hand follow their IK targets, given to its Animator in its IK pass.
public class CharacterIK : MonoBehaviour
{
	public float head_weight = 1.0f;
	public float right_hand_weight = 1.0f;

	void OnAnimatorIK(int layerIndex)
	{
		// The Animator takes IK weights only during its IK pass, so they are set here.
		Animator animator = GetComponent<Animator>();
		animator.SetLookAtWeight(head_weight);
		animator.SetIKPositionWeight(AvatarIKGoal.RightHand, right_hand_weight);
	}
}
