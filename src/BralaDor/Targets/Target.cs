using UnityEngine;

namespace BralaDor.Targets
{
    /// <summary>
    /// Базовый класс цели
    /// </summary>
    public abstract class Target : MonoBehaviour
    {
    }
}
