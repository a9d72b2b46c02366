/*
 * Exposes SoundManager playback as a component method that takes a path.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
	public void PlaySound( string path )
	{
        SoundManager.Instance.Play(path);
	}
}
