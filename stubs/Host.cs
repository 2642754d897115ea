// Stand-in for the phone's touch screen and display: the host commands that Player.Run reads
// (tap, type, wait, screen, quit) and the text that stands for what the screen shows.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

internal static class Host
{
	internal static void Command(string line)
	{
		Player.Print("> " + line);
		string cmd = line.TrimStart();
		int sp = cmd.IndexOf(' ');
		string verb = sp < 0 ? cmd.Trim() : cmd.Substring(0, sp), rest = sp < 0 ? "" : cmd.Substring(sp + 1);
		float s;
		if (verb == "") return;
		else if (verb == "tap") Tap(rest.Trim());
		else if (verb == "type") Type(rest);
		else if (verb == "wait" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) Player.Wait(s);
		else if (verb == "screen" && rest.Trim() == "") Screen();
		else if (verb == "quit" && rest.Trim() == "") Player.Quit();
		else Player.Print("unknown command: " + line);
	}

	static IEnumerable<GameObject> Roots()
	{
		foreach (GameObject g in Player.objs.ToArray()) if (!g.destroyed && (object)g.transform.p == null) yield return g;
	}

	static IEnumerable<GameObject> Kids(GameObject g)
	{
		foreach (Transform t in g.transform.kids.ToArray()) yield return t.go;
	}

	// Names from the root, '/' between them; of several objects with one name, the first active one,
	// or with "#N" after the name the N-th of them (from 0), as a finger picks one of like slots.
	internal static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		return Walk(Roots(), parts, 0, true) ?? Walk(Roots(), parts, 0, false);
	}

	static GameObject Walk(IEnumerable<GameObject> level, string[] parts, int i, bool active)
	{
		string name = parts[i];
		int hash = name.LastIndexOf('#'), n = -1, k = 0;
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash); else n = -1;
		foreach (GameObject g in level)
		{
			if (g.name != name || (n >= 0 && k++ != n) || (active && !g.activeSelf)) continue;
			GameObject r = i == parts.Length - 1 ? g : Walk(Kids(g), parts, i + 1, active);
			if ((object)r != null) return r;
		}
		return null;
	}

	static void Tap(string path)
	{
		GameObject g = Find(path);
		if ((object)g == null) { Player.Print("tap: no object at " + path); return; }
		if (!g.activeInHierarchy) { Player.Print("tap: " + path + " is inactive"); return; }
		if (Covered(g, "tap: " + path)) return;
		foreach (Component c in g.comps)
			if (c is BoxCollider && !((BoxCollider)c).enabled) { Player.Print("tap: " + path + " has its collider disabled"); return; }
		Player.Send(g, "OnPress", true, true);
		Player.Send(g, "OnPress", true, false);
		Player.Send(g, "OnClick", false, null);
		Player.Frame();
	}

	static void Type(string rest)
	{
		int sp = rest.IndexOf(' ');
		string path = sp < 0 ? rest.Trim() : rest.Substring(0, sp);
		GameObject g = Find(path);
		if ((object)g == null) { Player.Print("type: no object at " + path); return; }
		if (Covered(g, "type: " + path)) return;
		g.GetComponent<UIInput>().Type(sp < 0 ? "" : rest.Substring(sp + 1));
		Player.Frame();
	}

	// A popup open under PopupControl/POPUP_ROUTE is a dialog over the whole screen: its backdrop takes
	// every touch outside it.
	static bool Covered(GameObject g, string what)
	{
		GameObject route = Find("PopupControl/POPUP_ROUTE");
		if ((object)route == null) return false;
		foreach (GameObject popup in Kids(route))
		{
			if (popup.destroyed || !popup.activeInHierarchy) continue;
			for (Transform t = g.transform; (object)t != null; t = t.p) if ((object)t.go == popup) return false;
			Player.Print(what + " is covered by " + popup.name);
			return true;
		}
		return false;
	}

	static void Screen()
	{
		bool any = false;
		foreach (GameObject g in Player.objs.ToArray())
			if (g.fromPrefab && !g.destroyed && g.activeInHierarchy) { Player.Print("popup: " + g.name); any = true; }
		if (!any) Player.Print("popup: none");
		foreach (GameObject g in Roots()) Show(g, g.name);
	}

	static void Show(GameObject g, string path)
	{
		if (!g.activeSelf) return;
		foreach (Component c in g.comps.ToArray())
		{
			UILabel l = c as UILabel;
			UISprite s = c as UISprite;
			if ((object)l != null && l.enabled && !string.IsNullOrEmpty(l.text)) Player.Print("label " + path + " = " + l.text.Replace("\n", "\\n"));
			if ((object)s != null && s.enabled && !string.IsNullOrEmpty(s.spriteName)) Player.Print("sprite " + path + " = " + s.spriteName);
		}
		foreach (GameObject k in Kids(g)) Show(k, path + "/" + k.name);
	}
}
