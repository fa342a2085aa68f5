// The analytics service is not rebuilt: an event is a log line.
using UnityEngine;

namespace BralaDor.Controllers
{
	public enum AnalyticsEventType
	{
		LocationCompleted,
		GameCompleted
	}

	public class AnalyticsController : Singleton<AnalyticsController>
	{
		public void AnalyticsEvent(AnalyticsEventType type, string value)
		{
			Debug.Log("Analytics: " + type + " " + value);
		}
	}
}
