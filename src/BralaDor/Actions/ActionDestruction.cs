/*
 * This breaks an object into loose physics parts. GetAction reuses or adds the component, and Init
 * stores the force, blast point and collider choice. DoAction moves every child up to the object's
 * parent and gives it a collider (replacing an existing one only when asked) and a non-kinematic
 * rigidbody. It then pushes the child with an impulse of the stored force, directed away from the
 * blast point. Without Init, the force is zero and no part moves.
 */
using UnityEngine;

namespace BralaDor.Actions
{
	public enum DestructivePartColliderType
	{
		Box,
		Sphere
	}

	/// <summary>
	/// Destruction: the object's children become loose parts pushed away from the blast point.
	/// </summary>
	public class ActionDestruction : MonoBehaviour
	{
		private float force;
		private Vector3 explosionPosition;
		private DestructivePartColliderType colliderType;
		private bool replaceExistingCollider;

		public static ActionDestruction GetAction(GameObject go)
		{
			ActionDestruction action = go.GetComponent<ActionDestruction>();
			return action ? action : go.AddComponent<ActionDestruction>();
		}

		public void Init(float force, Vector3 explosionPosition, DestructivePartColliderType colliderType, bool replaceExistingCollider)
		{
			this.force = force;
			this.explosionPosition = explosionPosition;
			this.colliderType = colliderType;
			this.replaceExistingCollider = replaceExistingCollider;
		}

		public void DoAction()
		{
			// Moving a child out shrinks the child list, so the loop runs backwards to keep the
			// remaining indices valid.
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				GameObject part = transform.GetChild(i).gameObject;
				part.transform.SetParent(transform.parent);
				Collider collider = part.GetComponent<Collider>();
				if (collider && replaceExistingCollider)
				{
					// Destroy would wait until the end of the frame, leaving the old collider
					// acting next to the new one; DestroyImmediate removes it at once.
					DestroyImmediate(collider);
					collider = null;
				}
				if (!collider)
				{
					if (colliderType == DestructivePartColliderType.Sphere)
					{
						part.AddComponent<SphereCollider>();
					}
					else
					{
						part.AddComponent<BoxCollider>();
					}
				}
				Rigidbody rigid = part.GetComponent<Rigidbody>();
				if (!rigid)
				{
					rigid = part.AddComponent<Rigidbody>();
				}
				rigid.isKinematic = false;
				// A part exactly at the blast point normalizes to a zero vector and gets no push.
				rigid.AddForce((part.transform.position - explosionPosition).normalized * force, ForceMode.Impulse);
			}
		}
	}
}
