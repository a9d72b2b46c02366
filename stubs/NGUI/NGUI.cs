// Stand-in for NGUI (Tasharen Entertainment's UI asset): widgets, labels, sprites, buttons, event
// listeners, touch delivery (UICamera), tweens and the NGUITools/NGUIMath helpers. Nothing is
// drawn. Not the maker's code: written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	Color m_color = Color.white;

	public Color color
	{
		get { return m_color; }
		set
		{
			m_color = value;
			MarkAsChanged();
		}
	}

	public float alpha
	{
		get { return m_color.a; }
		set
		{
			Color c = m_color;
			c.a = value;
			color = c;
		}
	}

	// NGUI asks its panel to redraw the widget; nothing is drawn here, so there is nothing to redo.
	public void MarkAsChanged()
	{
	}

	// A plain widget has no content of its own to take a size from.
	public virtual void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	string m_text = string.Empty;

	public string text
	{
		get { return m_text; }
		set
		{
			m_text = value ?? string.Empty;
			MarkAsChanged();
		}
	}
}

public class UISprite : UIWidget
{
	string m_spriteName;

	public string spriteName
	{
		get { return m_spriteName; }
		set
		{
			m_spriteName = value;
			MarkAsChanged();
		}
	}
}

public class UI2DSprite : UIWidget
{
	Sprite m_sprite;

	public Sprite sprite2D
	{
		get { return m_sprite; }
		set
		{
			m_sprite = value;
			MarkAsChanged();
		}
	}

	// The widget takes the size of its sprite's rect in pixels.
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (m_sprite != null)
		{
			width = Mathf.RoundToInt(m_sprite.rect.width);
			height = Mathf.RoundToInt(m_sprite.rect.height);
			MarkAsChanged();
		}
	}
}

// A method to call by name on a script, as set up on a button.
[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	EventDelegate()
	{
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public bool Execute()
	{
		if (target == null || string.IsNullOrEmpty(methodName))
		{
			return false;
		}
		return Engine.Call(target, methodName);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		foreach (EventDelegate d in list.ToArray())
		{
			if (d != null)
			{
				d.Execute();
			}
		}
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	// As in NGUI, a button with a collider is enabled when its collider is.
	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return enabled && (col == null || col.enabled);
		}
	}

	void OnClick()
	{
		if (isEnabled)
		{
			EventDelegate.Execute(onClick);
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}

	void OnPress(bool isPressed)
	{
		if (onPress != null)
		{
			onPress(gameObject, isPressed);
		}
	}
}

// The host's side of NGUI's touch handling: a touch on an object is a message sent to it.
public static class UICamera
{
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static void Click(GameObject go)
	{
		Notify(go, "OnClick", null);
	}

	public static void Press(GameObject go, bool pressed)
	{
		Notify(go, "OnPress", pressed);
	}
}

// Plays a value from its start (factor 0) to its end (factor 1) over duration seconds of game time.
public abstract class UITweener : MonoBehaviour
{
	// A frame's time is a float a little off its true value: within this of the end is the end.
	const double EndTolerance = 1e-6;

	public float duration = 1.0f;
	// A double, so that duration seconds of frames add up to 1.
	double m_factor;

	public float tweenFactor
	{
		get { return (float)m_factor; }
		set { m_factor = Mathf.Clamp01(value); }
	}

	public void ResetToBeginning()
	{
		m_factor = 0;
		OnUpdate(0);
	}

	public void PlayForward()
	{
		enabled = true;
	}

	void Update()
	{
		m_factor += duration > 0 ? Time.deltaTime / (double)duration : 1.0;
		if (m_factor >= 1.0 - EndTolerance)
		{
			m_factor = 1.0;
		}
		OnUpdate((float)m_factor);
		if (m_factor >= 1.0)
		{
			enabled = false;
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor)
	{
		value = Vector3.Lerp(from, to, factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1.0f;
	public float to = 1.0f;
	float m_alpha = 1.0f;

	public float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.alpha : m_alpha;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null)
			{
				w.alpha = value;
			}
			else
			{
				m_alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = go.GetComponent<TweenAlpha>();
		if (comp == null)
		{
			comp = go.AddComponent<TweenAlpha>();
		}
		comp.duration = duration;
		comp.from = comp.value;
		comp.to = alpha;
		comp.tweenFactor = 0;
		comp.enabled = true;
		if (duration <= 0)
		{
			comp.value = alpha;
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float factor)
	{
		if (from == null || to == null)
		{
			return;
		}
		transform.position = Vector3.Lerp(from.position, to.position, factor);
		transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
		transform.localScale = Vector3.Lerp(from.localScale, to.localScale, factor);
	}
}

public static class NGUITools
{
	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (Transform child in go.transform)
		{
			child.gameObject.SetActive(state);
		}
	}
}

public static class NGUIMath
{
	// The bounds, in relativeTo's local space, of the active widgets in its hierarchy: each one a
	// width by height rect centred on its position (its rotation left out).
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo)
	{
		bool any = false;
		Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
		foreach (UIWidget w in relativeTo.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled)
			{
				continue;
			}
			Vector3 centre = w.transform.position;
			Vector3 scale = w.transform.lossyScale;
			float hx = w.width * 0.5f * scale.x;
			float hy = w.height * 0.5f * scale.y;
			Vector3[] corners = new Vector3[]
			{
				centre + new Vector3(-hx, -hy, 0),
				centre + new Vector3(-hx, hy, 0),
				centre + new Vector3(hx, hy, 0),
				centre + new Vector3(hx, -hy, 0)
			};
			foreach (Vector3 corner in corners)
			{
				Vector3 p = relativeTo.InverseTransformPoint(corner);
				if (!any)
				{
					bounds = new Bounds(p, Vector3.zero);
					any = true;
				}
				else
				{
					bounds.Encapsulate(p);
				}
			}
		}
		return bounds;
	}
}
