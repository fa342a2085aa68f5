/*
 * The two buttons open the game's site or its Google Play page using URLs from
 * GameSettingsController; a null or empty URL does nothing.
 */
using UnityEngine;
using BralaDor.Controllers;

namespace BralaDor.UI
{
	public class DialogInfo : ModalDialog
	{
		protected override void OnEnable()
		{
			base.OnEnable();
		}

		public void GoToSiteURL()
		{
			string url = GameSettingsController.s_Instance.GetGameSiteURL();
			if(!string.IsNullOrEmpty(url))
			{
				Application.OpenURL(url);
			}
		}

		public void GoToGooglePlayPage()
		{
			string url = GameSettingsController.s_Instance.GetGameGooglePlayURL();
			if(!string.IsNullOrEmpty(url))
			{
				Application.OpenURL(url);
			}
		}
	}

}
