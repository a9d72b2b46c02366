using UnityEngine;

// Plays a movie full screen.
public class VideoPlayer : NUSingletonMonoBehaviour<VideoPlayer>
{
	public void Play(string file)
	{
		Handheld.PlayFullScreenMovie(file, Color.black, FullScreenMovieControlMode.CancelOnInput);
	}
}
