/*
 * Jitters the main camera's local x and y by a random offset within amount for duration seconds,
 * then restores it; a Shake during a shake keeps the first rest position.
 */
using UnityEngine;

public class tz_CameraShake : MonoBehaviour {

	private Transform camTransform;
	private Vector3 originalPosition;
	private float shakeAmount;
	private float shakeTimer;

	//the camera is a child of its holder, so only its local position is shaken
	public void Shake(float amount, float duration)
	{
		if(shakeTimer <= 0)
		{
			camTransform = Camera.main.transform;
			originalPosition = camTransform.localPosition;
		}
		shakeAmount = amount;
		shakeTimer = duration;
	}

	void Update () {
		if(shakeTimer > 0 && camTransform)
		{
			Vector3 offset = Random.insideUnitSphere * shakeAmount;
			// z is left alone, so the camera's distance from the scene holds.
			camTransform.localPosition = new Vector3(originalPosition.x + offset.x, originalPosition.y + offset.y, originalPosition.z);
			shakeTimer -= Time.deltaTime;
			if(shakeTimer <= 0)
			{
				camTransform.localPosition = originalPosition;
			}
		}
	}
}
