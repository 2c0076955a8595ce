/*
 * Shakes the camera it sits on while shakeDuration lasts, by up to shakeAmount around where the camera
 * would be, when the shake option is on and no NoCamShake is enabled. Hits, shots, the car and landings
 * set the two statics.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public static float shakeDuration = 0f;
	public static float shakeAmount = 0f;
	private Vector3 offset = Vector3.zero;

	void LateUpdate()
	{
		transform.localPosition -= offset;
		offset = Vector3.zero;
		if (shakeDuration > 0)
		{
			if (SaveOptions.shake && NoCamShake.shake)
			{
				offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * shakeAmount;
			}
			shakeDuration -= Time.deltaTime;
		}
		else
		{
			shakeDuration = 0f;
		}
		transform.localPosition += offset;
	}
}
