/*
 * Gives whatever collides with this object a velocity change along a fixed direction, optionally
 * exempting bullets, and plays a push animation, a sound and a particle burst. The direction is
 * taken as a world vector or rotated by this object's transform.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Actions;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
    /// <summary>
    /// Корректор с прикладыванием импульса
    /// </summary>
    public class TargetCorrectorImpulse : Target
    {
        /// <summary>
        /// Направление приложения
        /// </summary>
        public Vector3 direction;

        /// <summary>
        /// Локальное направление или глобальное
        /// </summary>
        public bool localDirection;

        /// <summary>
        /// Не воздействовать на пули при попадании в корректор
        /// </summary>
        public bool dontAffectBullet = false;

        /// <summary>
        /// Сила импульса
        /// </summary>
        public float force;

        /// <summary>
        /// Партиклы
        /// </summary>
        public ParticleSystem particle;

        /// <summary>
        /// Аниматор
        /// </summary>
        private Animator animator;

        /// <summary>
        /// Звук
        /// </summary>
        private AudioSource soundPlayer;

        private void Start()
        {
            // The Animator may sit on a child, and the AudioSource only on this object. Either may
            // be null.
            animator = GetComponentInChildren<Animator>();
            soundPlayer = GetComponent<AudioSource>();
        }

        private void OnCollisionEnter(Collision collision)
        {
            bool push = true;
            if (dontAffectBullet)
            {
                if (collision.gameObject.tag == "bullet")
                {
                    push = false;
                }
            }

            // The Push animation plays for any body with a Rigidbody, even a bullet exempted by
            // dontAffectBullet. Sound and particles play on every collision, Rigidbody or not.
            var rigidbody = collision.gameObject.GetComponent<Rigidbody>();
            if (rigidbody)
            {
                if (push)
                {
                    // VelocityChange ignores mass, so direction (0,1,0) with force 5 adds 5 m/s
                    // upward to any body. The direction is not normalized, so its length scales
                    // the result.
                    rigidbody.AddForce((localDirection ? transform.TransformDirection(direction) : direction) * force, ForceMode.VelocityChange);
                }

                if (animator)
                {
                    animator.Play("Push");
                }
            }
            
            if (soundPlayer)
            {
                soundPlayer.Play();
            }

            if (particle)
            {
                var particleClone = Instantiate(particle, transform.position, transform.rotation);
                particleClone.Play();

                // The clone is removed after 10 seconds whatever its own duration.
                Destroy(particleClone.gameObject, 10);
            }
        }
    }
}
