/*
 * Switches a colour tween on the health bar fill on or off; switching it off restores the fill's
 * starting colour, since the tween stops at whatever colour it had reached.
 */
using UnityEngine;

public class SliderFillHP : MonoBehaviour {

	UITexture fillHP;
	Color originalColorHP;
	// Use this for initialization
	void Start () {
		fillHP = GetComponent<UITexture>();
		originalColorHP = fillHP.color;
		tween = GetComponent<TweenColor>();
	}

	TweenColor tween;

	public void TweenColor(bool isEnable)
	{
		tween.enabled = isEnable;
		if (!isEnable)
		{
			fillHP.color = originalColorHP;
		}
	}
}
