/*
 * Keeps per-level results in memory, keyed by location and level through GameResults.GenerateKey,
 * and saves them as one object under saveKey through BralaDorUtils. Awake loads the saved object.
 * When nothing comes back, it seeds an empty entry for location 0, level 0 and saves at once.
 * Edits change only memory unless autoSave is passed or SaveGameResults is called. The sums walk
 * LevelController's location and level layout, so that singleton must be ready before they are
 * called.
 */
using System.Collections.Generic;
using UnityEngine;
using BralaDor;
using BralaDor.Utils;


namespace BralaDor.Controllers
{
	public class GameResultsController : Singleton<GameResultsController>
	{
		public const string saveKey = "game_results";

		GameResults gameResults;

		protected override void Awake()
		{
			base.Awake();

			LoadGameResults();

			if (gameResults == null)
			{
				//если игра запускается в первый раз, то сохраняем стандартные данные
				gameResults = new GameResults();

				AddLevelResults(0, 0, new LevelResults(), true);
			}
		}


		public GameResults GetGameResults()
		{
			return gameResults;
		}


		/// <summary>
		/// Adds up the stored results for every level index the location defines, skipping levels
		/// with no entry, so a location with none played returns a fresh LevelResults.
		/// </summary>
		public LevelResults GetLocationSumResults(int locationId)
		{
			LevelResults locationSumResults = new LevelResults();
			Location location = LevelController.s_Instance.locations[locationId];
			LevelResults levelResults;
			for (int i = 0; i < location.levels.Length; i++)
			{
				levelResults = GetLevelResults(locationId, i);
				if (levelResults != null)
				{
					locationSumResults += levelResults;
				}
			}
            return locationSumResults;
        }
       // Игра
	   public LevelResults GetGameSumResults()
        {
            LevelResults gameSumResults = new LevelResults();
            for (int i = 0; i < LevelController.s_Instance.locations.Length; i++)
            {
                gameSumResults += GetLocationSumResults(i);
            }
            return gameSumResults;
        }


		public LevelResults GetLevelResults(int locationId, int levelId)
		{
			LevelResults levelResults;
			if(gameResults.gameLevelResults.TryGetValue(GameResults.GenerateKey(locationId, levelId), out levelResults))
			{
				return levelResults;
			}
			return null;
		}


		/// <summary>
		/// An existing entry for the same key is replaced, not merged.
		/// </summary>
		public void AddLevelResults(int locationId, int levelId, LevelResults levelResults, bool autoSave = false)
		{
			string key = GameResults.GenerateKey(locationId, levelId);
			if (!gameResults.gameLevelResults.ContainsKey(key))
			{
				gameResults.gameLevelResults.Add(key, levelResults);
			}
			else
			{
				gameResults.gameLevelResults[key] = levelResults;
			}
			if (autoSave) SaveGameResults();
		}


		/// <summary>
		/// A missing key changes nothing, but autoSave still writes the file.
		/// </summary>
		public void DeleteLevelResults(int locationId, int levelId, bool autoSave = false)
		{
			string key = GameResults.GenerateKey(locationId, levelId);
			if (gameResults.gameLevelResults.ContainsKey(key))
			{
				gameResults.gameLevelResults.Remove(key);
			}
			if (autoSave) SaveGameResults();
		}


		public void ClearGameResults(bool autoSave = false)
		{
			gameResults.gameLevelResults.Clear();
			if (autoSave) SaveGameResults();
		}


		public void LoadGameResults()
		{
			gameResults = (GameResults) BralaDorUtils.LoadData(saveKey);
		}

		public void SaveGameResults()
		{
			BralaDorUtils.SaveData(saveKey, gameResults);
		}

	}
}
