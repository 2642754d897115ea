// Stand-in for NGUI 3.x widgets, input and helpers: they keep what the game writes and reads; nothing is
// drawn (the host's `screen` prints labels and sprites). UIEventListener and UIButtonMessage answer the
// OnPress/OnClick messages that the host's `tap` sends.
using UnityEngine;

public abstract class UIRect : MonoBehaviour { public float alpha = 1f; }

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public Vector4 drawingDimensions { get { return new Vector4(-width / 2f, -height / 2f, width / 2f, height / 2f); } }
	public void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget { public float fillAmount = 1f; }
public class UISprite : UIBasicSprite { public UIAtlas atlas; public string spriteName; }
public class UILabel : UIWidget { public string text = ""; public int fontSize = 16; public Color effectColor = Color.black; }
public class UIAtlas : Object { }
public class UIPanel : UIRect { public int depth; }

public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public bool repositionNow;
	public void Reposition() { }
}
public class UIScrollView : MonoBehaviour { }
public class UIDragScrollView : MonoBehaviour { public UIScrollView scrollView; }
public class SpringPanel : MonoBehaviour { public Vector3 target; }
public class UIInput : MonoBehaviour
{
	public enum Validation { None, Integer }
	public string value = "";
	public Validation validation = Validation.None;

	// Typed text, as NGUI's Insert takes keys: a character the validation refuses is dropped
	// (Integer: digits, and a minus sign first).
	internal void Type(string text)
	{
		string v = "";
		foreach (char ch in text)
			if (validation == Validation.None || (ch >= '0' && ch <= '9') || (ch == '-' && v.Length == 0)) v += ch;
		value = v;
	}
}
public class UIPlaySound : MonoBehaviour { public AudioClip audioClip; public float volume = 1f; }

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	void OnClick() { if (enabled) Player.Send(target != null ? target : gameObject, functionName, true, gameObject); }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab) { return (GameObject)Player.Instantiate(prefab, parent); }

	public static void Destroy(Object obj)
	{
		if (!obj) return;
		GameObject g = obj is Transform ? ((Transform)obj).gameObject : obj as GameObject;
		if ((object)g != null) g.transform.parent = null;
		Object.Destroy((object)g != null ? g : obj);
	}
}
