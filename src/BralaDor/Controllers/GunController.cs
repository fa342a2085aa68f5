/*
 * Drives a turret: the gun object yaws around world up, the barrel pitches in its own space, and
 * bullets spawn at the gun point with an impulse. Presses from the keyboard or from UI calls land
 * in buttonStatus, which counts the seconds each button has been held. Update reads it each frame
 * to rotate at a speed that ramps from min to max, fires once per press subject to reload and
 * limits, and plays looping move or stop sounds. Nothing runs outside GameState.Game, and Start
 * must fill the dictionary before Update indexes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BralaDor.Controllers {
	public class GunController : Singleton<GunController>
	{
		//Vertical
		public int minVelocityV = 1;
		public int maxVelocityV = 10;
		public int accelTimeVelocityV = 1;

		//Horisontal
		public int minVelocityH = 1;
		public int maxVelocityH = 10;
		public int accelTimeVelocityH = 1;

		//Angles

		public float maxAngleVU = 70;
		public float maxAngleVD = 10;
		public float maxAngleH = 30;

		//Shooting
		public int bulletForce = 10;
		public int reloadTime = 3; //seconds

		//components
		public GameObject gun;
		public GameObject barrel;
		public GameObject bullet;
		public Transform gunpoit;

		public ParticleSystem flashEffect;

		public bool drawBarrelLine = false;

		//Sounds
		public AudioClip soundGunMove;
		public AudioClip soundGunMoveStop;
		public AudioClip soundGunFire;


		/// <summary>
		/// Seconds left before the next shot; 0 means ready.
		/// </summary>
		float reloadTimer = 0;
		bool isMoving = false;
		bool isMovingLastStep = false;
		/// <summary>
		/// Per button, seconds held: 0 means released and any positive value means pressed.
		/// </summary>
		Dictionary<string, float> buttonStatus;

		AudioSource playerGunFire;
		AudioSource playerGunMove;


		LineRenderer lineRenderer;

		protected override void Awake()
		{
			base.Awake();
			playerGunFire = barrel.GetComponent<AudioSource>();
			playerGunMove = gun.GetComponent<AudioSource>();
			if (drawBarrelLine)
			{
				lineRenderer = barrel.AddComponent<LineRenderer>();
				lineRenderer.useWorldSpace = false;
				lineRenderer.material.color = Color.blue;
				lineRenderer.startWidth = 0.05f;
			}
		}

		void Start () 
		{
			buttonStatus = new Dictionary<string, float>();
			ButtonStatusReset();
		}
		
		void Update()
		{
			// Leaving Game state silences both sources and clears the movement flags, so no stop
			// clip plays on return.
			if (GameController.s_Instance.GetGameState() != GameState.Game)
			{
				isMoving = false;
				isMovingLastStep = false;
				if (playerGunFire.isPlaying) playerGunFire.Stop();
				if (playerGunMove.isPlaying) playerGunMove.Stop();
				return;
			}

			SetKeybordInput();

			//Move gun baces on pressed button
			isMoving = false;
			if (buttonStatus["up"] > 0) 
			{
				GunUp ();
				IncrementButtonStatusValue("up");
				isMoving = true;
			}		
			if (buttonStatus["down"] > 0) 
			{
				GunDown ();
				IncrementButtonStatusValue("down");
				isMoving = true;
			}	
			if (buttonStatus["left"] > 0) 
			{
				GunLeft();
				IncrementButtonStatusValue("left");
				isMoving = true;
			}	
			if (buttonStatus["right"] > 0) 
			{
				GunRight();
				IncrementButtonStatusValue("right");
				isMoving = true;
			}

			//not continuios
			if (buttonStatus["fire"] > 0) 
			{
				GunFire ();
				// Cleared even when GunFire did not shoot, so a press made during reload is
				// dropped, not queued.
				ButtonUp("fire");
			}

			
			//Change reloak value
			if (reloadTimer > 0)
			{
				reloadTimer -= Time.deltaTime;
			}
			// Clamps the overshoot from the last subtraction so GunFire's check against exactly 0
			// passes.
			if (reloadTimer < 0) reloadTimer = 0;


			if (isMoving)
			{
				if (!playerGunMove.isPlaying)
				{
					playerGunMove.clip = soundGunMove;
					playerGunMove.loop = true;
					playerGunMove.Play();
				}
				isMovingLastStep = true;
			} else
			if (isMovingLastStep)
			{
				// Runs on the first frame with no movement after moving, replacing the loop with a
				// one-time stop clip.
				playerGunMove.clip = soundGunMoveStop;
				playerGunMove.loop = false;
				playerGunMove.Play();
				isMovingLastStep = false;
			}
			if (drawBarrelLine)
			{
				lineRenderer.SetPosition(0, Vector3.zero);
				lineRenderer.SetPosition(1, new Vector3(0, 0, 100));
			}
		}


		public void ButtonStatusReset()
		{
			buttonStatus["up"] = 0;
			buttonStatus["down"] = 0;
			buttonStatus["left"] = 0;
			buttonStatus["right"] = 0;
			buttonStatus["fire"] = 0;
		}

		void IncrementButtonStatusValue(string buttonName)
		{
			buttonStatus[buttonName] += Time.deltaTime;
		}

		/// <summary>
		/// Adding one frame's time makes the value positive, which Update treats as pressed; Update
		/// keeps adding while it stays positive.
		/// </summary>
		public void ButtonDown(string buttonName)
		{
			IncrementButtonStatusValue(buttonName);
		}

		public void ButtonUp(string buttonName)
		{
			buttonStatus[buttonName] = 0;
		}

		public void ButtonFire()
		{
			ButtonDown("fire");
		}

		void SetKeybordInput()
		{
			//up
			if (Input.GetKeyDown(KeyCode.UpArrow)) ButtonDown("up");		
			if (Input.GetKeyUp(KeyCode.UpArrow)) ButtonUp("up");

			//down
			if (Input.GetKeyDown(KeyCode.DownArrow)) ButtonDown("down");		
			if (Input.GetKeyUp(KeyCode.DownArrow)) ButtonUp("down");

			//left
			if (Input.GetKeyDown(KeyCode.LeftArrow)) ButtonDown("left");		
			if (Input.GetKeyUp(KeyCode.LeftArrow)) ButtonUp("left");

			//right
			if (Input.GetKeyDown(KeyCode.RightArrow)) ButtonDown("right");		
			if (Input.GetKeyUp(KeyCode.RightArrow)) ButtonUp("right");

			//fire
			if (Input.GetKeyDown(KeyCode.Space)) ButtonDown("fire");	

		}

		/// <summary>
		/// Linear ramp over the held time: with min 1, max 10 and acceleration 1, holding 0.5 s
		/// gives 5.5 degrees per second, and past 1 s it stays at 10. Callers pass only positive
		/// held times, so an acceleration time of 0 returns max without dividing.
		/// </summary>
		float CalculateVelocity(string buttonName, float minVelocity, float maxVelocity, float accelerationTime)
		{
			if (buttonStatus[buttonName] <= accelerationTime)
			{
				return Mathf.Lerp(minVelocity, maxVelocity, buttonStatus[buttonName] / accelerationTime);
			}
			return maxVelocity;
		}

		void GunUp ()
		{
			// While another camera is active, the first up press only switches to the gun camera
			// and skips rotating.
			if (!CameraController.s_Instance.isGunCamera()) 
			{
				CameraController.s_Instance.SwitchToGunCamera();
				return;
			}

			if (GetAngleV () >= maxAngleVU) 
			{
				return;	
			}

			float velocity = CalculateVelocity("up", minVelocityV, maxVelocityV, accelTimeVelocityV);
			barrel.transform.Rotate(Vector3.left * velocity * Time.deltaTime, Space.Self);
		}

		void GunDown ()
		{
			if (!CameraController.s_Instance.isGunCamera()) 
			{
				CameraController.s_Instance.SwitchToGunCamera();	
			}

			if (GetAngleV () <= -maxAngleVD) 		
			{
				return;						
			}

			float velocity = CalculateVelocity("down", minVelocityV, maxVelocityV, accelTimeVelocityV);
			barrel.transform.Rotate(Vector3.right * velocity * Time.deltaTime, Space.Self);				
		}

		void GunLeft ()
		{
			if (!CameraController.s_Instance.isGunCamera()) 
			{
				CameraController.s_Instance.SwitchToGunCamera();
			}

			if (GetAngleH () <= -maxAngleH) 
			{
				return;		
			}

			float velocity = CalculateVelocity("left", minVelocityH, maxVelocityH, accelTimeVelocityH);
			gun.transform.Rotate(Vector3.down * velocity * Time.deltaTime, Space.World);
			
		}

		void GunRight ()
		{
			if (!CameraController.s_Instance.isGunCamera()) 
			{
				CameraController.s_Instance.SwitchToGunCamera();	
			}

			if (GetAngleH () >= maxAngleH) 	
			{
				return;					
			}	

			float velocity = CalculateVelocity("right", minVelocityH, maxVelocityH, accelTimeVelocityH);
			gun.transform.Rotate(Vector3.up * velocity * Time.deltaTime, Space.World);
						
		}

		void GunFire ()
		{
			// Firing needs the gun camera, a finished reload and remaining limits; the combo
			// resets on every shot that passes these checks.
			if (!CameraController.s_Instance.isGunCamera()) 
			{
				CameraController.s_Instance.SwitchToGunCamera();	
				return;			
			}
			
			//reload
			if (reloadTimer != 0) return;

			//cannot fire if limits is over
			if (GameController.s_Instance.isLimitsOver()) return;
			//reset combo
			GameController.s_Instance.ResetCombo();

			if (gunpoit != null) 
			{
				playerGunFire.clip = soundGunFire;
				playerGunFire.Play();
				if (flashEffect != null) flashEffect.Play();
				// The bullet takes the gun point's pose and gets a bulletForce impulse along its
				// forward axis; listeners on this object then get OnFire with the new bullet, and
				// reload starts.
				GameObject newBullet = Instantiate(bullet, gunpoit.position, gunpoit.rotation);
				newBullet.GetComponent<Rigidbody>().AddForce(gunpoit.forward * bulletForce, ForceMode.Impulse);
				newBullet.GetComponent<BulletController>().Fly();

				//send event
				ExecuteEvents.Execute<IGunEvent>(gameObject, null, (x, y) => x.OnFire(newBullet));

				//start reload
				reloadTimer = reloadTime;
			}

		}

		public void Reset()
		{
			// World yaw -180 is what GetAngleH and GetAngleV count as 0.
			gun.transform.rotation = Quaternion.Euler(0, -180, 0);
			barrel.transform.rotation = Quaternion.Euler(0, -180, 0);
			isMoving = false;
			ButtonStatusReset();

			playerGunMove.Stop();
			playerGunFire.Stop();
		}

		public float GetAngleH()
		{
			// Reset leaves y at 180, so turning right 20 degrees reads 200 and returns 20, and
			// turning left reads 160 and returns -20.
			return gun.transform.eulerAngles.y - 180;
		}

		public float GetAngleV()
		{
			// Maps Euler x to pitch with up positive: 350, tilted up 10, returns 10, and 5, tilted
			// down, returns -5.
			if (barrel.transform.eulerAngles.x  > 180) return 360 - barrel.transform.eulerAngles.x;
			else return -barrel.transform.eulerAngles.x;
		}

		public float GetReloadTime()
		{
			return reloadTimer;
		}
	}
}
