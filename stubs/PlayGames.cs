// Stand-in for Google Play Games: sign-in as a local player, a saved game kept in a file
// (path from PLAYGAMES_SAVE_FILE, default beside the program), leaderboard scores kept and printed.
using System;
using System.Collections.Generic;
using System.IO;

public static class PlayGames
{
	public static bool IsSignedIn { get; private set; }
	static readonly SortedDictionary<string, long> Scores = new SortedDictionary<string, long>();

	static string SaveFile
	{
		get { return Environment.GetEnvironmentVariable("PLAYGAMES_SAVE_FILE") ?? Path.Combine(AppContext.BaseDirectory, "SavedGame.bin"); }
	}

	/// <summary>
	/// Always succeeds at once as a local player, whereas a real Play Games sign-in can fail or be
	/// cancelled by the user.
	/// </summary>
	public static bool SignIn()
	{
		IsSignedIn = true;
		UnityEngine.Player.Print("play games: signed in as local player");
		return true;
	}

	public static void SignOut()
	{
		IsSignedIn = false;
		UnityEngine.Player.Print("play games: signed out");
	}

	public static void ReportScore(string board, long score)
	{
		if (!IsSignedIn) return;
		long old;
		if (!Scores.TryGetValue(board, out old) || score > old) Scores[board] = score;
	}

	public static void ShowLeaderboard()
	{
		UnityEngine.Player.Print("play games: leaderboard");
		foreach (KeyValuePair<string, long> s in Scores) UnityEngine.Player.Print("  " + s.Key + " = " + s.Value);
	}

	public static bool WriteSavedGame(byte[] data)
	{
		if (!IsSignedIn || data == null) return false;
		File.WriteAllBytes(SaveFile, data);
		UnityEngine.Player.Print("play games: saved game written (" + data.Length + " bytes)");
		return true;
	}

	public static byte[] ReadSavedGame()
	{
		if (!IsSignedIn || !File.Exists(SaveFile)) return null;
		UnityEngine.Player.Print("play games: saved game read");
		return File.ReadAllBytes(SaveFile);
	}
}
