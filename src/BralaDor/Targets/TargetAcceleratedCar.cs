using UnityEngine;
using UnityEngine.UI;
using BralaDor.Actions;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
    /// <summary>
    /// Разгоняющаяся цель, при соприкосновении с которой, объект разгоняется
    /// </summary>
    public class TargetAcceleratedCar : TargetDestructibleObject
    {
        /// <summary>
        /// Ускорение
        /// </summary>
        public float speedToAdd;

        /// <summary>
        /// Максимальная скорость
        /// </summary>
        public float maxSpeed;

        /// <summary>
        ///  Добавлять очки за ускорение
        /// </summary>
        public int scoreToAdd;
        
        /// <summary>
        /// Текст очков
        /// </summary>
        public Text txtScore;

        /// <summary>
        /// Цвет очков
        /// </summary>
        public Color colorScore = Color.green;
        
        /// <summary>
        /// При достижении максимальной скорости, обнулить
        /// </summary>
        public bool resetWhenSpeedMax;

        /// <summary>
        /// Начальное ускорение
        /// </summary>
        private float beginSpeed;
        
        /// <summary>
        /// Скрипт перемещения
        /// </summary>
        private MoveNavigationAgent agentScript;

        /// <summary>
        /// Начальный счет
        /// </summary>
        private int beginScore;

        protected override void Start()
        {
            base.Start();
            agentScript = GetComponent<MoveNavigationAgent>();
            // The initial speed and score are kept so they can be restored when the maximum speed
            // is reached or on ResetScore.
            beginSpeed = agentScript.GetSpeed();
            beginScore = score;
        }
        
        /// <summary>
        /// Сброс счета
        /// </summary>
        public void ResetScore()
        {
            score = beginScore;
        }
        
        private void Update()
        {
            // txtScore must be assigned; it is refreshed every frame.
            txtScore.text = score.ToString();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.tag == "switch")
            {
                // A maxSpeed of zero or less means no limit. At or above the limit, the speed no
                // longer grows and no score is added.
                if (maxSpeed > 0 && agentScript.GetSpeed() >= maxSpeed)
                {
                    if (resetWhenSpeedMax)
                    {
                        score = beginScore;
                        agentScript.SetSpeed(beginSpeed);
                    }
                    return;
                }
                score += scoreToAdd;
                agentScript.AddSpeed(speedToAdd);
            }
        }
    }
}
