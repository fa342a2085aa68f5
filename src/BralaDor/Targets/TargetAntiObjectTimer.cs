using UnityEngine;
using UnityEngine.UI;
using BralaDor.Actions;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
    /// <summary>
    /// Антиобъект, таймер, при достижении нуля, запускает действие
    /// </summary>
    public class TargetAntiObjectTimer : Target, IDestructible
    {
        /// <summary>
        /// Тип действия
        /// </summary>
        public enum ActionType { Explosion, Generation }

        /// <summary>
        /// Макимальное кол-во секунд для таймера
        /// </summary>
        public float maxTime = 60;

        /// <summary>
        /// Разделитель в таймере
        /// </summary>
        public string delimiter = ":";

        /// <summary>
        /// Цвет таймера при обратном отсчете
        /// </summary>
        public Color timerColor = Color.red;

        /// <summary>
        /// Цвет таймера при остановленном таймере
        /// </summary>
        public Color stopedColor = Color.green;

        /// <summary>
        /// Текст таймера
        /// </summary>
        public Text txtTimer;

        /// <summary>
        /// Разворачивать текст таймера в сторону камеры
        /// </summary>
        public bool rotateTextToCamera = true;

        /// <summary>
        /// Разворачивать прямо на камеру, а не только по горизонтали
        /// </summary>
        public bool rotateToCameraOnly;

        /// <summary>
        /// Зациклиить таймер
        /// </summary>
        public bool looped;

        /// <summary>
        /// Действие по окончанию отстыка
        /// </summary>
        public ActionType actionType;

        /// <summary>
        /// Радиус взрыва
        /// </summary>
        public float explosionRadius;

        /// <summary>
        /// Сила взрыва
        /// </summary>
        public float explosionForce;

        /// <summary>
        /// Сила взрыва затухает вместе с удалением от эпицентра
        /// </summary>
        public bool explosionForceDecreaseByRadius;
        /// <summary>
        /// Список объектов для генерации
        /// </summary>
        public GameObject[] objectsForGeneration;

        /// <summary>
        /// Точки, куда помещать объекты
        /// </summary>
        public GameObject[] spawnPoints;

        /// <summary>
        /// Объекты-цели?
        /// </summary>
        public bool objectsIsAim;

        /// <summary>
        /// Выбирать рандомно объект для генерации
        /// </summary>
        public bool randomObjectForGeneration;
        
        /// <summary>
        /// Выбирать рандомно точку для генерации
        /// </summary>
        public bool randomSpawnPoint;

        /// <summary>
        /// Взрыв партиклов
        /// </summary>
        public ParticleSystem particle;

        /// <summary>
        /// Количество генерируемых объектов
        /// </summary>
        public int numberOfObjects = 1;
        
        /// <summary>
        /// Звук тика
        /// </summary>
        public AudioClip soundTimer;

        /// <summary>
        /// Звук действия
        /// </summary>
        public AudioClip soundAction;

        /// <summary>
        /// Звук остановки
        /// </summary>
        public AudioClip soundStop;
        
        /// <summary>
        /// Звук предупреждения
        /// </summary>
        public AudioClip soundPreAction;

        /// <summary>
        /// Время до начала предупреждения
        /// </summary>
        public float preActionTime = 5;

        /// <summary>
        /// Звук плеера
        /// </summary>
        private AudioSource soundPlayer;

        /// <summary>
        /// Значение таймера в секундах
        /// </summary>
        private float timer;

        /// <summary>
        /// Остановился ли таймер
        /// </summary>
        private bool isStoped;
        
        /// <summary>
        /// Вектор для поворота текста таймера
        /// </summary>
        private Vector3 textLookDirection;

        /// <summary>
        /// Камера поворваивания текста таймера
        /// </summary>
        private Camera textLookCamera;

        private void Start()
        {
            timer = maxTime;
            txtTimer.color = timerColor;
            soundPlayer = GetComponent<AudioSource>();
            if (soundPlayer)
            {
                soundPlayer.clip = soundTimer;
                soundPlayer.loop = true;
                soundPlayer.Play();
            }
            // The timer text is turned to face the gun camera; CameraController must already exist
            // by the time Start runs.
            textLookCamera = CameraController.s_Instance.gunCamera;
        }

        private void Update()
        {
            if (isStoped)
            {
                return;
            }
            // A zero timer means the action has already fired and the timer was not reset, so the
            // countdown stays frozen.
            if (timer == 0)
            {
                return;
            }
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                // The timer is clamped to zero so GetTimerString never shows negative values and
                // the zero check above works.
                timer = 0;
                DoAction();
            }
            else
            {
                txtTimer.text = GetTimerString();
                // When the remaining time first drops to preActionTime, the warning clip replaces
                // the tick clip once; the clip comparison stops it restarting every frame.
                if (preActionTime >= timer)
                {
                    if (soundPlayer && soundPlayer.clip != soundPreAction)
                    {
                        soundPlayer.clip = soundPreAction;
                        soundPlayer.loop = true;
                        soundPlayer.Play();
                    }
                }
            }
            if (rotateTextToCamera)
            {
                if (rotateToCameraOnly)
                {
                    textLookDirection = textLookCamera.transform.position - txtTimer.transform.position;
                }
                else
                {
                    // The camera height is replaced with the text's own height, so the text turns
                    // only around the vertical axis.
                    textLookDirection = new Vector3(textLookCamera.transform.position.x, txtTimer.transform.position.y, textLookCamera.transform.position.z) - txtTimer.transform.position;
                }
                // The direction is inverted because a UI Text's readable side faces its negative
                // forward.
                txtTimer.transform.rotation = Quaternion.LookRotation(-1 * textLookDirection);    
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "bullet")
            {
                // The stop sound plays only on the first bullet hit; later hits only reapply the
                // stopped colour.
                if (!isStoped && soundPlayer)
                {
                    soundPlayer.clip = soundStop;
                    soundPlayer.loop = false;
                    soundPlayer.Play();
                }
                isStoped = true;
                txtTimer.color = stopedColor;
                return;
            }
        }

        /// <summary>
        /// Произвести действие
        /// </summary>
        private void DoAction()
        {
            if (soundPlayer)
            {
                soundPlayer.Stop();
                soundPlayer.loop = false;
                soundPlayer.clip = soundAction;
                // The sound plays on a copy, so it continues even though this object may be
                // destroyed below.
                SoundController.PlaySoundInCopy(transform, soundPlayer);
            }
            if (particle)
            {
                var particleClone = Instantiate(particle, transform.position, Quaternion.identity);
                particleClone.Play();

                Destroy(particleClone.gameObject, 10);
            }
            switch (actionType)
            {
                case ActionType.Explosion:
                    var actionExplosion = ActionExplosion.GetAction(gameObject);
                    actionExplosion.Init(this.explosionRadius, this.explosionForce, this.explosionForceDecreaseByRadius);
                    actionExplosion.DoAction();
                    // An explosion always destroys the object, even when looped is set.
                    Destroy(gameObject);
                    break;
                case ActionType.Generation:
                    var actionGenerate = ActionGenerate.GetAction(gameObject);
                    actionGenerate.Init(this.objectsForGeneration, this.spawnPoints, this.objectsIsAim, this.randomObjectForGeneration, this.randomSpawnPoint, this.numberOfObjects);
                    actionGenerate.DoAction();
                    break;
            }
            if (looped)
            {
                // With looped set, a Generation action restarts the countdown from maxTime.
                timer = maxTime;
                if (soundPlayer)
                {
                    soundPlayer.clip = soundTimer;
                    soundPlayer.loop = true;
                    soundPlayer.Play();
                }
            }
            else
            {
                Destroy(gameObject);
            }
        }
        
        /// <summary>
        /// Получение таймера
        /// </summary>
        /// <returns></returns>
        public float GetTimer()
        {
            return timer;
        }

        public void SetTimer(float timer)
        {
            this.timer = timer;
        }

        /// <summary>
        /// Строковое представление таймера
        /// </summary>
        /// <returns></returns>
        public string GetTimerString()
        {
            var minutes = Mathf.Floor(timer / 60);
            // For timer = 125.7, minutes = 2 and seconds = 125 - 120 = 5, shown as "02:05".
            var seconds = Mathf.Floor(timer) - (minutes * 60);
            return string.Format("{0:00}" + delimiter + "{1:00}", minutes, seconds);
        }

        void OnDrawGizmos()
        {
            Gizmos.DrawWireSphere(transform.position, explosionRadius);
        }

        public void DoDestruct()
        {
            // Being destroyed by another object fires the action immediately, without stopping the
            // timer first.
            DoAction();
        }
    }
}
