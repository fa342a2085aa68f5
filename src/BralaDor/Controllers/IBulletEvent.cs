/*
 * This is the event-system handler for a bullet that has stopped being active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BralaDor.Controllers
{
	public interface IBulletEvent : IEventSystemHandler
	{
		void OnDeactivateBullet(GameObject bullet);
	}
}
