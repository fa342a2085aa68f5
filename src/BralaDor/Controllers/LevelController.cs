/*
 * Tracks the active location and level index in an inspector-set array, where each location lists
 * its level scene names. Scenes load asynchronously through a coroutine on this object. GoToLevel
 * checks both indexes before committing, while location-only moves change the index without
 * loading anything.
 */
using System.Collections.Generic;
using UnityEngine;
using BralaDor;
using UnityEngine.SceneManagement;

namespace BralaDor.Controllers
{
	public class LevelController :  Singleton<LevelController>
	{
		public Location[] locations;
		int activeLocationId;
		int activeLevelId;

		public System.Collections.IEnumerator LoadScene(string sceneName)
		{
			Debug.Log("Loading " + sceneName + " obj=" + GetHashCode());
			yield return SceneManager.LoadSceneAsync(sceneName);
		}

		public bool isLastLevel()
		{
			return activeLevelId == locations[activeLocationId].levels.Length - 1;
		}

		public bool isLastLocation()
		{
			return activeLocationId == locations.Length - 1;
		}

		public bool GoToLocation(int locationId)
		{
			if (locationId < locations.Length)
			{
				activeLocationId = locationId;
				return true;
			}
			return false;
		}

		/// <summary>
		/// On a bad level index the previous location is restored, so a failed call leaves state
		/// unchanged. On success the scene load starts and the call returns before it finishes.
		/// </summary>
		public bool GoToLevel(int locationId, int LevelId)
		{
			int previousLocationId = activeLocationId;
			if (!GoToLocation(locationId)) return false;

			if (LevelId < locations[activeLocationId].levels.Length)
			{
				activeLevelId = LevelId;
				StartCoroutine(LoadScene(GetActiveSceneName()));
				return true;
			}
			activeLocationId = previousLocationId;
			return false;
		}

		public bool GoToLevel(int LevelId)
		{
			return GoToLevel(activeLocationId, LevelId);
		}

		/// <summary>
		/// On the last level the next index is out of range, so this returns false and nothing
		/// changes.
		/// </summary>
		public bool GoToNextLevel()
		{
			return GoToLevel(activeLevelId + 1);
		}

		/// <summary>
		/// Changes only the location; activeLevelId and the loaded scene stay as they were.
		/// </summary>
		public bool GoToNextLocation()
		{
			return GoToLocation(activeLocationId + 1);
		}

		public void RestartLevel()
		{
			StartCoroutine(LoadScene(GetActiveSceneName()));
		}

		public string GetActiveSceneName()
		{
			return locations[activeLocationId].levels[activeLevelId];
		}

		public int GetActiveLevelId()
		{
			return activeLevelId;
		}

		public int GetActiveLocationLevelCount()
		{
			return locations[activeLocationId].levels.Length;
		}
		public int GetActiveLocationId()
		{
			return activeLocationId;
		}

		public int GetLocationsCount()
		{
			return locations.Length;
		}

		public Location GetActiveLocation()
		{
			return locations[activeLocationId];
		}

		public Location GetLocation(int locationId)
		{
			if (locationId >= 0 && locationId < locations.Length)
			{
				return locations[locationId];
			}
			else
			{
				return null;
			}
		}

		public Location[] GetLocations()
		{
			return locations;
		}

		

		

	}
}
