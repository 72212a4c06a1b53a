// Stand-in for NGUI, the interface kit: widgets keep their values and nothing is drawn. Tweens keep their
// settings and don't animate; a click is the host sending OnClick to a UIEventTrigger.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color;
}

public class UITexture : MonoBehaviour
{
	public Color color;
}

public class UIProgressBar : MonoBehaviour
{
	float current;
	public float value { get { return current; } set { current = Math.Clamp(value, 0f, 1f); } }
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
	public int group;
	bool current;

	// Turning a toggle on turns off the others of its group.
	public bool value
	{
		get { return current; }
		set
		{
			if (value && group != 0)
				foreach (GameObject o in Engine.objects)
					foreach (UIToggle t in o.GetComponents<UIToggle>())
						if (t.group == group) t.current = false;
			current = value;
		}
	}
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor;
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (onClick != null)
			foreach (EventDelegate d in onClick.ToArray()) d.Execute();
	}
}

public class EventDelegate
{
	Action callback;
	public EventDelegate(Action callback) { this.callback = callback; }
	public void Execute() { callback(); }
}

public class TweenAlpha : MonoBehaviour
{
	public float to = 1f;
}

public class TweenColor : MonoBehaviour { }

public class UIRoot : MonoBehaviour
{
	public int minimumHeight = 320;
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static int currentTouchID;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
}
