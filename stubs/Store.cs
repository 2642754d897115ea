// Stand-in for the in-app purchase (billing) service: every purchase fails as unpaid.
// Only the tests may switch it to paid (Paid is internal, visible to the Tests assembly alone).
using System;

public static class Store
{
	internal static bool Paid;

	public static void Purchase(string productId, Action<bool> result)
	{
		UnityEngine.Player.Print("store: purchase " + productId + (Paid ? " paid" : " unpaid"));
		result(Paid);
	}
}
