/*
 * Runs a one-time blast from the object's position. GetAction returns the object's existing
 * explosion component, or adds one if it has none. Init sets the blast's parameters, and DoAction
 * then runs the blast. During the sphere scan, DoAction pushes bodies straight away but only
 * collects the destructibles it finds. It destructs them after the scan ends.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BralaDor.Actions
{
	/// <summary>
	/// Explosion: pushes the bodies within the radius away from the object and sets off the other
	/// destructibles it reaches.
	/// </summary>
	public class ActionExplosion : MonoBehaviour
	{
		private float radius;
		private float force;
		private bool forceDecreaseByRadius;
		private bool isExploded;

		public static ActionExplosion GetAction(GameObject go)
		{
			ActionExplosion action = go.GetComponent<ActionExplosion>();
			return action ? action : go.AddComponent<ActionExplosion>();
		}

		public void Init(float radius, float force, bool forceDecreaseByRadius)
		{
			this.radius = radius;
			this.force = force;
			this.forceDecreaseByRadius = forceDecreaseByRadius;
		}

		public void DoAction()
		{
			// A chained explosion that reaches this object again does not explode it twice.
			if (isExploded)
			{
				return;
			}
			isExploded = true;
			Vector3 center = transform.position;
			var pushed = new HashSet<Rigidbody>();
			var destructibles = new List<IDestructible>();
			foreach (Collider collider in Physics.OverlapSphere(center, radius))
			{
				// Colliders in the exploding object's own hierarchy are neither pushed nor
				// destructed.
				if (collider.transform.IsChildOf(transform))
				{
					continue;
				}
				Rigidbody rigid = collider.GetComponentInParent<Rigidbody>();
				// Add returns false for a body that was already pushed, so a body with several
				// colliders gets only one impulse.
				if (rigid && pushed.Add(rigid))
				{
					// A body whose position is exactly at the centre gives a zero direction, and
					// so it gets no push.
					Vector3 direction = rigid.position - center;
					// With force 10 and radius 5, a body 2 away gets 10 × (1 − 0.4) = 6. A body
					// whose centre is 5 or more away gets 0.
					float distanceForce = forceDecreaseByRadius ? force * (1 - Mathf.Clamp01(direction.magnitude / radius)) : force;
					rigid.AddForce(direction.normalized * distanceForce, ForceMode.Impulse);
				}
				IDestructible destructible = collider.GetComponentInParent<IDestructible>();
				if (destructible != null && !destructibles.Contains(destructible))
				{
					destructibles.Add(destructible);
				}
			}
			foreach (IDestructible destructible in destructibles)
			{
				destructible.DoDestruct();
			}
		}
	}
}
