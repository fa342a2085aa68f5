/*
 * Asks the player to rate the game and schedules when to ask again. Each choice stores the next
 * prompt date, saves the settings, closes the dialog and fires the one-shot callback set by Init.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using BralaDor.UI;
using BralaDor.Controllers;
using BralaDor.Common;

namespace BralaDor.UI
{
    public class DialogRate : ModalDialog
    {
        public delegate void FinishCallback();

        FinishCallback OnFinishCallback;

        /// <summary>
        /// Invokes the callback and then clears it, so a later button press cannot call it a second
        /// time.
        /// </summary>
        void DoFinishCallback()
        {
            if (OnFinishCallback != null)
            {
                OnFinishCallback();
                OnFinishCallback = null;
            }
        }

        public void Init(FinishCallback callback)
        {
            OnFinishCallback = callback;
        }

        /// <summary>
        /// The stored date is today's calendar date plus plusDays, with the time of day dropped.
        /// </summary>
        void SetNextRate(int plusDays)
        {
            GameSettingsController.s_Instance.SetNextRateDate( DateTime.Now.Date.AddDays(plusDays) );
            GameSettingsController.s_Instance.SaveGameSettings();
        }

        public void Rate()
        {
            string url = GameSettingsController.s_Instance.GetGameGooglePlayURL();
            // With no store URL nothing is saved and the dialog stays open, but the callback still
            // fires.
            if ( !string.IsNullOrEmpty(url) )
            {
                SetNextRate(3650); // +10 Years
                OnOk();
                Application.OpenURL(url);
                Debug.Log("Rate");
            }
            DoFinishCallback();
        }

        public void Later()
        {
            SetNextRate(GameSettingsController.s_Instance.rateLaterDays);
            // Later closes through OnCancel and the other choices through OnOk; in the base class
            // both hide the dialog and restore the saved game state.
            OnCancel();
            Debug.Log("Later");

            DoFinishCallback();
        }

        public void No()
        {
            SetNextRate(GameSettingsController.s_Instance.rateNoDays);
            OnOk();
            Debug.Log("No rate");

            DoFinishCallback();
        }
    }
}
