/*
 * A bullet hit moves objectToMove by |value| along its local X, Y or Z, or turns it about Y, at
 * velocity units (or degrees) per second; the sign of value sets the direction. Update calls Move
 * every frame, and Move uses up the remaining-distance counters until all are zero, then StopMove
 * fades the looping sound. maxMoveCount limits how many hits take effect; with isLoopBack, the
 * sign of value flips once the limit is reached and the count restarts, so the object travels
 * back.
 */
using UnityEngine;
using BralaDor.Controllers;

namespace BralaDor.Targets
{
	public class TargetHelperTransporter : Target
	{
		public enum Type
		{
			X, 
			Y, 
			Z, 
			Rotate
		};

		public GameObject objectToMove;
		public Type type;
		public bool isLoopBack;
		public int maxMoveCount;
		public float value;
		public float velocity;
		
		private bool isMove;
		private int moveCount;
		private AudioSource SoundPlayer;
		private float dX;
		private float dY;
		private float dZ;
		private float dAngle;
		private float direction;

		void Awake()
		{
			SoundPlayer = GetComponent<AudioSource>();
			moveCount = 0;
		}

		void OnCollisionEnter(Collision collision)
		{
			// Hits that arrive while the object is still moving are ignored.
			if(isMove)
			{
				return;
			}

			if(collision.gameObject.tag == "bullet")    
			{
				// A maxMoveCount of 0 or less means no limit. For example, with a limit of 2 and
				// loop back on, the third hit flips value from 3 to -3 and resets the count, which
				// the increment below then sets to 1.
				if(maxMoveCount > 0 && moveCount >= maxMoveCount)
				{
					if(isLoopBack)
					{
						value *= -1;
						moveCount = 0;
					}
					else
					{
						return;
					}
				}

				direction = Mathf.Sign(value);
			
				isMove = true;
				if(SoundPlayer)
				{
					SoundPlayer.loop = true;
					SoundPlayer.Play();
				}

				switch(type)
				{
					case Type.X:
						dX = Mathf.Abs(value);
					break;
					case Type.Y:
						dY = Mathf.Abs(value);
					break;
					case Type.Z:
						dZ = Mathf.Abs(value);
					break;
					case Type.Rotate:
						dAngle = Mathf.Abs(value);
					break;
				}

				moveCount++;
			}
		}

		private void StopMove()
		{
			if(SoundPlayer)
			{
				StartCoroutine(SoundController.FadeSound(SoundPlayer));				
			}
			isMove = false;
		}

		private void Move()
		{
			float x = 0;
			float y = 0;
			float z = 0;
			float angle = 0;

			// The last step can overshoot. With dX at 0.1 and a step of 0.3, the object moves 0.3
			// and dX becomes -0.2; the next frame sets it to 0 without moving, and StopMove runs
			// then.
			if(dX > 0)
			{				
				x = Time.deltaTime * velocity;
				dX -= x;
			}
			else
			{
				dX = 0;
			}

			if(dY > 0)
			{				
				y = Time.deltaTime * velocity;
				dY -= y;
			}
			else
			{
				dY = 0;
			}
			
			if(dZ > 0)
			{				
				z = Time.deltaTime * velocity;
				dZ -= z;
			}
			else
			{
				dZ = 0;
			}

			if(dAngle > 0)
			{				
				angle = Time.deltaTime * velocity;
				dAngle -= angle;
			}
			else
			{
				dAngle = 0;
			}
			
			objectToMove.transform.Translate(x * direction, y * direction, z * direction);
			objectToMove.transform.Rotate(0, angle * direction, 0);			

			// The isMove check makes StopMove run only once per move, even though Move runs every
			// frame.
			if(dX == 0 && dY == 0 && dZ == 0 && dAngle == 0 && isMove)
			{
				StopMove();
			}
		}
		
		private void Update()
		{
			if(objectToMove)
			{
				Move();
			}
		}		
	}

}
