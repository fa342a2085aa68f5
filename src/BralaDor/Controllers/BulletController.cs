/*
 * This tracks one fired bullet. Fly makes it active, and each physics step checks GameController
 * for out-of-scene, out-of-bounds or near-rest speed. On any of these, or when the bullet is
 * destroyed, it sends OnDeactivateBullet to the GameController object through the event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BralaDor.Controllers
{
	/// <summary>
	/// Bullet: active from Fly until it leaves the scene, comes to rest or is destroyed; then
	/// tells GameController once.
	/// </summary>
	public class BulletController : MonoBehaviour
	{
		public float restVelocity = 0.1f;

		private bool isActive;
		private bool isCollised;
		private Rigidbody rigid;

		public void Fly()
		{
			// The rigidbody is read here, so FixedUpdate's speed check relies on Fly having run.
			rigid = GetComponent<Rigidbody>();
			isActive = true;
		}

		public bool GetIsCollised()
		{
			return isCollised;
		}

		public bool GetActiveState()
		{
			return isActive;
		}

		void OnCollisionEnter(Collision collision)
		{
			// The flag is set by any collision and never cleared.
			isCollised = true;
		}

		void FixedUpdate()
		{
			if (!isActive)
			{
				return;
			}
			if (GameController.s_Instance.isOutOfScene(gameObject) || GameController.s_Instance.isOutOfBounds(gameObject)
				|| rigid.velocity.magnitude < restVelocity)
			{
				Deactivate();
			}
		}

		void OnDestroy()
		{
			Deactivate();
		}

		private void Deactivate()
		{
			// This guard sends the event once, even when a deactivated bullet is later destroyed.
			if (!isActive)
			{
				return;
			}
			isActive = false;
			// When the game controller is already gone, no event is sent.
			if (GameController.s_Instance)
			{
				ExecuteEvents.Execute<IBulletEvent>(GameController.s_Instance.gameObject, null, (x, y) => x.OnDeactivateBullet(gameObject));
			}
		}
	}
}
