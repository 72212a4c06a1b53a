/*
 * Keeps the respawn button disabled until a rewarded video is loaded. While the button is
 * disabled, each frame polls the ads component; once a video is ready, it enables the button and
 * fades button and label to full alpha. ResetParams restores the starting tween target and colour
 * so the wait starts over.
 */
using UnityEngine;
public class RespawnButtonEnable : MonoBehaviour {

    public Ads ads;
    public UILabel label;

    UIButton uIButton;
    TweenAlpha buttonAlpha;
    TweenAlpha labelAlpha;
    [HideInInspector]
    public bool isAdsLoaded;
    float tweenTo;
    Color defaultColor;

    void Start()
    {
        uIButton = gameObject.GetComponent<UIButton>();
        buttonAlpha = gameObject.GetComponent<TweenAlpha>();
        labelAlpha = label.GetComponent<TweenAlpha>();

        // Stores the configured fade target and button colour so ResetParams can restore them
        // after a full-alpha fade.
        tweenTo = buttonAlpha.to;
        defaultColor = uIButton.defaultColor;


        uIButton.enabled = false;
        buttonAlpha.enabled = true;
        labelAlpha.enabled = true;
    }

    public void ResetParams()
    {
        // Skips calls that arrive before Start has cached the components.
        if (uIButton == null)
            return;

        uIButton.enabled = false;
        buttonAlpha.to = tweenTo;
        labelAlpha.to = tweenTo;
        uIButton.defaultColor = defaultColor;
        buttonAlpha.enabled = true;
        labelAlpha.enabled = true;
    }

    void Update()
    {
        if (!uIButton.enabled)
        {
            Debug.Log("uIButton.enabled " + uIButton.enabled.ToString());
            uIButton.enabled = ads.isVideoRewardedLoaded();
            if (uIButton.enabled)
            {
                Debug.Log("uIButton.enabled " + uIButton.enabled.ToString());
                buttonAlpha.to = 1;
                labelAlpha.to = 1;
                buttonAlpha.enabled = true;
                labelAlpha.enabled = true;
            }
        }
    }
}
