// Tests the targets and the actions under them: each demo target doing what it says, the explosion's reach, generation in turn and the broken parts' colliders.
using System.Linq;
using BralaDor.Actions;
using BralaDor.Controllers;
using BralaDor.Targets;
using UnityEngine;
using Xunit;

public class TargetTests : GameTest
{
	static Rigidbody Bullet()
	{
		// Orders by instance id so that the pick is the same each time when several bullets exist.
		return Object.FindObjectsOfType<BulletController>().OrderBy(b => b.GetInstanceID()).Last().GetComponent<Rigidbody>();
	}

	static Rigidbody Body(string name, Vector3 position)
	{
		// Gravity is off so that only an explosion can move the cube; a zero velocity then means
		// it was out of reach.
		GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
		go.name = name;
		go.transform.position = position;
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		return body;
	}

	[Fact]
	public void GreenValleyHelpersActOnTheBullet()
	{
		Unlock(0, 1);
		PlayLevel(0, 1);
		Fire();
		Rigidbody bullet = Bullet();
		Do("collide Jumper bullet");
		// Jumper sets the upward speed to about 9 to 10. TeleportIn moves the bullet near x -8 and
		// gives it a forward speed above 30. Magnet enter plus stay adds more than 0.2 to the x
		// speed.
		Assert.InRange(bullet.velocity.y, 9f, 10f);
		Do("trigger TeleportIn bullet");
		Assert.InRange(bullet.position.x, -8.1f, -7.9f);
		Assert.InRange(bullet.position.z, -8f, -6f);
		Assert.True(bullet.velocity.z > 30);
		float pull = bullet.velocity.x;
		Do("trigger Magnet bullet", "trigger Magnet bullet stay");
		Assert.True(bullet.velocity.x > pull + 0.2f);
		// Velcro parents the bullet and makes it kinematic, and the camera stays on the gun. The
		// lift reaches a height of 2 within 2.1 s.
		Do("hit LiftButton", "collide Velcro bullet", "wait 2.1");
		Assert.Equal(2f, Find("Lift").transform.position.y, 1);
		Assert.Equal("Velcro", bullet.transform.parent.name);
		Assert.True(bullet.isKinematic);
		Assert.Equal("GunCamera", CameraController.s_Instance.GetActiveCamera().name);
		Assert.True(Find("Magnet").GetComponentInChildren<Renderer>().material.color.a > 0);
		// Once the bullet is destroyed, the Magnet must fade to fully transparent within 0.1 s.
		Object.Destroy(bullet.gameObject);
		Do("wait 0.1");
		Assert.Equal(0f, Find("Magnet").GetComponentInChildren<Renderer>().material.color.a);
	}

	[Fact]
	public void StoneFortTargetsDoWhatTheySay()
	{
		Unlock(1, 0);
		PlayLevel(1, 0);
		// The lamp hangs from a knot at (8, 6, -6) on a LineRenderer. The wheel's six colliders
		// each sit 2 units from its centre.
		Assert.Equal(new Vector3(8, 6, -6), Find("LampKnot").transform.position);
		Assert.NotNull(Find("Lamp").GetComponent<LineRenderer>());
		Assert.Equal(6, Find("Wheel").transform.childCount);
		Assert.All(Find("Wheel").GetComponentsInChildren<BoxCollider>(), c => Assert.Equal(2f, c.transform.localPosition.magnitude, 3));
		float car = Find("Car").transform.position.z;
		Fire();
		// The Ram moves about 2 units in one second. It survives the first scene-out trigger and
		// destroys the Tower, which frees TowerTop into the scene and scores 10. The Wall stops
		// it, and the next scene-out trigger removes it.
		Do("hit Ram", "wait 1");
		Assert.InRange(Find("Ram").transform.position.z, 1.8f, 2.2f);
		Do("trigger SceneOutTrigger Ram", "collide Ram Tower");
		Assert.NotNull(Find("Ram"));
		Assert.Null(Find("Tower"));
		Assert.Equal("scene", Find("TowerTop").transform.parent.name);
		Assert.Equal(10, Game.GetScore());
		Do("collide Ram Wall");
		float ram = Find("Ram").transform.position.z;
		Do("wait 0.5");
		Assert.Equal(ram, Find("Ram").transform.position.z);
		Do("trigger SceneOutTrigger Ram");
		Assert.Null(Find("Ram"));
		Fire();
		// Switch1 stops the Car after it has moved more than 2 units. A SpeedGate then leaves it
		// in place, and its speed reads 3.
		Do("hit Switch1");
		float stopped = Find("Car").transform.position.z;
		Assert.True(stopped > car + 2);
		Do("wait 0.5", "trigger SpeedGate Car");
		Assert.Equal(stopped, Find("Car").transform.position.z);
		Assert.Equal("10", TextOf("CarScore"));
		Assert.Equal(3f, Find("Car").GetComponent<MoveNavigationAgent>().GetSpeed());
	}

