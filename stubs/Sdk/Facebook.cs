// Stand-in for the Facebook SDK for Unity (FB, FBResult): there is no Facebook server here, so
// Init completes at once and PublishInstall gets no answer back (an empty text). Not the maker's
// code: written from the game's calls.
using UnityEngine;

public delegate void InitDelegate();

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text)
	{
		Text = text;
	}

	public string Text { get; private set; }
}

public static class FB
{
	public static void Init(InitDelegate onInitComplete)
	{
		Engine.Print("facebook", "Init");
		if (onInitComplete != null)
		{
			onInitComplete();
		}
	}

	public static void PublishInstall(FacebookDelegate callback)
	{
		Engine.Print("facebook", "PublishInstall");
		if (callback != null)
		{
			callback(new FBResult(string.Empty));
		}
	}
}
