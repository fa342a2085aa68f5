// Tests the gun and the rules under it: aiming, firing and the cameras, the velocity ramp and angle limits, and when a bullet ends.
using BralaDor.Controllers;
using UnityEngine;
using Xunit;

public class GunTests : GameTest
{
	static GunController Gun => GunController.s_Instance;

	/// <summary>
	/// Name of whichever camera the camera controller reports as active.
	/// </summary>
	static string Camera => CameraController.s_Instance.GetActiveCamera().name;

	/// <summary>
	/// Counts every BulletController object still in the scene, active or not.
	/// </summary>
	static int Bullets => Object.FindObjectsOfType<BulletController>().Length;

	/// <summary>
	/// Takes the bullet with the highest instance id as the most recent one. Gives null when no
	/// bullet exists.
	/// </summary>
	static BulletController Newest()
	{
		BulletController newest = null;
		foreach (BulletController bullet in Object.FindObjectsOfType<BulletController>())
		{
			if (!newest || bullet.GetInstanceID() > newest.GetInstanceID())
			{
				newest = bullet;
			}
		}
		return newest;
	}

	[Fact]
	public void GunAimsFiresAndTheCamerasFollow()
	{
		PlayLevel();
		// Holding UpArrow raises the vertical angle, and ButtonLeft turns the horizontal angle
		// negative. After the 0.5 s wait the gun has stopped, so its sound clip is GunMoveStop.
		Do("press UpArrow", "wait 0.3", "release UpArrow", "click ButtonLeft", "wait 0.5");
		Assert.True(Gun.GetAngleV() > 1);
		Assert.True(Gun.GetAngleH() < -1);
		Assert.Equal("GunMoveStop", Gun.gun.GetComponent<AudioSource>().clip.name);
		float up = Gun.GetAngleV(), left = Gun.GetAngleH();
		Do("press DownArrow", "click ButtonRight", "wait 0.2", "release DownArrow", "wait 0.5");
		Assert.True(Gun.GetAngleV() < up - 1);
		Assert.True(Gun.GetAngleH() > left + 1);
		// One shot makes one active bullet moving toward negative z faster than 25.
		Do("tap Space");
		Assert.Equal(1, Bullets);
		Assert.True(Newest().GetActiveState());
		Assert.True(Newest().GetComponent<Rigidbody>().velocity.z < -25);
		AudioSource fire = Gun.barrel.GetComponent<AudioSource>();
		Assert.Equal("GunFire", fire.clip.name);
		Assert.True(fire.isPlaying);
		// The bullet camera follows the bullet while it flies. About 1.5 s after the shot the gun
		// camera is active again.
		Assert.Equal("BulletCamera", Camera);
		Vector3 camera = CameraController.s_Instance.bulletCamera.transform.position;
		Do("wait 0.5");
		Assert.True(CameraController.s_Instance.bulletCamera.transform.position.z < camera.z - 1);
		Do("wait 1");
		Assert.Equal("GunCamera", Camera);
		// Three fire commands with no wait between them raise the count only to 2.
		Do("click ButtonFire", "tap Space", "tap Space");
		Assert.Equal(2, Bullets);
		Do("wait 1.5", "click ButtonZoom");
		Assert.Equal("ZoomCamera", Camera);
		Do("wait 1.1");
		// After 1.1 s the zoom camera has reached its stop point exactly.
		Assert.Equal(CameraController.s_Instance.zoomCameraStopPoint.position, CameraController.s_Instance.zoomCamera.transform.position);
		Do("click ButtonZoom", "wait 1.1");
		Assert.Equal("GunCamera", Camera);
	}

	[Fact]
	public void VelocityRampsFromMinToMaxAndAnglesStopAtTheLimits()
	{
		PlayLevel();
		// A 0.5 s press gives about 6 degrees, roughly 12 degrees a second on average.
		Do("press UpArrow", "wait 0.5", "release UpArrow");
		Assert.InRange(Gun.GetAngleV(), 5.9f, 6.3f);
		// Between 1.0 s and 1.5 s of holding, the angle grows by about 15 degrees, roughly 30
		// degrees a second, so the speed ramps up the longer the key is held.
		Do("press UpArrow", "wait 1");
		float angle = Gun.GetAngleV();
		Do("wait 0.5");
		Assert.InRange(Gun.GetAngleV() - angle, 14.7f, 15.3f);
		Do("wait 1");
		// After 2.5 s of holding, the angle stops near its 45 degree upper limit.
		Assert.InRange(Gun.GetAngleV(), 45f, 45.7f);
		// Long holds show the other limits: about -10 degrees vertically and ±40 degrees
		// horizontally.
		Do("release UpArrow", "press DownArrow", "wait 5", "release DownArrow");
		Assert.InRange(Gun.GetAngleV(), -10.7f, -10f);
		Do("press LeftArrow", "wait 3", "release LeftArrow");
		Assert.InRange(Gun.GetAngleH(), -40.7f, -40f);
		Do("press RightArrow", "wait 4", "release RightArrow");
		Assert.InRange(Gun.GetAngleH(), 40f, 40.7f);
	}

	[Fact]
	public void BulletEndsWhenItLeavesTheSceneStopsOrIsDestroyed()
	{
		PlayLevel();
		// Three ways a bullet can end: its flight runs for 1.5 s, its rigidbody is stopped, or it
		// enters SceneOutTrigger.
		foreach (string end in new[] { "wait 1.5", "stop", "trigger SceneOutTrigger bullet" })
		{
			Fire();
			BulletController bullet = Newest();
			// Each shot passes the combo ring first, so the check below shows the combo is back to
			// 1 once the bullet ends.
			Do("trigger ComboRing bullet");
			if (end == "stop")
			{
				// Zeroing the velocity makes the bullet count as stopped; a 0.02 s wait is then
				// enough for it to end.
				bullet.GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
			Do(end == "stop" ? "wait 0.02" : end);
			// Passes whether the bullet object was destroyed or only deactivated.
			Assert.False(bullet && bullet.GetActiveState());
			Assert.Equal("GunCamera", Camera);
			Assert.Equal(1, Game.GetCombo());
		}
	}
}