	[Fact]
	public void TimeBombExplodesUnlessABulletStopsIt()
	{
		Unlock(1, 0);
		PlayLevel(1, 0);
		// The bomb shows 00:01 after 43 s and has exploded by 45 s, taking Enemy6 and leaving one
		// aim. After a restart, a hit stops it: it is still there at 46 s, its timer is green, and
		// two aims remain.
		Do("wait 43");
		Assert.Equal("00:01", TextOf("TimeBombTimer"));
		Do("wait 2");
		Assert.Null(Find("TimeBomb"));
		Assert.Null(Find("Enemy6"));
		Assert.Equal(1, Game.GetAims());
		Do("tap Escape", "click ButtonRestart", "wait 0.1", "click ButtonSkipPreview");
		Fire();
		Do("hit TimeBomb", "wait 46");
		Assert.NotNull(Find("TimeBomb"));
		Assert.Equal(Color.green, Find("TimeBombTimer").GetComponent<UnityEngine.UI.Text>().color);
		Assert.Equal(2, Game.GetAims());
	}

	[Fact]
	public void ExplosionReachesOnlyItsRadius()
	{
		PlayLevel();
		// Near sits 4 units closer to the bomb than Far. Bomb1 removes Enemy2 and Crate1, spares
		// Enemy1 and the Civilian, and scores 15. Near gets a z speed of about -2.5 while Far
		// stays still.
		Rigidbody near = Body("Near", new Vector3(6, 0.5f, -5));
		Rigidbody far = Body("Far", new Vector3(6, 0.5f, -9));
		Fire();
		Do("hit Bomb1");
		Assert.Null(Find("Bomb1"));
		Assert.Null(Find("Enemy2"));
		Assert.Null(Find("Crate1"));
		Assert.NotNull(Find("Enemy1"));
		Assert.NotNull(Find("Civilian"));
		Assert.Equal(1, Game.GetAims());
		Assert.Equal(15, Game.GetScore());
		Assert.InRange(near.velocity.z, -2.6f, -2.4f);
		Assert.Equal(Vector3.zero, far.velocity);
	}

	[Fact]
	public void GeneratorSpawnsAtItsPointsInTurnAndCountsAims()
	{
		Unlock(0, 1);
		PlayLevel(0, 1);
		Fire();
		// Each hit spawns one enemy, first at SpawnPoint1 and then at SpawnPoint2, and aims rise
		// to 4. Killing one spawned enemy lowers aims to 3.
		Do("hit Generator1");
		Fire();
		Do("hit Generator1");
		Vector3[] spawned = Object.FindObjectsOfType<TargetDestructibleObject>().Where(t => t.name == "GeneratedEnemy(Clone)")
			.OrderBy(t => t.GetInstanceID()).Select(t => t.transform.position).ToArray();
		Assert.Equal(new[] { Find("SpawnPoint1").transform.position, Find("SpawnPoint2").transform.position }, spawned);
		Assert.Equal(4, Game.GetAims());
		Fire();
		Do("hit GeneratedEnemy(Clone)");
		Assert.Equal(3, Game.GetAims());
	}

	[Fact]
	public void BrokenPartsGetTheChosenColliderAndFlyApart()
	{
		Unlock(1, 0);
		PlayLevel(1, 0);
		Fire();
		// Hitting Enemy5 replaces it with two parts. Each part has a sphere collider and no box
		// collider, is parented to the scene, is non-kinematic and moves at a z speed below -4.
		Do("hit Enemy5");
		foreach (string part in new[] { "Enemy5Top", "Enemy5Bottom" })
		{
			GameObject go = Find(part);
			Assert.NotNull(go.GetComponent<SphereCollider>());
			Assert.Null(go.GetComponent<BoxCollider>());
			Assert.Equal("scene", go.transform.parent.name);
			Rigidbody body = go.GetComponent<Rigidbody>();
			Assert.False(body.isKinematic);
			Assert.True(body.velocity.z < -4);
		}
		Assert.Null(Find("Enemy5"));
	}
}
