/*
 * Fills the title, message and icon texts of a modal message box, tints and resizes the dialog
 * panel, and shows or hides the backdrop. It activates the object last, so ModalDialog.OnEnable
 * then records the current game state and switches to ModalDialog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BralaDor.UI
{
    public class DialogMessageBox : ModalDialog
    {
        public GameObject dialog;
        public GameObject background;

        public Text textTitle;
        public Text textMessage;
        public Text textIcon;

        public void Show(string title, string message, string iconSymbol, 
                            float width, float height, Color bacgroundColor,
                            bool showBachground = true)
        {

            textTitle.text = title;
            textMessage.text = message;
            textIcon.text = iconSymbol;

            dialog.GetComponent<Image>().color = bacgroundColor;
            dialog.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
            background.SetActive(showBachground);

            gameObject.SetActive(true);
        }

    }
}
