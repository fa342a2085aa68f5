/*
 * Confirming this modal dialog quits the game through GameController.
 */
using UnityEngine;
using BralaDor.Controllers;

namespace BralaDor.UI
{
	public class DialogExit : ModalDialog
	{
		protected override void OnOk()
		{
			GameController.s_Instance.Quit();
		}

	}
}
