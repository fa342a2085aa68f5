/*
 * Slides this target along a fixed direction once a bullet hits it, and stops it when it touches a
 * static target. When it meets another target, it either explodes and removes itself or sets off
 * every destructible part of the object it hit. While it moves, the object sits in
 * GameController's activeObjects list; stopping or destroying it takes it out again. Update moves
 * it each frame and destroys it once the game controller reports it out of the scene. Start looks
 * up the AudioSource and Animator, and the code checks both for null before using them.
 */
using UnityEngine;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
	public class TargetHelperDestructor : Target, BralaDor.Actions.IDestructible
	{
		/// <summary>
		/// Translate defaults to local space, so this is a local direction. For example, (1,0,0)
		/// with velocity 2 over a 0.5 s frame moves the object 1 unit along its own X.
		/// </summary>
		public Vector3 direction;
		public float velocity;
		public Type type;
		public float explosionRadius;
		public float explosionForce;
		public bool explosionForceDecreaseByRadius;
		public ParticleSystem particle;
		public AudioClip soundMove;
		public AudioClip soundAction;
		private Animator animator;
		private AudioSource soundPlayer;
		/// <summary>
		/// True from DoActionMove until DoActionStop; Update only translates the object while this
		/// is set.
		/// </summary>
		private bool isMooving;
		
		public enum Type
		{
			Explosion,
			Destruction
		}
		
		private void Start()
		{
			soundPlayer = GetComponent<AudioSource> ();
			animator = GetComponent<Animator> ();
		}
		
		void OnCollisionEnter(Collision collision)
		{
			if(collision.gameObject.CompareTag("bullet"))
			{
				DoActionMove();
			}
			else
			if(collision.gameObject.CompareTag("target"))
			{
				DoAction(collision.gameObject);
			}
			else
			if(collision.gameObject.CompareTag("target_static"))
			{
				DoActionStop();
			}
		}		

		void OnCollisionStay(Collision collision)
		{
			if(!isMooving) {
				if(collision.gameObject.CompareTag("target_static"))
				{
					DoActionStop();
				}
			}
		}		
		
		public void DoActionMove()
		{
			isMooving = true;
			if(animator)
			{
				animator.Play("Move");
			}

			if(soundPlayer)
			{
				soundPlayer.clip = soundMove;
				soundPlayer.loop = true;
				soundPlayer.Play();
			}

			// The Contains check keeps the list free of duplicates when several bullets hit a
			// target that is already moving.
			if(!GameController.s_Instance.activeObjects.Contains(gameObject)) {
				GameController.s_Instance.activeObjects.Add(gameObject);
			}
		}

		public void DoActionStop()
		{
			isMooving = false;
			if(animator)
			{
				animator.Stop();
			}
			
			if(soundPlayer)
			{
				soundPlayer.Stop();
			}

			if(GameController.s_Instance.activeObjects.Contains(gameObject)) {
				GameController.s_Instance.activeObjects.Remove(gameObject);
			}
		}
		
		/// <summary>
		/// go is the object that was hit. Explosion ignores it and destroys this helper;
		/// Destruction acts on go and leaves this helper alive.
		/// </summary>
		public void DoAction(GameObject go)
		{
			if(soundPlayer)
			{
				if(type == Type.Explosion)
				{
					soundPlayer.clip = soundAction;
					soundPlayer.loop = false;
					// This object is destroyed at the end of the method, so the explosion sound is
					// handed to SoundController to play in a copy instead of on its own
					// AudioSource.
					SoundController.PlaySoundInCopy(transform, soundPlayer, 10);
				}
				else
				{
					soundPlayer.PlayOneShot(soundAction);
				}
			}
			
			if(particle)
			{
				// The particle instance has no parent and is removed 10 seconds later, so it
				// outlives this object.
				ParticleSystem particleInstance = Instantiate(particle, transform.position, Quaternion.identity);
				particleInstance.Play();
				Destroy(particleInstance.gameObject, 10);
			}
			
			if(type == Type.Explosion)
			{
				BralaDor.Actions.ActionExplosion action = BralaDor.Actions.ActionExplosion.GetAction(gameObject);
				action.Init(explosionRadius, explosionForce, explosionForceDecreaseByRadius);
				action.DoAction();
				Destroy(gameObject);
			}
			else if (type == Type.Destruction)
			{
				// Every IDestructible on go and its children is hit. Another
				// TargetHelperDestructor among them starts moving through DoDestruct, which lets
				// helpers chain.
				BralaDor.Actions.IDestructible[] destructibleChilds = go.GetComponentsInChildren<BralaDor.Actions.IDestructible>();            
				if(destructibleChilds.Length > 0)
				{
					foreach(BralaDor.Actions.IDestructible destructibleChild in destructibleChilds)
					{
						destructibleChild.DoDestruct();
					}
				}
			}
		}
		
		private void OnDestroy()
		{
			// Removing the object here keeps GameController's list free of destroyed objects,
			// including those destroyed by an explosion or by leaving the scene.
			if(GameController.s_Instance.activeObjects.Contains(gameObject)) {
				GameController.s_Instance.activeObjects.Remove(gameObject);
			}
		}
		
		private void Update()
		{
			if(isMooving)
			{
				transform.Translate(direction * velocity * Time.deltaTime);
			}

			if(GameController.s_Instance.isOutOfScene(gameObject))
			{
				Destroy(gameObject);
			}
			
		}
		
		private void OnDrawGizmos()
		{
			Gizmos.DrawWireSphere(transform.position, explosionRadius);
		}

		/// <summary>
		/// When another helper destroys this one, it only starts it moving.
		/// </summary>
		public void DoDestruct()
		{
			DoActionMove();			
		}		
	
	}

}
