// Stand-in for Iddiction's Xplode SDK (cross-promotion): there is no promotion server or screen
// here, so Initialize succeeds and a promotion is dismissed at once. Not the maker's code: written
// from the game's calls.
using System;
using UnityEngine;

namespace Iddiction
{
	public static class Xplode
	{
		// onComplete gets the error, or null when it went well.
		public static void Initialize(string appId, string token, Action<string> onComplete)
		{
			Engine.Print("xplode", "Initialize " + appId);
			if (onComplete != null)
			{
				onComplete(null);
			}
		}

		public static void PresentPromotion(string breakpoint, Action onDismiss)
		{
			Engine.Print("xplode", "PresentPromotion " + breakpoint);
			if (onDismiss != null)
			{
				onDismiss();
			}
		}
	}
}
