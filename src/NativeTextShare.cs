/*
 * Builds a share message at Start, adding the win text when isWinner is set, and on Android opens
 * the system share chooser with it as plain text. The coroutine keeps isProcessing set until the
 * app loses and then regains focus, so ShareText ignores repeat calls while the chooser is open.
 * In the editor it only waits for focus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class NativeTextShare : MonoBehaviour {
	public bool isWinner;
	private string message;
	/// <summary>
	/// Set by OnApplicationFocus; the coroutine watches it to detect leaving for the chooser and
	/// coming back.
	/// </summary>
	private bool isFocus;
	private bool isProcessing;

	void Start()
	{
		message = (isWinner) ? AllStrings.win + AllStrings.http_app : AllStrings.http_app;
	}

	private void OnApplicationFocus(bool focus)
	{
		isFocus = focus;
	}

	void ShareText()
	{
		if (isProcessing)
			return;
		StartCoroutine(ShareTextInAndroid());
	}

	public IEnumerator ShareTextInAndroid()
	{
		isProcessing = true;
		if (!Application.isEditor)
		{
			// Builds an ACTION_SEND intent through the Java bridge and starts it wrapped in a
			// chooser from the current Unity activity.
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share your high score");
			currentActivity.Call("startActivity", jChooser);
			// The chooser takes the focus some frames later; until then the wait below would pass at once.
			yield return new WaitUntil(() => isFocus == false);
		}
		// Returning from the chooser restores focus, which ends the wait and allows the next
		// share.
		yield return new WaitUntil(() => isFocus == true);
		isProcessing = false;
	}
}
