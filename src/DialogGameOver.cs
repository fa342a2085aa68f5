/*
 * Fills the final screen with three localized lines; GoNext stops every sound and returns to the
 * menu.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Controllers;

public class DialogGameOver : MonoBehaviour {
	
	public Text textStr1;
	public Text textStr2;
	public Text textStr3;

	public void ShowResults()
	{
		textStr1.text = Lang._("Game over");
		textStr2.text = Lang._("Congratulations! You won! The enemy is defeated!");
		textStr3.text = Lang._("But not all enemies are destroyed. To be continued ...");
	}

	public void GoNext()
	{
		SoundController.StopAllSounds();
		GameController.s_Instance.ShowMenu();
	}
}
