/*
 * Base class for modal dialogs. Enabling a dialog remembers the current game state and switches
 * the game into ModalDialog. OK, Cancel or Escape hide the object and switch back to the
 * remembered state. Subclasses that override OnOk or OnCancel call the base to keep that restore.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Controllers;

namespace BralaDor.UI
{
    /// <summary>
    /// Modal dialog.
    /// </summary>
    public abstract class ModalDialog : MonoBehaviour
    {
        public Button butOk;
        public Button butCancel;

        /// <summary>
        /// This is the state that was active when the dialog opened; OnOk and OnCancel switch back
        /// to it.
        /// </summary>
        protected GameState gameState;

        /// <summary>
        /// Start this instance.
        /// </summary>
        protected virtual void Start()
        {
            if (butOk)
            {
                // Listeners added by code earlier are cleared before the OK handler and the click
                // sound are attached.
                butOk.onClick.RemoveAllListeners();
                butOk.onClick.AddListener(OnOk);
                butOk.onClick.AddListener(SoundController.s_Instance.PlayButtonClick);
            }

            if (butCancel)
            {
                butCancel.onClick.RemoveAllListeners();
                butCancel.onClick.AddListener(OnCancel);
                butCancel.onClick.AddListener(SoundController.s_Instance.PlayButtonClick);
            }
        }

        /// <summary>
        /// Raises the enable event.
        /// </summary>
        protected virtual void OnEnable()
        {
            gameState = GameController.s_Instance.GetGameState();
            GameController.s_Instance.SwitchGameStateOnly(GameState.ModalDialog);
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        protected virtual void Update()
        {
            // Update runs only while the object is active, so Escape cancels only an open dialog,
            // and it does so without the click sound.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                OnCancel();
            }
        }

        /// <summary>
        /// Raises the ok event.
        /// </summary>
        protected virtual void OnOk()
        {
            gameObject.SetActive(false);

            GameController.s_Instance.SwitchGameStateOnly(gameState);
        }

        /// <summary>
        /// Raises the cancel event.
        /// </summary>
        protected virtual void OnCancel()
        {
            gameObject.SetActive(false);

            GameController.s_Instance.SwitchGameStateOnly(gameState);
        }
    }
}
