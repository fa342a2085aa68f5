/*
 * This spawns copies of prefabs at spawn points. Init stores the lists and options, and each
 * DoAction makes "number" copies. Each copy takes its object and its point either at random or
 * round-robin, and the round-robin indexes carry over between calls. When objectsIsAim is set,
 * copies that have a TargetDestructibleObject are marked as aims and counted with GameController.
 */
using UnityEngine;
using BralaDor.Controllers;
using BralaDor.Targets;

namespace BralaDor.Actions
{
	/// <summary>
	/// Generation: instantiates objects at spawn points, in turn or at random; generated aims are
	/// counted by GameController.
	/// </summary>
	public class ActionGenerate : MonoBehaviour
	{
		private GameObject[] objects;
		private GameObject[] spawnPoints;
		private bool objectsIsAim;
		private bool randomObject;
		private bool randomSpawnPoint;
		private int number;
		private int objectIndex;
		private int spawnPointIndex;

		public static ActionGenerate GetAction(GameObject go)
		{
			ActionGenerate action = go.GetComponent<ActionGenerate>();
			return action ? action : go.AddComponent<ActionGenerate>();
		}

		public void Init(GameObject[] objects, GameObject[] spawnPoints, bool objectsIsAim, bool randomObject, bool randomSpawnPoint, int number)
		{
			this.objects = objects;
			this.spawnPoints = spawnPoints;
			this.objectsIsAim = objectsIsAim;
			this.randomObject = randomObject;
			this.randomSpawnPoint = randomSpawnPoint;
			this.number = number;
		}

		public void DoAction()
		{
			// With an empty object or spawn-point list nothing is spawned; Init must run first so
			// that both arrays are set.
			if (objects.Length == 0 || spawnPoints.Length == 0)
			{
				return;
			}
			for (int i = 0; i < number; i++)
			{
				// With 3 objects and number 4, the picks are 0, 1, 2, 0; a later call continues at
				// 1.
				GameObject original = objects[randomObject ? Random.Range(0, objects.Length) : objectIndex++ % objects.Length];
				Transform spawnPoint = spawnPoints[randomSpawnPoint ? Random.Range(0, spawnPoints.Length) : spawnPointIndex++ % spawnPoints.Length].transform;
				GameObject go = Instantiate(original, spawnPoint.position, spawnPoint.rotation);
				TargetDestructibleObject target = go.GetComponent<TargetDestructibleObject>();
				// Copies without TargetDestructibleObject are never counted, even when
				// objectsIsAim is set.
				if (objectsIsAim && target)
				{
					target.isAim = true;
					GameController.s_Instance.AddAim();
				}
			}
		}
	}
}
