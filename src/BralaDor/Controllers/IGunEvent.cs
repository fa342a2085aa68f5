/*
 * This is the event-system handler interface that passes a fired bullet to OnFire.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BralaDor.Controllers
{
	public interface IGunEvent : IEventSystemHandler
	{
		void OnFire(GameObject bullet);
	}
}
