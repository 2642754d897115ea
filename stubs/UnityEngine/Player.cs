// Stand-in for the Unity player itself: the scene, the life cycle (Awake, OnEnable, Start, Update, OnDisable,
// OnDestroy), the fixed-step frame loop with coroutines and Invoke, SendMessage, Destroy at the end of the frame,
// Instantiate, Resources, LoadLevel, the filling of what the unwritten scenes and prefabs held, and Run (the host).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal interface ITick { void Tick(); }

	public static class Player
	{
		/// <summary>
		/// Every frame moves the clock by exactly this step (clock = frame × 0.02), so a 0.5 s wait
		/// is 25 frames on any machine; Unity's frames follow real time and vary in length.
		/// </summary>
		internal const float Step = 0.02f;
		internal static readonly List<GameObject> objs = new List<GameObject>();
		internal static readonly List<Component> all = new List<Component>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Coroutine, string>> invokes = new List<KeyValuePair<Coroutine, string>>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly HashSet<GameObject> registered = new HashSet<GameObject>();
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		internal static long frame;
		internal static double clock, levelStart;
		internal static bool loadPending, quit;
		static Action build;
		static TextWriter output;
		static int fillDepth;

		// A prefab asset: a GameObject outside the scene carrying the scripts; Resources.Load(path) gives it.
		public static GameObject RegisterPrefab(string path, params Type[] scripts)
		{
			GameObject g = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
			foreach (Type t in scripts) g.AddComponent(t);
			if (prefabs.ContainsKey(path)) registered.Remove(prefabs[path]);
			prefabs[path] = g;
			registered.Add(g);
			return g;
		}

		public static void Print(string line) { (output ?? Console.Out).WriteLine(line); }

		public static void Run(Action buildScene0, TextReader input, TextWriter output)
		{
			TextWriter old = Player.output;
			Player.output = output;
			try
			{
				Reset();
				build = buildScene0;
				Safe(build);
				Frame();
				string line;
				while (!quit && (line = input.ReadLine()) != null) Safe(() => Host.Command(line));
			}
			finally { output.Flush(); Player.output = old; }
		}

		static void Reset()
		{
			foreach (GameObject g in objs) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			objs.Clear(); all.Clear(); doomed.Clear(); routines.Clear(); invokes.Clear(); nextFrame.Clear();
			frame = 0; clock = levelStart = 0; loadPending = quit = false;
			PlayerPrefs.Reset();
			Random.Reset();
		}

		// ---- frames
		internal static void Frame()
		{
			if (quit) return;
			frame++;
			clock = frame * (double)Step;
			Action[] answers = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in answers) Safe(a);
			for (int i = 0; i < all.Count; i++)
			{
				Component c = all[i];
				if (!c.started && Ready(c)) { c.started = true; Call(c, "Start", false, null); }
			}
			int n = all.Count;
			for (int i = 0; i < n; i++) if (all[i].started && Ready(all[i])) Call(all[i], "Update", false, null);
			foreach (Coroutine r in routines.ToArray())
			{
				if (r.owner.destroyed) r.done = true;
				if (!r.done && frame >= r.frame && clock + 1e-4 >= r.at && (r.wait == null || r.wait.done)) Resume(r);
			}
			routines.RemoveAll(r => r.done);
			foreach (KeyValuePair<Coroutine, string> iv in invokes.ToArray())
				if (frame >= iv.Key.frame && clock + 1e-4 >= iv.Key.at)
				{
					invokes.Remove(iv);
					if (!iv.Key.owner.destroyed) Call(iv.Key.owner, iv.Value, false, null);
				}
			n = all.Count;
			for (int i = 0; i < n; i++)
				if (all[i] is ITick && all[i].started && Ready(all[i]))
					try { ((ITick)all[i]).Tick(); }
					catch (Exception x) { Report(x); }
			EndOfFrame();
		}

		static bool Ready(Component c)
		{
			Behaviour b = c as Behaviour;
			return (object)b != null && b.awoken && b.enabled && !b.destroyed && !b.dying && !b.go.dying && b.go.activeInHierarchy;
		}

		internal static void Wait(float seconds)
		{
			long n = (long)Math.Ceiling(seconds / Step - 1e-3);
			for (long i = 0; i < n && !quit; i++) Frame();
		}

		static void EndOfFrame()
		{
			for (int i = 0; i < doomed.Count; i++) Kill(doomed[i]);
			doomed.Clear();
			if (loadPending)
			{
				loadPending = false;
				foreach (GameObject g in objs.ToArray()) if ((object)g.transform.p == null && !g.keep && !g.destroyed) Kill(g);
				levelStart = clock;
				Safe(build);
			}
			objs.RemoveAll(g => g.destroyed);
			all.RemoveAll(c => c.destroyed);
		}

		internal static void Quit()
		{
			if (quit) return;
			foreach (string m in new[] { "OnApplicationPause", "OnApplicationQuit" })
				foreach (Component c in all.ToArray())
					if (c.awoken && !c.destroyed && c.go.activeInHierarchy) Call(c, m, true, true);
			quit = true;
		}

		// ---- life cycle
		internal static void Added(Component c)
		{
			if (c.go.asset) return;
			all.Add(c);
			Wake(c);
		}

		internal static void Changed(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			if (now && !was) Activate(g);
			else if (was && !now) Deactivate(g);
		}

		static void Activate(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) Wake(c);
			foreach (Transform t in g.transform.kids.ToArray()) if (t.go.activeInHierarchy) Activate(t.go);
		}

		static void Wake(Component c)
		{
			if (c.placeholder || c.destroyed || !c.go.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Fill(c); Call(c, "Awake", false, null); }
			Behaviour b = c as Behaviour;
			if ((object)b != null && b.enabled && !b.live && b.go.activeInHierarchy) { b.live = true; Call(b, "OnEnable", false, null); }
		}

		static void Deactivate(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) Sleep(c);
			foreach (Transform t in g.transform.kids.ToArray()) if (t.go.activeSelf) Deactivate(t.go);
		}

		static void Sleep(Component c)
		{
			StopCoroutines(c, null);
			if (c.live) { c.live = false; Call(c, "OnDisable", false, null); }
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || b.placeholder || b.destroyed || !b.go.activeInHierarchy) return;
			if (b.enabled && !b.live) { b.live = true; Call(b, "OnEnable", false, null); }
			else if (!b.enabled && b.live) { b.live = false; Call(b, "OnDisable", false, null); }
		}

		internal static void SetParent(Transform t, Transform parent)
		{
			if ((object)t.p == parent) return;
			bool was = t.go.activeInHierarchy;
			Vector3 w = t.position;
			if ((object)t.p != null) t.p.kids.Remove(t);
			t.p = parent;
			if ((object)parent != null) parent.kids.Add(t);
			t.position = w;
			bool asset = (object)parent != null && parent.go.asset;
			if (asset != t.go.asset) SetAsset(t.go, asset);
			Changed(t.go, was);
		}

		static void SetAsset(GameObject g, bool asset)
		{
			g.asset = asset;
			if (asset) { objs.Remove(g); all.RemoveAll(c => ReferenceEquals(c.go, g)); }
			else { objs.Add(g); foreach (Component c in g.comps) if (!c.placeholder) all.Add(c); }
			foreach (Transform t in g.transform.kids) SetAsset(t.go, asset);
		}

		// ---- destroy
		internal static void Destroy(Object o)
		{
			// Destroying a Transform is silently ignored; Unity refuses it too, but logs an error.
			if ((object)o == null || o.destroyed || o.dying || o is Transform) return;
			o.dying = true;
			doomed.Add(o);
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if ((object)g != null)
			{
				if (g.activeInHierarchy) Deactivate(g);
				if ((object)g.transform.p != null) { g.transform.p.kids.Remove(g.transform); g.transform.p = null; }
				Bury(g);
			}
			else if ((object)c != null)
			{
				Sleep(c);
				if (c.awoken) Call(c, "OnDestroy", false, null);
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Bury(GameObject g)
		{
			foreach (Transform t in g.transform.kids.ToArray()) Bury(t.go);
			foreach (Component c in g.comps.ToArray())
			{
				StopCoroutines(c, null);
				if (c.awoken && !c.placeholder) Call(c, "OnDestroy", false, null);
				c.destroyed = true;
			}
			g.destroyed = true;
		}

		// ---- messages, coroutines, Invoke
		internal static MethodInfo Method(Type type, string name, int args)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, name, args);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
			return methods[key] = m;
		}

		// Calls name on a script, with arg when it takes one of that type, else with none; an IEnumerator it
		// returns runs as a coroutine. Exceptions are reported like Unity does, and play goes on.
		internal static bool Call(Component c, string name, bool hasArg, object arg)
		{
			if (!(c is MonoBehaviour)) return false;
			MethodInfo m = hasArg ? Method(c.GetType(), name, 1) : null;
			if (m != null)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				if (arg == null ? pt.IsValueType : !pt.IsInstanceOfType(arg)) m = null;
			}
			object[] a = m != null ? new[] { arg } : null;
			if (m == null) m = Method(c.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				IEnumerator e = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, a, null) as IEnumerator;
				if (e != null) StartCoroutine((MonoBehaviour)c, e, null);
			}
			catch (Exception x) { Report(x); }
			return true;
		}

		// SendMessage with DontRequireReceiver: every script on an active object that has the method.
		internal static void Send(GameObject g, string name, bool hasArg, object arg)
		{
			if ((object)g == null || g.destroyed || !g.activeInHierarchy || string.IsNullOrEmpty(name)) return;
			foreach (Component c in g.comps.ToArray()) if (!c.placeholder && !c.destroyed) Call(c, name, hasArg, arg);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine r = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(r);
			Resume(r);
			return r;
		}

		static void Resume(Coroutine r)
		{
			try { if (!r.routine.MoveNext()) { r.done = true; return; } }
			catch (Exception x) { r.done = true; Report(x); return; }
			object y = r.routine.Current;
			r.frame = frame + 1;
			r.at = y is WaitForSeconds ? clock + ((WaitForSeconds)y).seconds : 0;
			r.wait = y as Coroutine;
		}

		internal static void StopCoroutines(Component owner, string name)
		{
			foreach (Coroutine r in routines) if (r.owner == (object)owner && (name == null || r.name == name)) r.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string name, float time)
		{
			invokes.Add(new KeyValuePair<Coroutine, string>(new Coroutine { owner = owner, frame = frame + 1, at = clock + time }, name));
		}

		// A service's answer that arrives after the call that asked for it: at the start of the next frame.
		internal static void NextFrame(Action a) { nextFrame.Add(a); }

		internal static void Safe(Action a)
		{
			try { if (a != null) a(); }
			catch (Exception x) { Report(x); }
		}

		/// <summary>
		/// Prints one line with the exception and the first frame in game code, skipping stub,
		/// framework and test frames; Unity's console keeps the full stack.
		/// </summary>
		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string at = "";
			foreach (StackFrame f in new StackTrace(e, true).GetFrames())
			{
				MethodBase m = f.GetMethod();
				Type t = m == null ? null : m.DeclaringType;
				if (t == null || t.Assembly == typeof(Player).Assembly) continue;
				string asm = t.Assembly.GetName().Name;
				if (asm.StartsWith("System") || asm.StartsWith("Microsoft") || asm == "mscorlib" || asm == "netstandard" || asm.StartsWith("xunit")) continue;
				string method = m.Name;
				if (t.Name.StartsWith("<") && t.DeclaringType != null) { method = t.Name.Substring(1, Math.Max(0, t.Name.IndexOf('>') - 1)); t = t.DeclaringType; }
				at = " at " + t.FullName.Replace('+', '.') + "." + method;
				if (f.GetFileName() != null) at += " (" + Path.GetFileName(f.GetFileName()) + ":" + f.GetFileLineNumber() + ")";
				break;
			}
			Print("exception: " + e.GetType().Name + ": " + e.Message.Replace('\n', ' ').Replace("\r", "") + at);
		}

		// ---- what the unwritten scenes held: public Unity-object fields still null get a child (or a blank asset)
		static void Fill(Component c)
		{
			// Unity leaves an unassigned reference field empty; here, just before Awake, each
			// public non-readonly field of a Unity-object type that is still null gets a new child
			// object named after the field, carrying a component of the field's type, or else a
			// blank asset. Null entries of such arrays are filled the same way, and a null array
			// becomes empty. Stub scripts are skipped, and the depth cap stops the chain in which
			// a made component's own Wake fills it in turn.
			if (fillDepth >= 6 || c.GetType().Assembly == typeof(Player).Assembly) return;
			fillDepth++;
			try
			{
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.IsInitOnly) continue;
					Type t = f.FieldType;
					if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()))
					{
						Array a = (Array)f.GetValue(c);
						if (a == null) f.SetValue(c, a = Array.CreateInstance(t.GetElementType(), 0));
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) == null) a.SetValue(Make(c, f.Name + "[" + i + "]", t.GetElementType()), i);
					}
					else if (typeof(Object).IsAssignableFrom(t) && f.GetValue(c) == null) f.SetValue(c, Make(c, f.Name, t));
				}
			}
			finally { fillDepth--; }
		}

		static object Make(Component owner, string name, Type t)
		{
			if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
			{
				if (t.IsAbstract) return null;
				Object o = (Object)Activator.CreateInstance(t, true);
				o.name = name;
				return o;
			}
			GameObject g = new GameObject(name);
			g.transform.p = owner.transform;
			owner.transform.kids.Add(g.transform);
			if (t == typeof(GameObject)) return g;
			if (t.IsAssignableFrom(typeof(Transform))) return g.transform;
			Type ct = Concrete(t);
			return ct == null ? null : g.AddComponent(ct);
		}

		internal static Type Concrete(Type t)
		{
			if (!t.IsAbstract) return t;
			if (t == typeof(Collider)) return typeof(BoxCollider);
			if (t == typeof(Renderer)) return typeof(MeshRenderer);
			if (t == typeof(UIRect)) return typeof(UIWidget);
			if (t == typeof(UITweener)) return typeof(TweenPosition);
			return null;
		}

		// ---- Instantiate / NGUITools.AddChild: a live copy, references inside the original remapped to the copy
		internal static Object Instantiate(Object original, GameObject parent)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).go : null);
			if ((object)src == null) return original.Copy();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, map);
			foreach (KeyValuePair<object, object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			root.name = src.name + "(Clone)";
			root.fromPrefab = registered.Contains(src);
			if ((object)parent != null)
			{
				root.transform.p = parent.transform;
				parent.transform.kids.Add(root.transform);
				root.transform.localPosition = Vector3.zero;
				root.transform.localRotation = Quaternion.identity;
				root.transform.localScale = Vector3.one;
			}
			if ((object)parent == null || !parent.asset) SetAsset(root, false);
			if (root.activeInHierarchy) Activate(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, true) { tag = src.tag, active = src.active };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(c.GetType());
				n.go = g;
				n.placeholder = c.placeholder;
				g.comps.Add(n);
				map[c] = n;
			}
			foreach (Transform k in src.transform.kids)
			{
				Transform n = CopyTree(k.go, map).transform;
				n.p = g.transform;
				g.transform.kids.Add(n);
			}
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			// Copies every instance field from the script type down to Component, private ones
			// included, remapping references into the copy; delegate fields stay null. Unity's
			// Instantiate copies only serialized fields.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object m;
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out m) ? m : v;
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array c = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType) for (int i = 0; i < a.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
				return c;
			}
			if (v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) c.Add(Remap(e, map));
				return c;
			}
			return v;
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (Component c in all)
				if (!c.destroyed && !c.placeholder && type.IsInstanceOfType(c) && c.go.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled)) return c;
			return null;
		}

		// ---- Resources: registered prefabs, bare prefabs under Prefab/, Resources/<path>.bytes as TextAsset, blank art
		internal static Object Load(string path, Type type)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			GameObject g;
			if (type == null || type == typeof(GameObject))
			{
				if (prefabs.TryGetValue(path, out g)) return g;
				// An unregistered path under Prefab/ yields a new empty prefab, cached for later
				// loads, whereas Unity returns null for a path with no asset.
				if (path.StartsWith("Prefab/")) return prefabs[path] = new GameObject(last, true);
			}
			if (type == null || type == typeof(TextAsset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
				return File.Exists(file) ? new TextAsset { name = last, bytes = File.ReadAllBytes(file) } : null;
			}
			if (!typeof(Object).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(GameObject)) return null;
			// Any other concrete non-component asset type comes back as a blank new instance named
			// after the path's last part, whereas Unity returns null when nothing is there.
			Object o = (Object)Activator.CreateInstance(type, true);
			o.name = last;
			return o;
		}
	}
}
