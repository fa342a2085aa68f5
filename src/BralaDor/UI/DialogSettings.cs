/*
 * Settings dialog for music and effects volume. On enable it loads the saved volumes into two
 * sliders, and the min and max buttons snap a slider to either end and play the click sound.
 * Confirming writes both slider values into the settings controller and applies them, but only
 * while the sound panel is interactable; the settings are saved either way. Cancelling only closes
 * the dialog, and because the next enable reloads the saved values, unconfirmed slider moves are
 * discarded.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Common;
using BralaDor.UI;
using BralaDor.Controllers;

namespace BralaDor.UI
{
    public class DialogSettings : ModalDialog
    {
        public CanvasGroup panelSound;
        public Slider musicSlider;
        public Button musicButtonMin;
        public Button musicButtonMax;
        public Slider fxSlider;
        public Button fxButtonMin;
        public Button fxButtonMax;

        /// <summary>
        /// Awake this instance.
        /// </summary>
        protected void Awake()
        {
            // The base Start clears listeners only on butOk and butCancel, so these handlers on
            // the four min and max buttons stay in place.
            musicButtonMin.onClick.AddListener(MusicSliderSetMin);
            musicButtonMin.onClick.AddListener(SoundController.s_Instance.PlayButtonClick);

            musicButtonMax.onClick.AddListener(MusicSliderSetMax);
            musicButtonMax.onClick.AddListener(SoundController.s_Instance.PlayButtonClick);

            fxButtonMin.onClick.AddListener(FxSliderSetMin);
            fxButtonMin.onClick.AddListener(SoundController.s_Instance.PlayButtonClick);

            fxButtonMax.onClick.AddListener(FxSliderSetMax);
            fxButtonMax.onClick.AddListener(SoundController.s_Instance.PlayButtonClick);
        }


        /// <summary>
        /// Raises the enable event.
        /// </summary>
        protected override void OnEnable()
        {
            // The base call records the current game state and switches to ModalDialog; the
            // sliders are then reset from the saved settings, so every opening starts from the
            // stored values.
            base.OnEnable();
            SetSettingValues();
        }

        /// <summary>
        /// Musics the slider set minimum.
        /// </summary>
        protected void MusicSliderSetMin()
        {
            // Setting value also raises the slider's onValueChanged event, as a drag would.
            musicSlider.value = musicSlider.minValue;
        }

        /// <summary>
        /// Musics the slider set max.
        /// </summary>
        protected void MusicSliderSetMax()
        {
            musicSlider.value = musicSlider.maxValue;
        }

        /// <summary>
        /// Fxes the slider set minimum.
        /// </summary>
        protected void FxSliderSetMin()
        {
            fxSlider.value = fxSlider.minValue;
        }

        /// <summary>
        /// Fxes the slider set max.
        /// </summary>
        protected void FxSliderSetMax()
        {
            fxSlider.value = fxSlider.maxValue;
        }

        /// <summary>
        /// Sets the setting values.
        /// </summary>
        protected void SetSettingValues()
        {
            GameSettings gameSettings = GameSettingsController.s_Instance.GetGameSettings();

            musicSlider.value = gameSettings.musicVolume;
            fxSlider.value = gameSettings.fxVolume;
        }

        /// <summary>
        /// Raises the ok event.
        /// </summary>
        protected override void OnOk()
        {
            // When the sound panel is not interactable, the sliders are ignored and the stored
            // volumes stay as they were.
            if (panelSound.interactable)
            {
                GameSettingsController.s_Instance.SetMusicValue(musicSlider.value);
                GameSettingsController.s_Instance.ApplayMusicVolume();

                GameSettingsController.s_Instance.SetFxValue(fxSlider.value);
                GameSettingsController.s_Instance.ApplayFxVolume();
            }

            // base.OnOk runs after the save, so the dialog hides and the previous game state
            // returns only once the settings are written.
            GameSettingsController.s_Instance.SaveGameSettings();

            base.OnOk();
        }


    }
}
