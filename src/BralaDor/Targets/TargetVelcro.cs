/*
 * Holds the last object with a rigidbody that hit it: that object is parented to this one and made
 * kinematic, and the object held before is let go. On release, the object moves back under this
 * object's parent, becomes dynamic again, and gets a push away from this object's centre. Hits by
 * objects without a rigidbody still release the current one but are not held.
 */
using UnityEngine;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
	public class TargetVelcro : Target
	{
		public GameObject stickedObject;
		private AudioSource SoundPlayer;

		void Start () 
		{
			if(stickedObject)
			{
				Stick(stickedObject);
			}
			SoundPlayer = GetComponent<AudioSource>();
		}

		void OnCollisionEnter(Collision collision) 
		{
			if(collision.gameObject.Equals(stickedObject))
			{
				return;
			}
			UnStick();
			Stick(collision.gameObject);
			if(SoundPlayer)
			{
				SoundPlayer.Play();
			}
		}

		private void Stick(GameObject go) 
		{
			Rigidbody rigid = go.GetComponent<Rigidbody>();
			if(rigid)
			{
				// Parenting and isKinematic together make the held object follow this one instead
				// of being driven by physics.
				go.transform.parent = gameObject.transform;
				rigid.isKinematic = true;
				stickedObject = go;
			}
		}

		private void UnStick() 
		{
			if(!stickedObject)
			{
				return;
			}
			
			Rigidbody rigid = stickedObject.GetComponent<Rigidbody>();
			if(rigid)
			{
				stickedObject.transform.parent = transform.parent;
				rigid.isKinematic = false;
				// VelocityChange adds the offset straight to the velocity; an object held 2 units
				// above the centre leaves at 2 units per second upward.
				Vector3 forceVector = stickedObject.transform.position - transform.position;
				rigid.AddForce(forceVector, ForceMode.VelocityChange);
			}
			stickedObject = null;
		}
	}
}
