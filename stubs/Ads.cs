// Stand-in for the ad network's Ads component: no ad is shown. A rewarded video counts as loaded once
// loadSeconds of unscaled time have passed since this component was made or since the last show.
using UnityEngine;

public class Ads : MonoBehaviour
{
	public float loadSeconds = 2f;
	float since = Time.unscaledTime;

	public bool isVideoRewardedLoaded() { return Time.unscaledTime - since >= loadSeconds; }

	public void StartVideoRewarded()
	{
		Debug.Log("Ads: rewarded video shown");
		since = Time.unscaledTime;
	}
}
