/*
 * Floating label placed over a scene target. SetTarget positions it above the target's renderer
 * bounds and classifies it as an aim or a target level from its TargetDestructibleObject score. It
 * also sets the icon, point text and colors, and DialogLevelPreview uses isAim and targetLevel to
 * filter panels. Each frame the panel turns to face the preview camera, which is fetched in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Controllers;
using BralaDor.Targets;

public class InfoPanel : MonoBehaviour
{
    public Text textIcon;
    public Text textPoints;
    public bool rotateToCameraOnly = false;

    private Camera previewCamera;

    public bool isAim { get; set; }
    public int targetLevel { get; set; }

    public Color aimColor = Color.red;
    public Color target0Color = Color.yellow;
    public Color target1Color = Color.yellow;
    public Color target2Color = Color.yellow;
    public Color target3Color = Color.yellow;
    public Color pointColor = Color.green;
    public Color pointNegativeColor = Color.red;

    private Vector3 lookDirection;
    private GameObject target;

    /// <summary>
    /// Sets the target.
    /// </summary>
    /// <param name="obj">Object.</param>
    public void SetTarget(GameObject obj)
    {
        target = obj;

        // Looks in the children first and then the parents; the first Renderer found sets the
        // height.
        Renderer renderer = target.GetComponentInChildren<Renderer>();

        if (!renderer)
        {
            renderer = target.GetComponentInParent<Renderer>();
        }

        if (renderer)
        {
            Bounds bounds = renderer.bounds;
            // The height above the bounds center equals half the bounds diagonal: extents of (1,
            // 2, 2) give 3 units.
            transform.position = bounds.center + Vector3.up * (bounds.extents.magnitude);
        }
        else
        {
            // Without any renderer, the panel sits 1 unit above the target's pivot.
            transform.position = target.transform.position + Vector3.up * 1f;
        }


        TargetDestructibleObject targetDestructibleObject = target.GetComponent<TargetDestructibleObject>();

        // These defaults stay for objects without TargetDestructibleObject: level 1 and no points
        // text.
        isAim = false;
        targetLevel = 1;

        textIcon.text = "\uF078";
        textPoints.text = string.Empty;
        textIcon.color = target1Color;

        if (targetDestructibleObject)
        {
            // Aim takes priority over score. Otherwise a score below 0 gives level 0, above 50
            // gives level 3, 30 to 50 gives level 2, and 0 to 29 keeps level 1, so 50 is level 2
            // and 51 is level 3.
            if (targetDestructibleObject.isAim)
            {
                isAim = true;
                textIcon.text = "\uF21D";
                textIcon.color = aimColor;
            }
            else if (targetDestructibleObject.score < 0)
            {
                targetLevel = 0;
                textIcon.text = "\uF071";
                textIcon.color = target0Color;
            }
            else if (targetDestructibleObject.score > 50)
            {
                // Levels 2 and 3 keep the default icon and differ only in color.
                targetLevel = 3;
                textIcon.color = target3Color;
            }
            else if (targetDestructibleObject.score >= 30)
            {
                targetLevel = 2;
                textIcon.color = target2Color;
            }

            // Point text is set for every destructible target, aims included, and zero counts as
            // non-negative.
            textPoints.text = targetDestructibleObject.score.ToString();

            if (targetDestructibleObject.score < 0)
            {
                textPoints.color = pointNegativeColor;
            }
            else
            {
                textPoints.color = pointColor;
            }
        }
    }
    
    /// <summary>
    /// Shows the points.
    /// </summary>
    /// <param name="val">If set to <c>true</c> value.</param>
    public void ShowPoints(bool val = true)
    {
        textPoints.gameObject.SetActive(val);
    }

    void Start()
    {
        previewCamera = CameraController.s_Instance.previewCamera;
    }

    void Update()
    {
        if (rotateToCameraOnly)
        {
            lookDirection = previewCamera.transform.position - transform.position;
        }
        else
        {
            // The camera's height is replaced by the panel's own, so the panel turns only about
            // the vertical axis and stays upright.
            lookDirection = new Vector3(previewCamera.transform.position.x, transform.position.y, previewCamera.transform.position.z) - transform.position;
        }

        transform.rotation = Quaternion.LookRotation(lookDirection);
    }
}
