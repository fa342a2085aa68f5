/*
 * A bullet hit or a DoDestruct call looks up a component by type name on scriptGameObject and
 * enables, disables or toggles it. After each bullet hit, further hits are ignored for
 * waitTimerMax seconds, counted down in Update. DoDestruct acts only once.
 */
using UnityEngine;

namespace BralaDor.Targets
{
	public class TargetScriptActivator : Target, BralaDor.Actions.IDestructible
	{
		[Tooltip("Действие: On-вкл, Off-выкл, Trigger-переключить")]
		public ActivatorAction action;
		[Tooltip("Обект со скриптом")]
		public GameObject scriptGameObject;
		[Tooltip("Название скрипта - см.поле Script")]
		public string scriptName;
		[Tooltip("Время между срабатыванием скрипта для избежания множественного срабатывания")]
		public float waitTimerMax = 0.1f;

		private MonoBehaviour script;
		private bool isDestroyed;
		private bool isWait;
		private float waitTimer;

		private void DoAction()
		{
			if(scriptGameObject)
			{
				// The component is looked up again on every action; script only holds the most
				// recent result.
				script = (MonoBehaviour)scriptGameObject.GetComponent(scriptName);
				if(script)
				{
					switch(action)
					{
						case ActivatorAction.On:
							script.enabled = true;
						break;

						case ActivatorAction.Off:
							script.enabled = false;
						break;

						case ActivatorAction.Trigger:
							script.enabled = !script.enabled;
						break;
					}
				}
			}
		}

		void Update()
		{
			if(isWait)
			{
				// The cooldown ends on the frame after the timer reaches zero; with 0.1 s at 60
				// fps that is about 7 frames.
				if(waitTimer <= 0)
				{
					waitTimer = 0;
					isWait = false;
				}
				else
				{
					waitTimer -= Time.deltaTime;
				}
			}
		}		

		void OnCollisionEnter(Collision collision)
		{
			if(isWait)
			{
				return;
			}

			if(collision.gameObject.tag == "bullet")    
			{
				waitTimer = waitTimerMax;
				isWait = true;
				DoAction();
			}
		}

		public void DoDestruct()
		{
			// Only the first DoDestruct has any effect; isDestroyed does not stop bullet hits.
			if(isDestroyed)
			{
				return;
			}

			DoAction();
			isDestroyed = true;
		}		
	}

}
