// Stand-in for the rest of the Unity engine that the game touches: colliders, renderers, audio (silent),
// camera/input/physics (no mouse-up ever arrives), TextAsset, Resources, PlayerPrefs (a file) and Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public abstract class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { public Vector3 center, size; }
	public abstract class Renderer : Component { public Material[] materials = { new Material() }; }
	public class MeshRenderer : Renderer { }
	public class Material : Object { public int renderQueue; }
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		public void Play() { }
	}
	public class TextAsset : Object { public byte[] bytes { get; internal set; } }

	public class Camera : Behaviour
	{
		/// <summary>
		/// Always null in this stub; Unity returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return null; } }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
	}
	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		/// <summary>
		/// Never true in this stub, and Raycast below never hits, unlike Unity on a real release.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return false; }
	}
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Player.Load(path, null); }
		public static Object Load(string path, Type systemTypeInstance) { return Player.Load(path, systemTypeInstance); }
	}

	public static class Application
	{
		public static void Quit() { Player.Quit(); }
		public static void OpenURL(string url) { Player.Print("open url: " + url); }
		/// <summary>
		/// The index is ignored: at the end of the frame the scene builder given to Player.Run runs
		/// again, whereas Unity loads the scene with that index.
		/// </summary>
		public static void LoadLevel(int index) { Player.loadPending = true; }
	}

	// One line per key: key TAB value, with \t \n \r \\ escaped; the file is rewritten on each change.
	public static class PlayerPrefs
	{
		static SortedDictionary<string, string> data;

		internal static void Reset() { data = null; }
		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}
		static SortedDictionary<string, string> Data
		{
			get
			{
				if (data != null) return data;
				data = new SortedDictionary<string, string>(StringComparer.Ordinal);
				if (File.Exists(FilePath))
					foreach (string l in File.ReadAllLines(FilePath))
					{
						int i = l.IndexOf('\t');
						if (i >= 0) data[Unescape(l.Substring(0, i))] = Unescape(l.Substring(i + 1));
					}
				return data;
			}
		}

		public static void SetString(string key, string value) { Data[key] = value ?? ""; Save(); }
		public static string GetString(string key) { string v; return Data.TryGetValue(key, out v) ? v : ""; }
		public static void DeleteAll() { Data.Clear(); Save(); }

		static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in data) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
