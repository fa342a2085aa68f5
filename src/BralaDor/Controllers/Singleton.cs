/*
 * Gives each subclass one static slot typed as itself, filled in Awake, so other scripts can reach
 * the component through s_Instance once it has woken.
 */
using UnityEngine;

namespace BralaDor.Controllers
{
    /// <summary>
    /// Паттерн Singleton
    /// </summary>
    /// <typeparam name="T">Тип класса</typeparam>
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        /// <summary>
        /// Экземпляр
        /// </summary>
        private static T s_instance = null;

        public static T s_Instance
        {
            get { return s_instance; }
            protected set { s_instance = value; }
        }

        //Существует ли экземпляр
        public static bool s_InstanceExists
        {
            get { return s_instance != null; }
        }

        protected virtual void Awake()
        {
            // Each Awake overwrites the slot, so the last instance of T to wake is the one
            // returned, and subclasses that override Awake must call base.Awake or the slot stays
            // empty.
            s_instance = (T)this;
        }
    }
}
