// Runs the game as the README starts it, one process per start, with its own PlayerPrefs and saved-game files,
// feeding commands on standard input and returning what it printed.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;

public sealed class GameRun : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public string PrefsFile { get { return Path.Combine(dir, "PlayerPrefs.txt"); } }
	public string Seed = "1";

	public GameRun() { Directory.CreateDirectory(dir); }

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

	public static string Label(string screen, string path)
	{
		Match m = Regex.Match(screen, "^label " + Regex.Escape(path) + " = (.*)$", RegexOptions.Multiline);
		return m.Success ? m.Groups[1].Value : null;
	}

	public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }
}
