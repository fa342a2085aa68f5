/*
 * Location selection screen. Each enable clears the panel and creates one button per location with
 * its localized title, its logo and its progress from the saved results.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Utils;
using BralaDor.Controllers;

public class PanelLocations : MonoBehaviour
{
    public GameObject panel;
    public GameObject prefab;
    public string itemName = "Item";

    void OnEnable()
    {
        BralaDorUtils.DestroyChildren(panel);

        GenerateItems();
    }

    void GenerateItems()
    {
        Location[] locations = LevelController.s_Instance.GetLocations();

        GameResults results = GameResultsController.s_Instance.GetGameResults();

        for (int n = 0; n < locations.Length; n++)
        {
            GameObject go = Instantiate(prefab);

            RectTransform rectTransform = go.GetComponent<RectTransform>();
            rectTransform.SetParent(panel.transform);
            rectTransform.localScale = Vector3.one;
            rectTransform.localPosition = Vector3.zero;

            go.name = itemName + n.ToString();

            ButtonLocation buttonLocation = go.GetComponentInChildren<ButtonLocation>();

            buttonLocation.title = Lang._(locations[n].title);
            buttonLocation.logo = locations[n].logo;

            buttonLocation.id = n;

            // A location counts as unlocked once its first level, index 0, has a saved result;
            // stars and completion are filled in only for unlocked locations.
            LevelResults locationResult = results.GetLevelResults(n, 0);
            if (locationResult == null)
            {
                buttonLocation.isLock = true;
            }
            else
            {

                LevelResults locationSumResult = GameResultsController.s_Instance.GetLocationSumResults(n);

                buttonLocation.isLock = false;
                buttonLocation.stars = locationSumResult.stars;
                buttonLocation.starsNeeded = locations[n].starsToComplete;
                // Maximum stars are the level count times starsForScene: 10 levels at 3 stars each
                // give 30.
                buttonLocation.starsTotal = locations[n].levels.Length * GameController.s_Instance.starsForScene;
                buttonLocation.isAllDestroyed = GPGSController.s_Instance.IsAllTargetsCompleted(n);
            }

            // Debug mode unlocks every location, but locations without results still get no star
            // data.
            if (GameController.s_Instance.debugMode)
            {
                buttonLocation.isLock = false;
            }
        }
    }
}
