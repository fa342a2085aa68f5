/*
 * Orbits a camera around centerPoint. While playing it auto-rotates about world up, and while
 * active one finger orbits it and two fingers zoom it along its forward axis. Any touch movement
 * stops auto-rotation until SetPlaying(true) is called again. Each move is applied and then undone
 * if it leaves the pitch or distance limits.
 */
using UnityEngine;
using BralaDor;
using BralaDor.Controllers;

public class PreviewController : Singleton<PreviewController>
{
	public GameObject cam;
	public Vector3 centerPoint;
	public float rotateAutoVelocity;
	public float rotateHorisontallVelocity;
	public float rotateVerticalVelocity;

	public float zoomVelocity;

	public bool velocityDependsOnTouch = false;

	public float minR, maxR;
	public float minVAngel, maxVAngel;

	public bool useUnscaledTime = false;

	Touch tch;
	Touch tch2;

	bool playing;
	bool active;

	void Start()
	{
		SetPlaying(true);
	}

	void Update()
	{
		if (playing) cam.transform.RotateAround(centerPoint, Vector3.up, rotateAutoVelocity * (useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime));
		if (!active) return;

		if (Input.touchCount == 1)
		{
			tch = Input.touches[0];
			if (tch.phase == TouchPhase.Moved)
			{
				SetPlaying(false);
				//rotate hor
				if (tch.deltaPosition.x != 0)
				{
					// Without velocityDependsOnTouch only the direction counts, giving a fixed
					// speed; with it the pixel delta scales the speed.
					float velX = (velocityDependsOnTouch) ? tch.deltaPosition.x : Mathf.Sign(tch.deltaPosition.x);
					float val = velX * rotateHorisontallVelocity * (useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
					cam.transform.RotateAround(centerPoint, Vector3.up, val);
				}
				//rotate vertical
				if (tch.deltaPosition.y != 0)
				{
					float velY = (velocityDependsOnTouch) ? tch.deltaPosition.y : Mathf.Sign(tch.deltaPosition.y);
					float val = -velY * rotateVerticalVelocity * (useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
					cam.transform.RotateAround(centerPoint, cam.transform.right, val);

					float x = cam.transform.rotation.eulerAngles.x;
					// Euler x runs 0 to 360, so 350 becomes -10 before comparing with the pitch
					// limits.
					x = x > 180 ? x - 360 : x;
					if (x < minVAngel || x > maxVAngel) cam.transform.RotateAround(centerPoint, cam.transform.right, -val);
				}

			}
		}
		else if (Input.touchCount >= 2)
		{
			tch = Input.touches[0];
			tch2 = Input.touches[1];
			if (tch.phase == TouchPhase.Moved || tch2.phase == TouchPhase.Moved)
			{
				SetPlaying(false);
				//zoom
				//calculate R diff
				float distance = (tch.position - tch2.position).magnitude;
				// Finger spacing one frame earlier, from positions minus their deltas; spreading
				// the fingers gives a positive change and moves the camera forward toward the
				// center.
				float previousDistance = (tch.position - tch.deltaPosition - tch2.position + tch2.deltaPosition).magnitude;
				float apartVel = (velocityDependsOnTouch) ? distance - previousDistance : Mathf.Sign(distance - previousDistance);
				Vector3 vect = cam.transform.forward * apartVel * zoomVelocity * (useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);

				cam.transform.Translate(vect, Space.World);

				float R = (cam.transform.position - centerPoint).magnitude;
				// A step that crosses minR or maxR is reversed, so the camera stays where it was
				// rather than clamping to the limit.
				if (R < minR || R > maxR)
				{
					cam.transform.Translate(-vect, Space.World);
				}
			}
		}
	}

	public void SetPlaying(bool state)
	{
		playing = state;
	}

	public bool isPlaying()
	{
		return (playing);
	}

	public void SetActive(bool state)
	{
		active = state;
	}

	public bool IsActive()
	{
		return (active);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, centerPoint);
	}
}
