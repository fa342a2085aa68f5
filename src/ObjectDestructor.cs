/*
 * Destroys anything entering this trigger unless GameController lists it among its active objects,
 * checking the nearest Rigidbody ancestor so a whole body goes at once.
 */
using BralaDor.Controllers;
using UnityEngine;
/// <summary>
/// Уничтожитель объектов, попадающих внутрь коллайдера
/// </summary>
public class ObjectDestructor : MonoBehaviour
{
    private GameObject GetRoot(GameObject go)
    {
        // Walks up from the collider's object. If no Rigidbody is found, the collider's own object
        // is used.
        for (Transform t = go.transform; t != null; t = t.transform.parent)
        {
            if (t.GetComponent<Rigidbody>() != null)
            {
                return t.gameObject;
            }
        }
        return go;
    }

    void OnTriggerEnter(Collider other)
    {
        var obj = GetRoot(other.gameObject);
        if (!GameController.s_Instance.activeObjects.Contains(obj))
        {
            Destroy(obj);
            Debug.Log(obj + " destroyed");
        }
    }
}
