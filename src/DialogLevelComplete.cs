/*
 * Level-complete dialog. The caller sets levelId, result, levelResults, isAllDestroyed and
 * resultString, then calls ShowResults. It picks a title from the outcome and star count, fills
 * the texts and stars, and rebuilds the detail rows for enemies, targets, bullets and time, each
 * as count/total with a percentage. One button switches between the results panel and a preview,
 * rebinding its listeners on each switch; both views keep PreviewController playing and only
 * change whether it is active.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Controllers;
using BralaDor.Utils;

public class DialogLevelComplete : MonoBehaviour {

	public int levelId;
	public bool result;
	public LevelResults levelResults;
	public bool isAllDestroyed;
	public string resultString;

	public Text textTitle;
	public Text textLevelName;
	public Text textLevelResults;
	public Button buttonNextLevel;
	public GameObject objectStars;
	public GameObject objectAllDestryed;
	public GameObject resultDetailRoot;
	public GameObject resultDetailPrefab;
	public GameObject resultsRoot;
	public GameObject previewControl;
	public Button buttonPreview;
	public Text textButtonPreview;

	public void ShowResults()
	{
		string strTitle = string.Empty;	
		// Always opens in results view, whatever view was shown before, and binds the preview
		// button.
		SwitchToResults();
		if(result)
		{
			// One star gives the first title, and a full starsForScene gives the second. If
			// starsForScene is 1, the first branch wins.
			if(levelResults.stars == 1) 
			{
				strTitle = Lang._("Not bad") + "!";
			}
			else
			if(levelResults.stars == GameController.s_Instance.starsForScene) 
			{
				strTitle = Lang._("You are the best") + "!";
			}
			else
			{
				strTitle = Lang._("Well done") + "!";
			}

			textTitle.color = Color.green;
		}
		else
		{
			strTitle = Lang._("Try again. Do not give up!");
			textTitle.color = Color.red;
		}

		textTitle.text = strTitle;	
		// levelId is shown as it is, without the +1 that ButtonLevel adds.
		textLevelName.text = Lang._("Level") + " " + levelId;
		textLevelResults.text = resultString;
		// Next Level can only be clicked after a win.
		buttonNextLevel.interactable = result;
		SetStars();		
		objectAllDestryed.SetActive(isAllDestroyed);
		ShowResultsDetails();
	}

	private void AddResultDetailItem(string title, string icon, string result)
	{
		GameObject go = Instantiate(resultDetailPrefab);
		RectTransform rt = go.GetComponent<RectTransform>();
		// SetParent keeps the world transform by default, so scale and position are reset
		// afterwards to fit the row into its parent.
		rt.SetParent(resultDetailRoot.transform);
		rt.localScale = Vector3.one;
		rt.localPosition = Vector3.zero;
		
		ResultDetailItem item = go.GetComponent<ResultDetailItem>();
		item.textTitle.text = title;
		item.textIcon.text = icon;
		item.textResult.text = result;
	}

	/// <summary>
	/// Percent of a over b, floored by default; e.g. 2 of 3 gives 66, or 67 when rounded up. A b of
	/// 0, a limit the level does not have, gives 0.
	/// </summary>
	private float CalcPercent(float a, float b, bool RoundCeil = false)
	{
		if(b == 0)
			return 0;
		return RoundCeil ? Mathf.Ceil(a/b * 100) : Mathf.Floor(a/b * 100);
	}

	private void ShowResultsDetails()
	{
		// Old rows are removed first so that repeated calls do not stack them up.
		BralaDorUtils.DestroyChildren(resultDetailRoot);
		AddResultDetailItem(Lang._("Enemies"), "\uF21D", levelResults.aims + "/" + levelResults.totalAims + "\n" + CalcPercent(levelResults.aims, levelResults.totalAims) + "%");
		AddResultDetailItem(Lang._("Targets"), "\uF05B", levelResults.targets + "/" + levelResults.totalTargets + "\n" + CalcPercent(levelResults.targets, levelResults.totalTargets) + "%");
		AddResultDetailItem(Lang._("Bullets"), "\uF1E2", levelResults.bullets + "/" + levelResults.totalBullets + "\n" + CalcPercent(levelResults.bullets, levelResults.totalBullets) + "%");
		// Only time rounds up: 10 of 30 seconds shows 34% here but would show 33% floored.
		AddResultDetailItem(Lang._("Time"), "\uF017", GameController.s_Instance.GetTimerString(levelResults.time) + "/" + GameController.s_Instance.GetTimerString(levelResults.totalTime) + "\n" + CalcPercent(levelResults.time, levelResults.totalTime, true) + "%");
	}

	public void SetStars()
	{
		int starsCount;
		if(result)
		{
			starsCount = levelResults.stars;
		}
		else
		{
			// A failed level shows no stars, whatever levelResults.stars holds.
			starsCount = 0;
		}
		
		for (int i = 0; i < objectStars.transform.childCount; i++)
		{
			if(i < starsCount) 
			{
				objectStars.transform.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				objectStars.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	public void SwitchToPreview()
	{
		previewControl.SetActive(true);
		resultsRoot.SetActive(false);

		textButtonPreview.text = Lang._("Results");
		// RemoveAllListeners clears the listeners added in code before rebinding, so each switch
		// leaves only the switch and click-sound listeners added here.
		buttonPreview.onClick.RemoveAllListeners();
		buttonPreview.onClick.AddListener(SwitchToResults);
		buttonPreview.onClick.AddListener(SoundController.s_Instance.PlayButtonClick);
		PreviewController.s_Instance.SetPlaying(true);
		PreviewController.s_Instance.SetActive(true);
	}

	public void SwitchToResults()
	{
		previewControl.SetActive(false);
		resultsRoot.SetActive(true);

		textButtonPreview.text = Lang._("Preview");
		buttonPreview.onClick.RemoveAllListeners();
		buttonPreview.onClick.AddListener(SwitchToPreview);
		buttonPreview.onClick.AddListener(SoundController.s_Instance.PlayButtonClick);
		PreviewController.s_Instance.SetPlaying(true);
		PreviewController.s_Instance.SetActive(false);
	}
}
