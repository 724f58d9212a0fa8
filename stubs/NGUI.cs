// Stand-in for NGUI, not NGUI itself: the widgets' fields the game's scripts set, and the two tweens,
// run in the engine's frames. Nothing is drawn.
using UnityEngine;

public class DoNotObfuscateNGUI : System.Attribute
{
}

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f);
}

public class UILabel : UIWidget
{
	public string text;
}

public class UI2DSprite : UIWidget
{
	public class AnchorPoint
	{
		public int absolute;
		public float relative;
	}

	public Sprite sprite2D;
	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor, hover, pressed;
	public Sprite normalSprite2D;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 baseClipRegion;
}

/// <summary>
/// Moves its value from where Begin found it to the target over duration seconds, after delay.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float delay, elapsed;

	protected abstract void Sample(float factor);

	protected void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		float factor = duration > 0f ? System.Math.Min(1f, (elapsed - delay) / duration) : 1f;
		Sample(factor);
		if (factor >= 1f)
		{
			enabled = false;
		}
	}

	protected static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.delay = delay;
		tween.elapsed = 0f;
		tween.enabled = true;
		return tween;
	}
}

public class TweenRotation : UITweener
{
	Vector3 from, to;

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tween = Begin<TweenRotation>(go, duration, 0f);
		tween.from = go.transform.localEulerAngles;
		tween.to = rot.eulerAngles;
		return tween;
	}

	protected override void Sample(float factor)
	{
		transform.localEulerAngles = from + (to - from) * factor;
	}
}

/// <summary>Fades the alpha of the object's sprite or label.</summary>
public class TweenAlpha : UITweener
{
	float from, to;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration, delay);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.color.a : 1f;
		tween.to = alpha;
		return tween;
	}

	protected override void Sample(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.color.a = from + (to - from) * factor;
		}
	}
}

public static class NGUITools
{
	/// <summary>A copy of the prefab under parent, at local position zero.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(0f, 0f, 0f);
		return child;
	}
}
