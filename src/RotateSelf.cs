/*
 * Turns this object five degrees about negative Z each frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class RotateSelf : MonoBehaviour {
	void Update () {
		transform.Rotate(new Vector3(0, 0, -1),5f);
	}
}
