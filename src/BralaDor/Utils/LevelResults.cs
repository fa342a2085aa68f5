/*
 * This holds level results as plain integer fields. Adding two of them with + sums each field into
 * a new object and leaves both operands unchanged. For example, 2 stars plus 3 stars gives 5.
 * ToString lists every field as name=value. A null operand makes + throw.
 */
using System;

namespace BralaDor.Utils
{
	/// <summary>
	/// Results of one level, or their sum over a location or the game.
	/// </summary>
	[Serializable]
	public class LevelResults
	{
		public int score;
		public int stars;
		public int time;
		public int bullets;
		public int targets;
		public int aims;
		public int totalScore;
		public int totalStars;
		public int totalTime;
		public int totalBullets;
		public int totalTargets;
		public int totalAims;

		/// <summary>
		/// The per-level and total fields are summed separately; adding never moves a per-level
		/// value into a total.
		/// </summary>
		public static LevelResults operator +(LevelResults a, LevelResults b)
		{
			return new LevelResults
			{
				score = a.score + b.score,
				stars = a.stars + b.stars,
				time = a.time + b.time,
				bullets = a.bullets + b.bullets,
				targets = a.targets + b.targets,
				aims = a.aims + b.aims,
				totalScore = a.totalScore + b.totalScore,
				totalStars = a.totalStars + b.totalStars,
				totalTime = a.totalTime + b.totalTime,
				totalBullets = a.totalBullets + b.totalBullets,
				totalTargets = a.totalTargets + b.totalTargets,
				totalAims = a.totalAims + b.totalAims
			};
		}

		public override string ToString()
		{
			return "score=" + score + " stars=" + stars + " time=" + time + " bullets=" + bullets
				+ " targets=" + targets + " aims=" + aims + " totalScore=" + totalScore
				+ " totalStars=" + totalStars + " totalTime=" + totalTime + " totalBullets=" + totalBullets
				+ " totalTargets=" + totalTargets + " totalAims=" + totalAims;
		}
	}
}
