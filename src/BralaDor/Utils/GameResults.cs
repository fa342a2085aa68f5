/*
 * Stores the results of each level under a key built from the location and level ids. Looking up a
 * level that has no entry returns null.
 */
using System;
using System.Collections.Generic;

namespace BralaDor.Utils
{
	/// <summary>
	/// Saved results of every level, keyed by location and level.
	/// </summary>
	[Serializable]
	public class GameResults
	{
		public Dictionary<string, LevelResults> gameLevelResults = new Dictionary<string, LevelResults>();

		public static string GenerateKey(int locationId, int levelId)
		{
			// Location 2 and level 7 give "2_7". The underscore keeps location 1, level 12 apart
			// from location 11, level 2.
			return locationId + "_" + levelId;
		}

		public LevelResults GetLevelResults(int locationId, int levelId)
		{
			LevelResults levelResults;
			if (gameLevelResults.TryGetValue(GenerateKey(locationId, levelId), out levelResults))
			{
				return levelResults;
			}
			return null;
		}
	}
}
