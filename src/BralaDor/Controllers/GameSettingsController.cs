/*
 * Holds the volume levels and the next rating-prompt date, loaded from and saved to storage under
 * saveKey. Awake only loads. Start then applies the saved volumes to GameController's mixer, or on
 * first run copies the mixer's current values into new settings, sets the rating date
 * rateFirstDays after today and saves. The Set methods change memory only, so callers must apply
 * and save separately.
 */
using UnityEngine;
using BralaDor;
using BralaDor.Utils;
using System;


namespace BralaDor.Controllers
{
	public class GameSettingsController : Singleton<GameSettingsController>
	{
	    public string gameSiteURL;
        public string gameGooglePlayURL;

        public int rateFirstDays;
        public int rateLaterDays;
        public int rateNoDays;

        public const string saveKey = "settings";

		GameSettings gameSettings;

		protected override void Awake()
		{
			base.Awake();
			LoadGameSettings();
		}


		void Start()
		{
			
			if (gameSettings == null)
			{
				//если игра запускается в первый раз, то сохраняем стандартные данные
				gameSettings = new GameSettings();	                //создаем настройки по умолчанию
                // The names must match parameters exposed on the mixer; GetFloat writes straight
                // into the settings fields.
                GameController.s_Instance.mainMixer.GetFloat("musicVolume", out gameSettings.musicVolume);
                GameController.s_Instance.mainMixer.GetFloat("fxVolume", out gameSettings.fxVolume);

                //устанавливаем дату оценки игры
                gameSettings.nextRateDate = DateTime.Now.Date.AddDays(rateFirstDays);

                SaveGameSettings();
			}
			else
			{
				//если уже была игровая сессия, то применяем сохранённые настройки
				ApplayGameSettings();
			}
		}


		/// <summary>
		/// Takes effect only after ApplayMusicVolume and is kept only after SaveGameSettings.
		/// </summary>
		public void SetMusicValue(float val)
		{
			gameSettings.musicVolume = val;
		}


		public void SetFxValue(float val)
		{
			gameSettings.fxVolume = val;
		}


		public GameSettings GetGameSettings()
		{
			return gameSettings;
		}

        /// <summary>
        /// Held in memory only until SaveGameSettings is called.
        /// </summary>
        public void SetNextRateDate(DateTime date)
	    {
	        gameSettings.nextRateDate = date;
	    }
        public DateTime GetNextRateDate()
        {
            return gameSettings.nextRateDate;
        }

        public void LoadGameSettings()
		{
			gameSettings = (GameSettings) BralaDorUtils.LoadData(saveKey);
		}

		public void SaveGameSettings()
		{
			BralaDorUtils.SaveData(saveKey, gameSettings);
		}

		public	void ApplayGameSettings()
		{
			ApplayMusicVolume();
			ApplayFxVolume();
		}

		public void ApplayMusicVolume()
		{
			GameController.s_Instance.mainMixer.SetFloat("musicVolume", gameSettings.musicVolume);
		}

		public void ApplayFxVolume()
		{
			GameController.s_Instance.mainMixer.SetFloat("fxVolume", gameSettings.fxVolume);
		}

	    public string GetGameSiteURL()
	    {
	        return gameSiteURL;
	    }
	    public string GetGameGooglePlayURL()
	    {
	        // The bundle identifier is appended directly, with no separator added.
	        return gameGooglePlayURL + Application.bundleIdentifier;
        }
	}
}
