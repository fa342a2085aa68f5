using System;

namespace BralaDor.Controllers
{
	/// <summary>
	/// Saved player settings.
	/// </summary>
	[Serializable]
	public class GameSettings
	{
		public float musicVolume;
		public float fxVolume;
		public DateTime nextRateDate;
	}
}
