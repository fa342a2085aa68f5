/*
 * Level-select button, set up once in Start from public fields filled before it runs. It shows the
 * level number, lock state, the all-destroyed marker and the earned stars. A click loads the level
 * by id and plays the click sound.
 */
using BralaDor.Controllers;
using BralaDor.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ButtonLevel : MonoBehaviour {

	public int id;
	public bool isLock;
	public int stars;
	public bool isAllDestroyed;
	public Button button;
	public GameObject objectLock;	
	public Text textTitle;
	public GameObject objectStars;
	public GameObject objectAllDestroyed;
	public bool drawLockStarsAsDesable;
	public Color colorDesabledStar;

	void Start()
	{
		// id counts from zero, so id 0 is shown as "1".
		textTitle.text = "" + (id + 1);
		button.interactable = !isLock;

		if(objectLock)
		{
			objectLock.SetActive(isLock);
		}
		if(objectAllDestroyed)
		{
			objectAllDestroyed.SetActive(isAllDestroyed);			
		}

		GameObject child;
		for (int i = 0; i < objectStars.transform.childCount; i++)
		{
			child = objectStars.transform.GetChild(i).gameObject;
			
			// In this mode every star child is shown and those from index stars onward are
			// recoloured; for example, stars = 2 with three children recolours only the third.
			// Each child then needs a Text component. In the other mode, only the first stars
			// children are active.
			if(drawLockStarsAsDesable) 
			{
				child.SetActive(true);
				if(i >= stars)
				{
					child.GetComponent<Text>().color = colorDesabledStar;
				}
			}
			else
			{
				child.SetActive(i < stars);						
			}
		}		
	}
	
	public void OnClick()
	{
		GameController.s_Instance.LoadLevelById(id);
		SoundController.s_Instance.PlayButtonClick();
	}
}
