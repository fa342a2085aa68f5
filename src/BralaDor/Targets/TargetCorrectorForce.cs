/*
 * Pulls bullets toward, or pushes them away from, a force point while they stay inside this
 * object's sphere trigger. Bullets are registered on trigger enter and get a force on each
 * trigger-stay step. They are dropped on exit, when destroyed, or when they report inactive.
 * Update reads the tracked set to pulse a semi-transparent sphere and start the sound, and hides
 * the sphere once the set empties.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Actions;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
    /// <summary>
    /// Корректор с силой действия: внутрь и вовне
    /// </summary>
    public class TargetCorrectorForce : Target
    {
        /// <summary>
        /// Inside applies force along the vector from the bullet to forcePoint, and outside flips
        /// its sign.
        /// </summary>
        public enum Direction { inside, outside };

        /// <summary>
        ///  Сила отталкивания
        /// </summary>
        public float force;

        /// <summary>
        /// Воздействие только на активные объекты
        /// </summary>
        public bool interectWithAtiveOnly = true;
        
        /// <summary>
        /// Отображать зону
        /// </summary>
        public bool drawForceZone = true;

        /// <summary>
        /// Минимальная прозрачность зоны
        /// </summary>
        public float forceZoneAlfaMin = 0.05f;
        
        /// <summary>
        /// Максимальная прозрачность зоны
        /// </summary>
        public float forceZoneAlfaMax = 0.5f;
        
        /// <summary>
        /// Скорость анимации отображения
        /// </summary>
        public float forceZoneAnimVelocity = 0.5f;
        
        
        /// <summary>
        /// Точка приложения силы
        /// </summary>
        public Transform forcePoint;

        /// <summary>
        /// Направление силы - внутрь или наружу от воздействия
        /// </summary>
        public Direction direction;

        /// <summary>
        ///  Материал подсвечиваемой области
        /// </summary>
        public Material forceZoneMaterial;

        /// <summary>
        /// Звук 
        /// </summary>
        private AudioSource soundPlayer;

        /// <summary>
        /// Область действия
        /// </summary>
        private SphereCollider forceZone;

        /// <summary>
        /// Направление
        /// </summary>
        private Vector3 directionVector;

        /// <summary>
        /// Объект, иллюстрирующий зону воздействия
        /// </summary>
        private GameObject forceZoneVisual;

        /// <summary>
        /// Рендерер зоны действия
        /// </summary>
        private Renderer forceZoneVisualRenderer;

        /// <summary>
        /// Степень прозрачности
        /// </summary>
        private float forceZoneVisualAlfa = 0;

        /// <summary>
        /// Знак прозрачности
        /// </summary>
        private float alfaSign = 1;

        /// <summary>
        /// Есть ли объекты в зоне действия?
        /// </summary>
        private bool isActive = false;

        /// <summary>
        /// Объекты, попавшие в зону воздействия
        /// </summary>
        private HashSet<GameObject> interactionObjects;

        void Start()
        {
            // The SphereCollider must be present when drawForceZone is on, because DrawForceZone
            // reads its radius to size the visual sphere.
            forceZone = GetComponent<SphereCollider>();
            if (drawForceZone)
            {
                // Builds the sphere up front with alpha 0, so it stays invisible until a bullet
                // enters.
                DrawForceZone(true);
            }
            
            soundPlayer = GetComponent<AudioSource>();
            
            // A set keeps each bullet GameObject at most once, so repeated enter events for
            // several colliders of one object don't duplicate it.
            interactionObjects = new HashSet<GameObject>();
        }

        /// <summary>
        /// Нарисовать зону воздействия
        /// </summary>
        /// <param name="hide">только скрыть</param>
        private void DrawForceZone(bool hide = false)
        {
            if (forceZoneVisual == null)
            {
                forceZoneVisual = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                // The primitive's own collider is removed so the visual sphere takes no part in
                // physics or triggers.
                DestroyImmediate(forceZoneVisual.GetComponent<Collider>());
                forceZoneVisual.transform.parent = transform;
                forceZoneVisual.transform.localPosition = Vector3.zero;
                forceZoneVisualRenderer = forceZoneVisual.GetComponent<Renderer>();
                forceZoneVisualRenderer.material = forceZoneMaterial;
                forceZoneVisualRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                
                // A primitive sphere has diameter 1, so scaling by radius * 2 matches the trigger:
                // radius 3 gives local scale 6.
                forceZoneVisual.transform.localScale = forceZoneVisual.transform.localScale * forceZone.radius * 2;
            }
            
            if (hide)
            {
                // Hiding resets alpha to 0, which also makes the next visible call restart from
                // forceZoneAlfaMin.
                forceZoneVisualAlfa = 0;
            }
            else
            {
                if (forceZoneVisualAlfa == 0)
                {
                    forceZoneVisualAlfa = forceZoneAlfaMin;
                }
                // Alpha ping-pongs between min and max. With min 0.05, max 0.5 and velocity 0.5,
                // it changes by 0.5 per second, so it takes about 0.9 s each way before the sign
                // flips.
                if (forceZoneVisualAlfa >= forceZoneAlfaMax)
                {
                    alfaSign = -1;
                }
                if (forceZoneVisualAlfa <= forceZoneAlfaMin)
                {
                    alfaSign = 1;
                }

                forceZoneVisualAlfa += alfaSign * Time.deltaTime * forceZoneAnimVelocity;
            }
            
            // Reading renderer.material gives this renderer its own material instance, so changing
            // alpha does not alter the shared forceZoneMaterial asset.
            var color = forceZoneVisualRenderer.material.color;
            color.a = forceZoneVisualAlfa;
            forceZoneVisualRenderer.material.color = color;
        }

        private void Update()
        {
            // A bullet destroyed inside the zone gets no exit callback, so it is dropped here.
            interactionObjects.RemoveWhere(o => o == null);
            // Any tracked bullet keeps the zone active each frame. The visual keeps animating, and
            // the sound restarts whenever it has finished.
            if (interactionObjects.Count > 0)
            {
                isActive = true;
                if (drawForceZone)
                {
                    DrawForceZone();
                }
                if (soundPlayer)
                {
                    if (!soundPlayer.isPlaying)
                    {
                        soundPlayer.Play();
                    }
                }
            }
            else
            {
                // isActive makes the hide run once, on the frame the set empties, instead of every
                // idle frame.
                if (isActive)
                {
                    isActive = false;
                    if (drawForceZone)
                    {
                        DrawForceZone(true);
                    }
                }
            }
        }

        void OnTriggerEnter(Collider other)
        {
            // Only bullet-tagged colliders are tracked, so the stay and exit handlers ignore
            // everything else through the membership check.
            if (other.gameObject.tag != "bullet")
            {
                return;
            }
            interactionObjects.Add(other.gameObject);
        }

        private void OnTriggerStay(Collider other)
        {
            // Membership gates the force, so a bullet removed for being inactive is not pushed
            // again until it exits and re-enters.
            if (!interactionObjects.Contains(other.gameObject))
            {
                return;
            }
            
            if (interectWithAtiveOnly)
            {
                // A collider without BulletController keeps state false, so it counts as inactive
                // and is dropped.
                var state = false;
                var bullet = other.GetComponent<BulletController>();
                if (bullet)
                {
                    state = bullet.GetActiveState();
                }
                if (!state)
                {
                    interactionObjects.Remove(other.gameObject);
                    return;
                }
            }

            // The null checks come after the inactive filter, so inactive bullets are still
            // removed even when forcePoint is missing.
            if (forceZone == null || forcePoint == null)
            {
                return;
            }

            var rigidbody = other.gameObject.GetComponent<Rigidbody>();

            // Stored in a field so the gizmo can draw it. With several bullets inside, it holds
            // whichever was processed last.
            directionVector = forcePoint.position - other.transform.position;
            if (rigidbody)
            {
                // Normalizing makes the force independent of distance, so a bullet 1 m or 5 m from
                // the point gets the same magnitude, applied every physics step in the default
                // Force mode.
                rigidbody.AddForce((directionVector).normalized * force * (direction == Direction.inside ? 1 : -1));
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (!interactionObjects.Contains(other.gameObject))
            {
                return;
            }
            interactionObjects.Remove(other.gameObject);
        }

        void OnDrawGizmos()
        {
            if (forceZone == null || forcePoint == null)
            {
                return;
            }
            
            // The ray runs from forcePoint toward the last bullet's side at five times its
            // distance. forceZone is only set in Start, so nothing is drawn outside play mode.
            var direct = directionVector * 5;
            
            Gizmos.DrawRay(forcePoint.position, -direct);
        }
    }
}
