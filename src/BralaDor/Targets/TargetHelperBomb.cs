/*
 * Explodes a bomb object when a bullet hits it, when anything else strikes it hard enough, or when
 * DoDestruct is called. The explosion plays sound and particles, runs ActionExplosion with the
 * configured radius, force and falloff, and then destroys the bomb object. The bomb object
 * defaults to this object when none is assigned.
 */
using UnityEngine;
using BralaDor.Actions;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
    /// <summary>
    /// Бонус бомба
    /// </summary>
    public class TargetHelperBomb : Target, IDestructible
    {
        /// <summary>
        /// Объект бомбы
        /// </summary>
        public GameObject bombObject;

        /// <summary>
        /// Радиус действия
        /// </summary>
        public float explosionRadius;

        /// <summary>
        /// Сила взрыва
        /// </summary>
        public float explosionForce;

        /// <summary>
        /// Взрыв затухает
        /// </summary>
        public bool explosionForceDecreaseByRadius;

        /// <summary>
        /// Минимальный импульс для взрыва
        /// </summary>
        public float minImpulseForExplosion;

        /// <summary>
        /// Партиклы
        /// </summary>
        public ParticleSystem particle;

        /// <summary>
        /// Плеер
        /// </summary>
        private AudioSource soundPlayer;

        /// <summary>
        /// Stops a second trigger in the same frame from exploding again, since Destroy only takes
        /// effect at the end of the frame.
        /// </summary>
        private bool isDestroyed;
        
        // Use this for initialization
        void Start()
        {
            soundPlayer = GetComponent<AudioSource>();
            if (!bombObject)
            {
                bombObject = gameObject;
            }
        }

        void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "bullet")
            {
                DoAction();
            }
            //дополнительное условие - по величине импульса
            else if (minImpulseForExplosion > 0)
            {
                // Compares the contact's total impulse with the threshold: at a threshold of 10,
                // magnitude 12 explodes and 8 does not. A threshold of zero or below turns this
                // path off.
                if (collision.impulse.magnitude >= minImpulseForExplosion)
                {
                    DoAction();
                }
            }
        }

        public void DoAction()
        {
            if (isDestroyed)
            {
                return;
            }
            if (soundPlayer)
            {
                SoundController.PlaySoundInCopy(bombObject.transform, soundPlayer);
            }
            if (particle)
            {
                var particleClone = Instantiate(particle, bombObject.transform.position, Quaternion.identity);
                particleClone.Play();

                Destroy(particleClone.gameObject, 10);
            }
            var actionExplosion = ActionExplosion.GetAction(this.bombObject);
            actionExplosion.Init(this.explosionRadius, this.explosionForce, this.explosionForceDecreaseByRadius);
            actionExplosion.DoAction();
            // When bombObject is a different object, this component survives, and isDestroyed
            // keeps it from exploding twice.
            Destroy(bombObject);
            isDestroyed = true;
        }

        void OnDrawGizmos()
        {
            // Before Start runs, bombObject may be unset, so the gizmo falls back to this
            // transform.
            if (!bombObject)
            {
                Gizmos.DrawWireSphere(transform.position, explosionRadius);
            }
            else
            {
                Gizmos.DrawWireSphere(bombObject.transform.position, explosionRadius);
            }
        }

        public void DoDestruct()
        {
            DoAction();
        }
    }
}
