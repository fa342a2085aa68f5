/*
 * End-of-location screen that shows three localized lines naming the next province. GoNext stops
 * all sounds before opening the locations screen.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Controllers;

public class DialogLocationOver : MonoBehaviour 
{

	public Text textStr1;
	public Text textStr2;
	public Text textStr3;

	public void ShowResults(string nextLocationName)
	{
		textStr1.text = Lang._("Congratulations! You won!");
		// The location name is localized before it is inserted at {0}.
		textStr2.text = Lang._("But the enemy disappeared in {0} province!", Lang._(nextLocationName));
		textStr3.text = Lang._("Let's go to chase!");
	}

	public void GoNext()
	{
        SoundController.StopAllSounds();
        GameController.s_Instance.ShowLocations();
	}

	
}
