/*
 * Pre-level briefing. On enable it fills in the aim count, shows the bullet, time and point limit
 * rows only for limits above zero, opens on the targets view, and puts a floating InfoPanel over
 * every Target in the scene. A single button switches between the targets view and a live preview,
 * rebinding itself each time. Toggles decide which kinds of panel and which point labels are
 * visible. Skipping destroys the panels and hands control over to GameController.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Controllers;
using BralaDor.Targets;

public class DialogLevelPreview : MonoBehaviour
{

    public GameObject targetsRoot;
    public Text textAimCounter;
    public GameObject objectAimCounter;
    public Text textPointLimit;
    public GameObject objectPointLimit;

    public Text textTimeLimit;
    public GameObject objectTimeLimit;

    public Text textBulletLimit;
    public GameObject objectBulletLimit;

    public Text textThreeStarPoints;

    public GameObject previewScreen;
    public Button buttonPreview;
    public Text textButtonPreview;
    public Toggle toggleAims;
    public Toggle toggleTargets0;
    public Toggle toggleTargets1;
    public Toggle toggleTargets2;
    public Toggle toggleTargets3;
    public Toggle togglePoints;
    public GameObject showInfoPrefab;

    private Target[] targets;
    private GameObject infoPanelsRoot;

    public void OnEnable()
    {
        textAimCounter.text = GameController.s_Instance.GetAims().ToString();

        // A limit of zero or less means there is no limit, so its row is hidden.
        if (GameController.s_Instance.maxBullets > 0)
        {
            objectBulletLimit.SetActive(true);
            textBulletLimit.text = GameController.s_Instance.maxBullets.ToString();
        }
        else
        {
            objectBulletLimit.SetActive(false);
        }

        if (GameController.s_Instance.maxTime > 0)
        {
            objectTimeLimit.SetActive(true);
            textTimeLimit.text = GameController.s_Instance.GetTimerString(GameController.s_Instance.maxTime);
        }
        else
        {
            objectTimeLimit.SetActive(false);
        }

        if (GameController.s_Instance.maxTotalScore > 0)
        {
            objectPointLimit.SetActive(true);
            textPointLimit.text = GameController.s_Instance.maxTotalScore.ToString();
        }
        else
        {
            objectPointLimit.SetActive(false);
        }

        textThreeStarPoints.text = GameController.s_Instance.GetTotalScore().ToString();

        // Each enable starts on the targets view, which stops showing the preview while leaving it
        // playing.
        SwitchToTargets();

        AddInfoPanels();
        SetInfoPanelsVision();
    }

    public void SwitchToPreview()
    {
        previewScreen.SetActive(true);
        targetsRoot.SetActive(false);

        textButtonPreview.text = Lang._("Targets");
        // Listeners are replaced rather than added, so the button always has a single switch
        // handler, aimed at the opposite view, plus the click sound.
        buttonPreview.onClick.RemoveAllListeners();
        buttonPreview.onClick.AddListener(SwitchToTargets);
        buttonPreview.onClick.AddListener(SoundController.s_Instance.PlayButtonClick);

        // Playing stays true in both views; only SetActive changes with the view.
        PreviewController.s_Instance.SetPlaying(true);
        PreviewController.s_Instance.SetActive(true);

    }

    public void SwitchToTargets()
    {
        previewScreen.SetActive(false);
        targetsRoot.SetActive(true);

        textButtonPreview.text = Lang._("Preview");
        buttonPreview.onClick.RemoveAllListeners();
        buttonPreview.onClick.AddListener(SwitchToPreview);
        buttonPreview.onClick.AddListener(SoundController.s_Instance.PlayButtonClick);

        PreviewController.s_Instance.SetPlaying(true);
        PreviewController.s_Instance.SetActive(false);
    }


    public void SkipPreview()
    {
        RemoveInfoPanels();
        GameController.s_Instance.SkipPreview();
    }

    public void AddInfoPanels()
    {
        // Collects every active Target present at this moment; objects added later get no panel.
        targets = FindObjectsOfType<Target>();

        if (targets.Length == 0)
        {
            // With no targets the method returns before creating a root, leaving infoPanelsRoot as
            // it was.
            return;
        }

        // All panels share one parent, so RemoveInfoPanels can destroy them with a single call.
        infoPanelsRoot = new GameObject("infoPanelsRoot");

        for (int n = 0; n < targets.Length; n++)
        {
            GameObject go = Instantiate(showInfoPrefab);
            go.transform.SetParent(infoPanelsRoot.transform);

            InfoPanel infoPanel = go.GetComponent<InfoPanel>();

            // SetTarget positions the panel above the target and classifies it as an aim or as
            // level 0 to 3.
            infoPanel.SetTarget(targets[n].gameObject);
        }

    }

    public void RemoveInfoPanels()
    {
        // Destroys the root and every panel under it right away rather than at the end of the
        // frame.
        DestroyImmediate(infoPanelsRoot);
    }

    public void SetInfoPanelsVision()
    {
        if (infoPanelsRoot == null)
        {
            return;
        }

        // Passing true includes inactive panels, so a panel hidden by an unchecked toggle can be
        // shown again.
        InfoPanel[] panels = infoPanelsRoot.transform.GetComponentsInChildren<InfoPanel>(true);

        foreach (InfoPanel panel in panels)
        {

            // isAim is checked first; level 1 and any unlisted level fall through to
            // toggleTargets1.
            if (panel.isAim)
            {
                panel.gameObject.SetActive(toggleAims.isOn);
            }
            else if (panel.targetLevel == 0)
            {
                panel.gameObject.SetActive(toggleTargets0.isOn);
            }
            else if (panel.targetLevel == 2)
            {
                panel.gameObject.SetActive(toggleTargets2.isOn);
            }
            else if (panel.targetLevel == 3)
            {
                panel.gameObject.SetActive(toggleTargets3.isOn);
            }
            else
            {
                panel.gameObject.SetActive(toggleTargets1.isOn);
            }

            // Point labels follow their own toggle on every panel, including panels that are
            // hidden.
            panel.ShowPoints(togglePoints.isOn);
        }
    }
}
