/*
 * Any rigidbody entering the trigger is moved to the linked object, turned to face the same way,
 * and keeps its speed along the linked object's forward axis; a sound plays if the linked object
 * is set.
 */
using UnityEngine;

namespace BralaDor.Targets
{
	public class TargetHelperTeleport : Target
	{
		public GameObject linked;
		private AudioSource soundPlayer;
		
		void Start () 
		{
			soundPlayer = GetComponent<AudioSource> ();
		}
		
		private void OnTriggerEnter(Collider other)
		{
			if(linked)
			{
				Rigidbody rigid = other.gameObject.GetComponent<Rigidbody>();
				if(rigid)
				{
					// The offset along forward is the size of the entering collider's extents, so
					// it appears just clear of the exit point. For example, extents of
					// (0.5,0.5,0.5) give about 0.87 units.
					rigid.position = linked.transform.position + linked.transform.forward * other.bounds.extents.magnitude;
					rigid.rotation = linked.transform.rotation;
					rigid.velocity = linked.transform.forward * rigid.velocity.magnitude;
				}
				if(soundPlayer)
				{
					soundPlayer.Play();
				}
			}
		}
		
	}
}
