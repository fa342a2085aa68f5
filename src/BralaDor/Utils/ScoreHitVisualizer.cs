/*
 * Floating score label. SetScore stores the points, and Move places the label at the hit object's
 * screen position, shows it and starts a straight move toward a destination object. Update then
 * interpolates the position each frame and destroys the label once duration has elapsed.
 */
using UnityEngine;
using UnityEngine.UI;
using BralaDor.Controllers;

namespace BralaDor.Utils
{
    /// <summary>
    /// Visualize score if player hit something.
    /// </summary>
    public class ScoreHitVisualizer : MonoBehaviour
    {
        public Text textPoints;
        public float duration;

        private int score;
        private bool isMooving;
        private float moveTime;
        private Vector3 startPosition;
        private Vector3 finishPosition;

	    private void Update () 
        {
            if (!isMooving)
            {
                return;
            }

            // Interpolation uses the time from before this frame's increment. With a duration of 1
            // and 0.25 s frames, the label is drawn at 0, 0.25, 0.5 and 0.75, and is destroyed on
            // the fourth frame.
            transform.position = Vector3.Lerp(startPosition, finishPosition, moveTime / duration);
            moveTime += Time.deltaTime;

            if (moveTime >= duration)
            {
                Destroy(gameObject);
            }
  
        }

        public void SetScore(int score)
        {
            this.score = score;
        }

        public void Move(GameObject go, GameObject goDest)
        {
            Camera cam = CameraController.s_Instance.GetActiveCamera();
            // The start point is converted from world space to screen space, while goDest's
            // position is used as it is.
            startPosition = cam.WorldToScreenPoint(go.transform.position);
            finishPosition = goDest.transform.position;

            transform.position = startPosition;

            textPoints.text = score.ToString();

            // Negative scores get a red background that keeps its original alpha, and white text.
            if (score < 0)
            {
                Image image = GetComponent<Image>();
                float alpha = image.color.a;

                image.color = new Color(255f, 0, 0, alpha);

                textPoints.color = Color.white;
            }

            gameObject.SetActive(true);

            moveTime = 0.0f;
            isMooving = true;
           
        }

	
    }

}
