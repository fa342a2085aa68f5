// The ad network is not rebuilt: an ad is a log line; the controller keeps the banner state and
// the level counter that decides when a full-screen ad is due.
using System;
using UnityEngine;

namespace BralaDor.Controllers
{
	public enum AdsType
	{
		Interstitial
	}

	public class AdsController : Singleton<AdsController>
	{
		public int levelsBetweenFullScreen = 3;

		private bool isBannerShown;
		private int levelCounter;

		public void ShowBanner()
		{
			if (!isBannerShown)
			{
				isBannerShown = true;
				Debug.Log("Ads: banner shown");
			}
		}

		public void HideBanner()
		{
			if (isBannerShown)
			{
				isBannerShown = false;
				Debug.Log("Ads: banner hidden");
			}
		}

		public void LevelCounterInc()
		{
			levelCounter++;
		}

		/// <summary>
		/// With checkCounter the ad shows only once enough levels were played; the callback
		/// always runs when the ad is done.
		/// </summary>
		public void ShowFullScreen(AdsType type, bool checkCounter, Action callback = null)
		{
			if (!checkCounter || levelCounter >= levelsBetweenFullScreen)
			{
				levelCounter = 0;
				Debug.Log("Ads: " + type + " shown");
			}
			if (callback != null)
			{
				callback();
			}
		}
	}
}
