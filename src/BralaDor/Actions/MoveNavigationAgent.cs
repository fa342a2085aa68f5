/*
 * This moves its object along the waypoints at "speed" units per second and loops back to the
 * first after the last. The speed methods let other code change it while moving.
 */
using UnityEngine;

namespace BralaDor.Actions
{
	/// <summary>
	/// Moves its object through the waypoints in turn at its speed.
	/// </summary>
	public class MoveNavigationAgent : MonoBehaviour
	{
		public Transform[] waypoints;
		public float speed;

		private int waypointIndex;

		void Update()
		{
			if (waypoints == null || waypoints.Length == 0)
			{
				return;
			}
			Vector3 target = waypoints[waypointIndex].position;
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			// MoveTowards lands exactly on the target once it is within one step, so exact
			// equality is reached.
			if (transform.position == target)
			{
				waypointIndex = (waypointIndex + 1) % waypoints.Length;
			}
		}

		public float GetSpeed()
		{
			return speed;
		}

		public void SetSpeed(float speed)
		{
			this.speed = speed;
		}

		public void AddSpeed(float speed)
		{
			this.speed += speed;
		}
	}
}
