using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Генератор групп коллайдеров
/// </summary>
[ExecuteInEditMode]
public class GroupCollider : MonoBehaviour
{
    /// <summary>
    /// Количество коллайдеров в группе
    /// </summary>
    public int number = 2;
    
    /// <summary>
    /// Радиус колелеса объединения
    /// </summary>
    public float radius = 1;
    
    /// <summary>
    /// Угол наклона коллайдеров вокруг их горизонтальной оси
    /// </summary>
    public float angleVert = 0;
    
    /// <summary>
    /// Точка центра
    /// </summary>
    public Vector3 center = Vector3.zero;
    
    /// <summary>
    /// Размер каждого коллайдера
    /// </summary>
    public Vector3 size = Vector3.one;

    /// <summary>
    /// Куда "прикрепить" коллайдеры
    /// </summary>
    public enum RotateType { Pivot, Top, Bottom }

    /// <summary>
    /// Куда прикреплять коллайдеры
    /// </summary>
    public RotateType rotateType = RotateType.Pivot;

    /// <summary>
    /// Соединять точку вращения с коллайдерами
    /// </summary>
    public bool connectRotatePointWithCollider = false;
    
    /// <summary>
    /// Отображать точки направления в сцене
    /// </summary>
    public bool drawGizmos = true;

    /// <summary>
    /// List of points of knots
    /// </summary>
    private List<Vector3> points = new List<Vector3>();

    /// <summary>
    ///  List of colliders
    /// </summary>
    private List<BoxCollider> colliders = new List<BoxCollider>();

    private bool canDrawGizmos = false;

    /// <summary>
    /// Сгенерировать игровые объекты с коллайдерами
    /// </summary>
    public void GenerateColliderObjects()
    {
        // Fewer than two colliders cannot form a ring, so nothing is generated and existing
        // children are kept.
        if (number <= 1)
        {
            Debug.LogError("Количество коллайдеров должно быть > 1");
            return;
        }
        //чистим старых потомков
        canDrawGizmos = false;
        for (var i = transform.childCount - 1; i >= 0; i--)
        {
            // DestroyImmediate is used because this runs in edit mode, where Destroy is not
            // allowed; iterating backwards keeps child indices valid while removing.
            DestroyImmediate(transform.GetChild(i).gameObject);
        }

        // Each new child starts at the local origin with no rotation; PlaceColliders must be
        // called afterwards to spread them around the ring.
        for (var i = 0; i < number; i++)
        {
            var item = new GameObject("ColliderObject" + i);
            item.transform.parent = transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
            item.AddComponent<BoxCollider>();
        }
    }

    /// <summary>
    /// Расставить по местам коллайдеры
    /// </summary>
    public void PlaceColliders()
    {
        // Gizmos stay off while the lists are rebuilt, so OnDrawGizmos never indexes a half-filled
        // list.
        canDrawGizmos = false;
        colliders.Clear();
        points.Clear();
        // Every BoxCollider in the hierarchy is collected, including one on this object itself if
        // present, and each one is moved.
        colliders.AddRange(GetComponentsInChildren<BoxCollider>());
        if (colliders.Count <= 0)
        {
            return;
        }
        var i = 0;
        // Angular step between neighbours; for 4 colliders it is 2π/4 ≈ 1.571 rad, placing them at
        // 0°, 90°, 180° and 270°.
        var angleStep = 2 * Mathf.PI / colliders.Count;
        var rPosition = Vector3.zero;
        foreach (var item in colliders)
        {
            item.size = size;
            item.center = center;

            rPosition.x = radius * Mathf.Cos(angleStep * i);
            rPosition.y = 0;
            rPosition.z = radius * Mathf.Sin(angleStep * i);

            item.transform.localPosition = rPosition;

            //looking at the centre
            var direction = (transform.position - item.transform.position).normalized;
            item.transform.rotation = Quaternion.LookRotation(direction, item.transform.up);

            Vector3 pivot;
            switch (rotateType)
            {
                case RotateType.Top:
                    // Top and Bottom pivots lie half the box height above or below the child's
                    // origin; for size.y = 2 the offset is 1.
                    pivot = Vector3.up * item.size.y / 2;
                    break;
                case RotateType.Bottom:
                    pivot = Vector3.down * item.size.y / 2;
                    break;
                default:
                    pivot = Vector3.zero;
                    break;
            }

            if (connectRotatePointWithCollider)
            {
                pivot += item.center;
            }
            // The pivot is converted to world space because RotateAround expects a world point.
            pivot = item.transform.TransformPoint(pivot);
            
            var axis = item.transform.right;
            // Tilts the collider about its own right axis, which is tangent to the ring, by
            // angleVert degrees.
            item.transform.RotateAround(pivot, axis, angleVert);
            
            // points and colliders are filled in the same order, so index i in OnDrawGizmos refers
            // to the same collider.
            points.Add(pivot);
            i++;
        }

        canDrawGizmos = true;
    }

    private void OnDrawGizmos()
    {
        if (!canDrawGizmos || !drawGizmos)
        {
            return;
        }

        for (var i = 0; i < points.Count; i++)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(points[i], 0.05f);
            
            Gizmos.color = Color.white;
            // Draws the local axes of each collider from its pivot: white for right, yellow for up
            // and forward.
            Gizmos.DrawRay(points[i], colliders[i].transform.right);
            Gizmos.color = Color.yellow;
            Gizmos.DrawRay(points[i], colliders[i].transform.up);
            Gizmos.DrawRay(points[i], colliders[i].transform.forward);
        }
    }
}
