/*
 * Changes the game's combo counter when a bullet-tagged collider enters this trigger, adding,
 * subtracting or resetting through the GameController singleton, with an optional sound from an
 * AudioSource on the same object.
 */
using UnityEngine;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
    /// <summary>
    /// Добаление "комбо очков"
    /// </summary>
    public class TargetCombo : Target
    {
        /// <summary>
        /// Тип цели
        /// </summary>
        public enum Type { Add, Sub, Reset }
        
        /// <summary>
        /// Тип цели
        /// </summary>
        public Type type;

        /// <summary>
        /// Количество "комбо"
        /// </summary>
        public int combo = 1;

        /// <summary>
        /// Плеер для звука
        /// </summary>
        private AudioSource SoundPlayer;

        void Start()
        {
            // May be null when no AudioSource is attached, and the trigger handler checks for that
            // before playing.
            SoundPlayer = GetComponent<AudioSource>();
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "bullet")
            {
                if (SoundPlayer)
                {
                    SoundPlayer.Play();
                }
                switch (type)
                {
                    case Type.Add:
                        GameController.s_Instance.AddCombo(combo);
                        break;
                    case Type.Sub:
                        // Sub reuses AddCombo with the negated amount, so combo = 3 gives
                        // AddCombo(-3).
                        GameController.s_Instance.AddCombo(-combo);
                        break;
                    case Type.Reset:
                        GameController.s_Instance.ResetCombo();
                        break;
                }
            }
        }
    }
}
