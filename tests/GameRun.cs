// Runs the game as the README starts it, one process per start, with its own PlayerPrefs and saved-game files,
// feeding commands on standard input and returning what it printed.
// The usings of every test file.
global using System;
global using System.Collections;
global using System.Collections.Generic;
global using System.Globalization;
global using System.IO;
global using System.Linq;
global using System.Text.RegularExpressions;
global using Xunit;
global using static GameRun;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;

public sealed class GameRun : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public string PrefsFile { get { return Path.Combine(dir, "PlayerPrefs.txt"); } }
	public string Seed = "1";

	public GameRun() { Directory.CreateDirectory(dir); }

	// Where the popups hang.
	public const string Pop = "PopupControl/POPUP_ROUTE/";
	// Taps that close the first start's story and attendance popups and a later start's notice; a tap on the box.
	public const string Story = "tap " + Pop + "StroyPopup/CloseBtn", Attendance = "tap " + Pop + "AttendancePopup/OKBtn",
		Notice = "tap " + Pop + "AdvertisingPopup/CloseBtn", Box = "tap GameSceneScript/TouchBtn";

	// A player past the first start (story and attendance closed), with the coins and hearts given.
	public static GameRun Player(int coins = 0, int hearts = 10)
	{
		var game = new GameRun();
		game.Start(Story, Attendance, "quit");
		game.Money(coins, hearts);
		return game;
	}

	// Edits the saved coins (a Hashtable blob) and hearts ("Jewel", plain text).
	public void Money(int coins, int hearts)
	{
		EditSave<Hashtable>("OwnBoxCount", t => t["Coin"] = coins);
		Set("Jewel", hearts.ToString());
	}

	// Changes a value the game saves as plain text.
	public void Set(string key, string value)
	{
		string[] lines = File.ReadAllLines(PrefsFile);
		lines[Array.FindIndex(lines, l => l.StartsWith(key + "\t"))] = key + "\t" + value;
		File.WriteAllLines(PrefsFile, lines);
	}

	// One command list from commands and lists of commands.
	public static string[] Cmds(params object[] parts)
	{
		return parts.SelectMany(p => p as IEnumerable<string> ?? new[] { (string)p }).ToArray();
	}

	public string Start(params string[] commands)
	{
		var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"))
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			WorkingDirectory = dir, UseShellExecute = false,
		};
		psi.Environment["PLAYERPREFS_FILE"] = PrefsFile;
		psi.Environment["PLAYGAMES_SAVE_FILE"] = Path.Combine(dir, "SavedGame.bin");
		psi.Environment["RANDOM_SEED"] = Seed;
		using (Process p = Process.Start(psi))
		{
			var err = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(string.Join("\n", commands) + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException(output); }
			err.Wait();
			return output;
		}
	}

	// Changes one value the game saved (a BinaryFormatter blob in the PlayerPrefs file) while the game is
	// closed, as when the phone's clock has moved on since the last start.
	public void EditSave<T>(string key, Action<T> edit)
	{
		string[] lines = File.ReadAllLines(PrefsFile);
		int i = Array.FindIndex(lines, l => l.StartsWith(key + "\t"));
		var formatter = new BinaryFormatter();
		T value = (T)formatter.Deserialize(new MemoryStream(Convert.FromBase64String(lines[i].Substring(key.Length + 1))));
		edit(value);
		var stream = new MemoryStream();
		formatter.Serialize(stream, value);
		lines[i] = key + "\t" + Convert.ToBase64String(stream.ToArray());
		File.WriteAllLines(PrefsFile, lines);
	}

	// The n-th `screen` of a run's output (from 0; -1 is the last).
	public static string Screen(string output, int n)
	{
		string[] screens = output.Split("> screen\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
		return screens[n < 0 ? screens.Length + n : n];
	}

	// The text of a screen's `label PATH = TEXT` line, or null.
	public static string Label(string screen, string path) { return Line("label ", screen, path); }

	// The name of a screen's `sprite PATH = NAME` line, or null.
	public static string Sprite(string screen, string path) { return Line("sprite ", screen, path); }

	static string Line(string kind, string screen, string path)
	{
		Match m = Regex.Match(screen, "^" + kind + Regex.Escape(path) + " = (.*)$", RegexOptions.Multiline);
		return m.Success ? m.Groups[1].Value : null;
	}

	public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }
}
