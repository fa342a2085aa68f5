/*
 * Location-select button, filled in Start from public fields. A locked location shows "???" in
 * white, hides its logo and stars, shows the lock and disables the button. An unlocked one shows
 * its title, logo and star counts. A click opens the level list for this location id and plays the
 * click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Controllers;
using BralaDor.Utils;

public class ButtonLocation : MonoBehaviour {
	public int id;
	public bool isLock;
	public string title;
	public Sprite logo;
	public int stars;
	public int starsNeeded;
	public int starsTotal;
	public bool isAllDestroyed;
	public Button button;
	public GameObject objectLock;	
	public Text textTitle;
	public GameObject objectLogo;
	public GameObject objectStars;
	public GameObject objectAllDestroyed;
	public Text textStars;
	public Text textStarsNeeded;
	public Text textStarsTotal;

	void Start()
	{
		textTitle.text = isLock ? "???" : title;
		// A locked title is forced to white; an unlocked one keeps the colour set on the Text.
		textTitle.color = isLock ? Color.white : textTitle.color;
		objectLogo.GetComponent<Image> ().sprite = logo;
		textStars.text = stars.ToString();
		textStarsNeeded.text = starsNeeded.ToString();
		textStarsTotal.text = starsTotal.ToString();

		button.interactable = !isLock;

		objectLock.SetActive(isLock);
		objectStars.SetActive(!isLock);
		objectLogo.SetActive(!isLock);
		objectAllDestroyed.SetActive(isAllDestroyed);		
	}
	
	public void OnClick()
	{
		GameController.s_Instance.ShowLevels(id);
		SoundController.s_Instance.PlayButtonClick();
	}
}
