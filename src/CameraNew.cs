using UnityEngine;

public class CameraNew : MonoBehaviour {

	[HideInInspector]
	public Vector2 deltaNorm;

	void Update()
	{
		// x turns the camera about the vertical axis, y about the horizontal one; each drag is used once.
		transform.localEulerAngles += new Vector3(-deltaNorm.y, deltaNorm.x, 0);
		deltaNorm = Vector2.zero;
	}
}
