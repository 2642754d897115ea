// Stand-in for the rewarded-video ad service: an ad shows and finishes at once; as on a phone,
// its result reaches the game afterwards, on the next frame.
using System;

public static class Advertisement
{
	public static void ShowRewarded(Action<bool> finished)
	{
		UnityEngine.Player.Print("ad: rewarded ad shown, finished");
		UnityEngine.Player.NextFrame(() => finished(true));
	}
}
