using UnityEngine;

public class CoinsManager : MonoBehaviour {

	public static int coins;
	UILabel label;

	Color originalColor;

	// Use this for initialization
	void Start()
	{
		label = GetComponent<UILabel>();
		originalColor = label.color;
		// The static total is reset whenever this label starts, so each scene begins at zero.
		coins = 0;
	}

	// Update is called once per frame
	void Update()
	{
		label.text = coins.ToString();
	}

	public void TweenStop()
    {
		GetComponent<TweenColor>().enabled = false;
		label.color = originalColor;
	}

}
