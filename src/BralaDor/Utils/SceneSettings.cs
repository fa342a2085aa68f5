using UnityEngine;
using BralaDor.Controllers;

namespace BralaDor.Utils
{
    /// <summary>
    /// Настройки сцены
    /// </summary>
    public class SceneSettings : Singleton<SceneSettings>
    {
        /// <summary>
        /// Общее количество очков в сцене
        /// </summary>
        public int sceneTotalScore;

        /// <summary>
        /// Максимальное количество очков, заработанных за сцену
        /// </summary>
        public int maxTotalScore;

        /// <summary>
        /// Максимальное количество очков в процентном соотношении
        /// </summary>
        public float maxTotalScoreInPercents;

        /// <summary>
        /// Время в секундах на прохождение сцены
        /// </summary>
        public float maxTime;

        /// <summary>
        /// Максимальное количество использованных пуль
        /// </summary>
        public int maxBullets;
    }
}
