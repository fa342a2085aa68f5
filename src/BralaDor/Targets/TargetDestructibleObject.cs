/*
 * Scores a target when a bullet hits it, or when it is an aim and GameController reports its
 * object out of the scene. Each trigger plays sound and particles and adds score. Destructive
 * targets are also split by ActionDestruction around the hitting bullet. Destructive or deletable
 * targets then lock themselves, report a removed aim to GameController, and may delete the object
 * while keeping its children in the scene.
 */
using UnityEngine;
using BralaDor.Actions;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
    /// <summary>
    /// Разрушаемый объект
    /// </summary>
    public class TargetDestructibleObject : Target, IDestructible
    {
        /// <summary>
        /// Разрушаемый объект
        /// </summary>
        public GameObject destructibleObject;

        /// <summary>
        /// Очки за попадание или разрушение
        /// </summary>
        public int score;

        /// <summary>
        /// Цель?
        /// </summary>
        public bool isAim;

        /// <summary>
        /// Деструктивный?
        /// Воздействует на другие объекты
        /// </summary>
        public bool isDestructive;

        /// <summary>
        /// Удалить после разрушения
        /// </summary>
        public bool deleteAfterDestroy;

        /// <summary>
        /// Не удалять дочерние эелементы
        /// </summary>
        public bool dontDeleteChildren;

        /// <summary>
        /// Сила деструкции
        /// </summary>
        public float destructiveForce = 1;

        /// <summary>
        /// Партиклы взрыва
        /// </summary>
        public ParticleSystem particle;

        /// <summary>
        /// Тип разделения
        /// </summary>
        public DestructivePartColliderType destructivePartColliderType = DestructivePartColliderType.Box;

        /// <summary>
        /// Заменить существующие коллайдеры-детей
        /// </summary>
        public bool replaceExistingCollider = true;

        /// <summary>
        /// Объект столкновения
        /// </summary>
        private Collision collisionObject;

        /// <summary>
        /// Плеер
        /// </summary>
        private AudioSource soundPlayer;

        /// <summary>
        /// Set once the target is consumed, and blocks further scoring and the out-of-scene check.
        /// </summary>
        private bool isDestroyed;

        /// <summary>
        /// Guards DoDestruct against calls made before Start has filled destructibleObject and
        /// soundPlayer.
        /// </summary>
        private bool isInit;

        /// <summary>
        /// Subclasses that override Start must call base.Start, or isInit stays false and
        /// DoDestruct never does anything.
        /// </summary>
        protected virtual void Start()
        {
            soundPlayer = GetComponent<AudioSource>();
            if (!destructibleObject)
            {
                destructibleObject = gameObject;
            }
            isInit = true;
        }

        private void Update()
        {
            if (isAim && !isDestroyed)
            {
                if (GameController.s_Instance.isOutOfScene(destructibleObject))
                {
                    DoDestruct();
                    // Needed because DoDestruct leaves plain aims unlocked, and without this an
                    // off-scene aim would score again on every frame.
                    isDestroyed = true;
                }
            }
        }
        
        void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "bullet")
            {
                // Kept so PlayDestruct centres the break-up on the hitting bullet's position.
                collisionObject = collision;
                DoDestruct();
            }
        }

        public void DoDestruct()
        {
            if (!isInit)
            {
                return;
            }
            // isDestroyed is set only for destructive or deletable targets and aims out of the
            // scene; other targets score again on every hit.
            if (isDestroyed)
            {
                return;
            }
            if (soundPlayer)
            {
                SoundController.PlaySoundInCopy(destructibleObject.transform, soundPlayer);
            }
            // Effects run before any deletion, since PlayDestruct reads destructibleObject's
            // transform.
            PlayDestruct();
            GameController.s_Instance.AddScore(score, destructibleObject);
            if (isDestructive || deleteAfterDestroy)
            {
                isDestroyed = true;
                if (isAim)
                {
                    // RemoveAim runs at most once per target because isDestroyed was set just
                    // above.
                    GameController.s_Instance.RemoveAim();
                }

                if (deleteAfterDestroy)
                {
                    if (dontDeleteChildren)
                    {
                        // Iterates backwards because SetParent removes each child from this list.
                        // Re-parenting to the grandparent keeps the children when
                        // destructibleObject is destroyed.
                        for (var i = destructibleObject.transform.childCount - 1; i >= 0; i--)
                        {
                            destructibleObject.transform.GetChild(i).SetParent(destructibleObject.transform.parent);
                        }
                    }
                    Destroy(destructibleObject);
                }
            }
        }

        /// <summary>
        /// Воспроизвести разрушение
        /// </summary>
        private void PlayDestruct()
        {
            if (particle)
            {
                var particleClone = Instantiate(particle, destructibleObject.transform.position, Quaternion.identity);
                particleClone.Play();

                Destroy(particleClone.gameObject, 10);
            }
            if (isDestructive)
            {
                Vector3 explosionPosition;
                if (collisionObject == null)
                {
                    // Without a bullet collision, such as an out-of-scene or external DoDestruct,
                    // the centre is one unit below the object.
                    explosionPosition = destructibleObject.transform.position + Vector3.down;
                }
                else
                {
                    explosionPosition = collisionObject.gameObject.transform.position;
                }
                var actionDestruction = ActionDestruction.GetAction(destructibleObject);
                actionDestruction.Init(destructiveForce, explosionPosition, 
                    destructivePartColliderType, replaceExistingCollider);
                actionDestruction.DoAction();
            }
        }
    }
}
