using UnityEngine;

// How much the character's head and right hand follow their IK targets, given to its Animator.
public class CharacterIK : MonoBehaviour
{
	public float head_weight = 1.0f;
	public float right_hand_weight = 1.0f;

	void Update()
	{
		Animator animator = GetComponent<Animator>();
		animator.SetLookAtWeight(head_weight);
		animator.SetIKPositionWeight(AvatarIKGoal.RightHand, right_hand_weight);
	}
}
