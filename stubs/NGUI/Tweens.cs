// Stand-in for NGUI 3.x tweens: from/to/delay/duration, played on the player's frame clock; a tween that
// reaches its end lands exactly on it and disables itself (NGUI's "Once" style).
using UnityEngine;

public abstract class UITweener : MonoBehaviour, ITick
{
	public float delay, duration = 1f;
	float factor, waited;
	bool forward = true, begun;

	public void Play(bool forward) { this.forward = forward; enabled = true; }
	public void ResetToBeginning() { begun = false; factor = forward ? 0f : 1f; Sample(factor); }

	void ITick.Tick()
	{
		if (!begun) { begun = true; waited = 0f; }
		if (waited < delay - 1e-4f) { waited += Time.deltaTime; return; }
		factor += (duration > 0f ? Time.deltaTime / duration : 1f) * (forward ? 1f : -1f);
		bool end = forward ? factor >= 1f : factor <= 0f;
		if (end) factor = forward ? 1f : 0f;
		Sample(factor);
		if (end) { begun = false; enabled = false; }
	}

	internal abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	internal override void Sample(float f) { transform.localPosition = f <= 0f ? from : Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	internal override void Sample(float f) { transform.localScale = f <= 0f ? from : Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	internal override void Sample(float f) { GetComponent<UIRect>().alpha = f >= 1f ? to : from + (to - from) * f; }
}
