using UnityEngine;
using BralaDor.Actions;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
    /// <summary>
    /// Стреляемый объект - генератор объектов, с задаваемыми параметрами
    /// </summary>
    public class TargetGenerator : Target, IDestructible
    {
        /// <summary>
        /// Объекты для генерации
        /// </summary>
        public GameObject[] objectsForGeneration;

        /// <summary>
        /// Генерируемые объекты - цели?
        /// </summary>
        public bool objectsIsAim;

        /// <summary>
        /// Точки для генерации объекта
        /// </summary>
        public GameObject[] spawnPoints;

        /// <summary>
        /// Задание объекта для генерации рандомно
        /// </summary>
        public bool randomObjectForGeneration;

        /// <summary>
        /// Задание точку для генерации объекта рандомно
        /// </summary>
        public bool randomSpawnPoint;

        /// <summary>
        /// Количество генерируемых объектов
        /// </summary>
        public int numberOfObjects = 1;

        /// <summary>
        /// Удлаить цель после генерации объектов
        /// </summary>
        public bool destroyAfterGeneration;

        /// <summary>
        /// Партиклы
        /// </summary>
        public ParticleSystem particle;

        /// <summary>
        /// Плеер для звука
        /// </summary>
        private AudioSource soundPlayer;

        /// <summary>
        /// Текущая точка
        /// </summary>
        private int spawnPointIndex = 0;

        /// <summary>
        ///  Текущий индекс объекта для генерации
        /// </summary>
        private int objectForGenerationIndex = 0;

        private bool isDestroyed;
        
        void Start()
        {
            soundPlayer = GetComponent<AudioSource>();
        }

        void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "bullet")
            {
                DoAction();
            }
        }

        /// <summary>
        /// Выполнить генерацию
        /// </summary>
        public void DoAction()
        {
            if (isDestroyed)
            {
                return;
            }
            if (particle)
            {
                var particleClone = Instantiate(particle, transform.position, Quaternion.identity);
                particleClone.Play();

                Destroy(particleClone.gameObject, 10);
            }
            if (soundPlayer)
            {
                if (destroyAfterGeneration)
                {
                    // If the generator destroys itself, the sound plays on a copy so it is not cut
                    // off.
                    SoundController.PlaySoundInCopy(transform, soundPlayer);
                }
                else
                {
                    soundPlayer.Play();    
                }
            }
            var actionGenerate = ActionGenerate.GetAction(this.gameObject);
            actionGenerate.Init(this.objectsForGeneration, this.spawnPoints, this.objectsIsAim, this.randomObjectForGeneration, this.randomSpawnPoint, this.numberOfObjects);
            actionGenerate.DoAction();
            
            if (destroyAfterGeneration)
            {
                Destroy(gameObject);
                // The flag guards against repeat generation from further collisions in the same
                // frame, before the destroy takes effect.
                isDestroyed = true;
            }
        }

        public void DoDestruct()
        {
            DoAction();
        }
    }
}
