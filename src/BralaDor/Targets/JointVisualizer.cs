using UnityEngine;
namespace BralaDor.Targets
{
    /// <summary>
    /// Визуализация соединения двух объектов через Joint
    /// </summary>
    public class JointVisualizer : MonoBehaviour
    {
        /// <summary>
        /// Сустав
        /// </summary>
        public Joint joint;

        /// <summary>
        /// Точка соединения
        /// </summary>
        public Transform knot;

        /// <summary>
        /// Разместить точку соединения у присоединённого объекта
        /// </summary>
        public bool drawKnotAtConnectedObject = true;

        /// <summary>
        /// Рисовать сустав из середины объекта
        /// </summary>
        public bool drawFromObjectPivot;

        /// <summary>
        /// Толщина соединения
        /// </summary>
        public float ropeWidth = 0.01f;

        /// <summary>
        /// Соединение
        /// </summary>
        private LineRenderer rope;

        // Use this for initialization
        void Start()
        {
            // A new LineRenderer is added on every Start, so this component expects the object to
            // have none of its own.
            rope = gameObject.AddComponent<LineRenderer>();
            rope.material = new Material(Shader.Find("Standard"));
            rope.widthMultiplier = ropeWidth;
            rope.startColor = Color.red;
            rope.endColor = Color.red;
        }

        void FixedUpdate()
        {
            // A joint with no connected body is attached to the world at its connectedAnchor.
            if (joint)
            {
                Vector3 p1, p2;
                if (drawFromObjectPivot)
                {
                    p1 = joint.gameObject.transform.position;
                    p2 = joint.connectedBody ? joint.connectedBody.transform.position : joint.connectedAnchor;
                }
                else
                {
                    // anchor and connectedAnchor are local to their bodies, so both are converted
                    // to world space.
                    p1 = joint.gameObject.transform.TransformPoint(joint.anchor);
                    p2 = joint.connectedBody ? joint.connectedBody.transform.TransformPoint(joint.connectedAnchor) : joint.connectedAnchor;
                }

                rope.SetPosition(0, p1);
                rope.SetPosition(1, p2);
                if (knot)
                {
                    if (drawKnotAtConnectedObject)
                    {
                        knot.position = p2;
                    }
                    else
                    {
                        knot.position = p1;
                    }
                    
                }
            }


        }
    }
}
