/*
 * Level selection screen for the active location. Each enable clears the panel and builds one
 * button per level, with lock state, stars and a targets-completed flag taken from the saved
 * results. It also shows earned stars against required stars and the location title.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Utils;
using BralaDor.Controllers;

public class PanelLevels : MonoBehaviour 
{

	public GameObject panel;
	public GameObject prefab;
    public Text textTitle;
    public Text textStars;
    public Text textStarsNeeded;
    public string itemName = "Item";

	private int currentLocationId = -1;

	void OnEnable()
	{
		int locationId = LevelController.s_Instance.GetActiveLocationId();

		// GenerateItems reads currentLocationId, so it has to be set before that call.
		currentLocationId = locationId;

		BralaDorUtils.DestroyChildren(panel);

		GenerateItems();

        LevelResults locationResult = GameResultsController.s_Instance.GetLocationSumResults(locationId);

        textStars.text = locationResult.stars.ToString();
        // Earned stars come from the location's summed results, and the required count is the
        // location's starsToComplete.
        textStarsNeeded.text = LevelController.s_Instance.locations[locationId].starsToComplete.ToString();

        textTitle.text = Lang._( LevelController.s_Instance.locations[locationId].title );
        // An empty localized title falls back to "Levels".
        if (string.IsNullOrEmpty(textTitle.text))
        {
            textTitle.text = Lang._("Levels");
        }
	}

	void GenerateItems()
	{
		Location currentItem = LevelController.s_Instance.GetLocation(currentLocationId);

		GameResults results = GameResultsController.s_Instance.GetGameResults();

		for (int n=0; n < currentItem.levels.Length; n++)
		{
			GameObject go = Instantiate(prefab);

			RectTransform rectTransform = go.GetComponent<RectTransform>();
			rectTransform.SetParent(panel.transform);
			rectTransform.localScale = Vector3.one;
			rectTransform.localPosition = Vector3.zero;

			go.name = itemName + n.ToString();

			ButtonLevel buttonLevel = go.GetComponentInChildren<ButtonLevel>();
			
            buttonLevel.id = n;
            buttonLevel.isLock = true;

            LevelResults locationResult = results.GetLevelResults(currentLocationId, n);
			
            // A level with no saved result stays locked; a level with a result is unlocked and
            // shows its stars.
            if (locationResult == null)
			{
				buttonLevel.isLock = true;
			}
			else
			{
				buttonLevel.isLock = false;
				buttonLevel.stars = locationResult.stars;
                buttonLevel.isAllDestroyed = GPGSController.s_Instance.IsTargetsCompleted(locationResult);
			}
			
            // Debug mode unlocks every level after the result check, but a level without results
            // still gets no stars.
            if (GameController.s_Instance.debugMode)
			{
				buttonLevel.isLock = false;
			}
		}
	}

}
