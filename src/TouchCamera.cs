/*
 * Turns touch drags into a camera offset: delta is divided by dragSpeed times screen width, then
 * multiplied by restorePosDelay. For example, at width 1000, a drag of 20 gives 2, then 6.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour {

	public CameraNew cameraNew;
	public float dragSpeed = 0.01f;
	public float restorePosDelay = 3f;
	Vector2 deltaNorm;
	
	float drag;

	void Start () {
		drag = Screen.width * dragSpeed;
	}

	void OnDrag (Vector2 delta)
	{
		deltaNorm = delta / drag;
		cameraNew.deltaNorm = deltaNorm * restorePosDelay;
	}
}
