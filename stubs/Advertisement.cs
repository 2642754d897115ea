// Stand-in for the rewarded-video ad service: an ad shows and finishes at once.
using System;

public static class Advertisement
{
	public static void ShowRewarded(Action<bool> finished)
	{
		UnityEngine.Player.Print("ad: rewarded ad shown, finished");
		finished(true);
	}
}
