// Stand-in for the Unity player's object model: Object (with Unity's "fake null"), GameObject, Component,
// Behaviour, MonoBehaviour (coroutines, Invoke), Transform, the yield instructions and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed, dying;

		public virtual string name { get { return objName; } set { objName = value; } }
		internal virtual bool Alive { get { return !destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || !a.Alive, bn = (object)b == null || !b.Alive;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		internal Object Copy() { Object o = (Object)MemberwiseClone(); o.dying = o.destroyed = false; return o; }

		public static void Destroy(Object obj) { Player.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).go;
			while ((object)g.transform.p != null) g = g.transform.p.go;
			g.keep = true;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Player.Instantiate(original, null); }
		public static Object FindObjectOfType(Type type) { return Player.FindObjectOfType(type); }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool placeholder, awoken, started, live;

		internal override bool Alive { get { return !destroyed && !placeholder; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		/// <summary>
		/// Sends without requiring a receiver, whereas Unity's SendMessage(string) defaults to
		/// RequireReceiver and logs an error when no script has the method.
		/// </summary>
		public void SendMessage(string methodName) { Player.Send(go, methodName, false, null); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set { if (on != value) { on = value; Player.EnabledChanged(this); } }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			return Player.StartCoroutine(this, (IEnumerator)Player.Method(GetType(), methodName, 0).Invoke(this, null), methodName);
		}
		public void StopCoroutine(string methodName) { Player.StopCoroutines(this, methodName); }
		public void StopAllCoroutines() { Player.StopCoroutines(this, null); }
		public void Invoke(string methodName, float time) { Player.Invoke(this, methodName, time); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool asset, keep, fromPrefab, active = true;
		readonly Transform tr;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
			if (!asset) Player.objs.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		internal string tag = "Untagged";
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !asset && ((object)tr.p == null || tr.p.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Player.Changed(this, was);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		internal Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (!c.placeholder && type.IsInstanceOfType(c)) return c;
			return Placeholder(type, 0);
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> r = new List<T>();
			foreach (Component c in comps) if (!c.placeholder && c is T) r.Add((T)c);
			// Pads the result with null-equal placeholders to at least two entries, whereas Unity
			// returns only the components present, possibly an empty array.
			for (int i = 0; r.Count < 2; i++) r.Add((T)Placeholder(typeof(T), i));
			return r.ToArray();
		}
		// The index-th stand-in T that compares equal to null, made on first request.
		internal Component Placeholder(Type type, int index)
		{
			type = Player.Concrete(type);
			if (type == null) return null;
			List<Component> ph = comps.FindAll(c => c.placeholder && c.GetType() == type);
			while (ph.Count <= index)
			{
				Component p = (Component)Activator.CreateInstance(type, true);
				p.go = this;
				p.placeholder = true;
				comps.Add(p);
				ph.Add(p);
			}
			return ph[index];
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type)
		{
			Component c = comps.Find(x => x.placeholder && x.GetType() == type);
			if ((object)c != null) { comps.Remove(c); c.placeholder = false; }
			else { c = (Component)Activator.CreateInstance(type, true); c.go = this; }
			comps.Add(c);
			Player.Added(c);
			return c;
		}
	}

	public class Transform : Component
	{
		internal Transform p;
		internal readonly List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Transform parent { get { return p; } set { Player.SetParent(this, value); } }
		public int childCount { get { return kids.Count; } }

		// Rotation is not taken into account: the UI only moves and scales.
		public Vector3 position
		{
			get { return (object)p == null ? localPosition : p.position + Vector3.Scale(p.lossyScale, localPosition); }
			set
			{
				if ((object)p == null) { localPosition = value; return; }
				Vector3 s = p.lossyScale, d = value - p.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		internal Vector3 lossyScale { get { return (object)p == null ? localScale : Vector3.Scale(p.lossyScale, localScale); } }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= kids.Count) throw new UnityException("Transform child out of bounds");
			return kids[index];
		}
		// The scenes are not written: a path that isn't there is made, one bare object per missing name.
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string n in name.Split('/'))
			{
				Transform c = t.kids.Find(k => k.go.name == n);
				if ((object)c == null)
				{
					// Unlike Unity, whose FindChild gives null for a missing path, this never
					// returns null.
					c = new GameObject(n, t.go.asset).transform;
					c.p = t;
					t.kids.Add(c);
				}
				t = c;
			}
			return t;
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal long frame;
		internal double at;
		internal Coroutine wait;
	}

	public class UnityException : Exception { public UnityException(string message) : base(message) { } }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
