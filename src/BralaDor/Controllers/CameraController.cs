/*
 * Keeps exactly one of four cameras active and moves them for aiming, bullet chase, preview and
 * zoom. The gun camera is the default; handing a bullet to SwitchToBulletCamera makes FixedUpdate
 * chase it every physics step, and the `bullet` field doubles as the mode flag that the other
 * switches clear and the zoom methods check. Preview and zoom cameras snap back to stored poses
 * when switched to, while zooming tweens the zoom camera between the gun camera's pose and a stop
 * point with DOTween. Skyboxes are set on all four cameras at once.
 */
using DG.Tweening;
using BralaDor.Utils;
using UnityEngine;

namespace BralaDor.Controllers
{
    public class CameraController : Singleton<CameraController>
    {

        public Camera gunCamera;
        public Camera bulletCamera;
        public Camera previewCamera;
        public Camera zoomCamera;

        public Material defaultSkyboxMaterial;

        public Transform bulletCameraStopPoint;
        public Transform zoomCameraStopPoint;

        /// <summary>
        /// Set only by SwitchToCamera, so it always names the last camera made active.
        /// </summary>
        private Camera activeCamera;

        /// <summary>
        /// Non-null only while a shot is being followed; FixedUpdate, the zoom methods, isGunCamera
        /// and the gizmos all branch on it.
        /// </summary>
        private GameObject bullet;

        private Vector3 previewCameraInitPosition;
        private Quaternion previewCameraInitRotation;

        private Vector3 zoomCameraInitPosition;
        private Quaternion zoomCameraInitRotation;
        /// <summary>
        /// Passed to DOTween as the tween duration in seconds, so a larger value makes the zoom
        /// slower.
        /// </summary>
        public float zoomCameraMoveVelocity = 1;

        private Sequence zoomTween;

        // Use this for initialization
        void Start()
        {
            // Captures the preview camera's scene pose before any switch, so later
            // ResetPreviewCameraPosition calls return to it.
            SetPreviewCameraInitLocation(previewCamera.transform.position, previewCamera.transform.rotation);
            SwitchToGunCamera();
        }

        void FixedUpdate()
        {
            if (bullet)
            {
                // Target is 3 units behind the bullet along its direction of travel; if the
                // bullet's velocity is zero, normalized is zero and the target is the bullet
                // itself.
                float move = 3.0f;
                float stopLimit = 3.0f;

                Vector3 moveVector;
                Vector3 velocity = bullet.GetComponent<Rigidbody>().velocity;

                moveVector = bullet.transform.position - velocity.normalized * move;

                // Once the camera comes within 3 units above the stop point's z, the target z is
                // pinned to the stop point so the camera stops advancing.
                if (bulletCamera.transform.position.z < bulletCameraStopPoint.position.z + stopLimit)
                {
                    moveVector.z = bulletCameraStopPoint.position.z;
                }

                // After a collision the height is pinned whenever the camera is low; before it,
                // only while the bullet is falling, so a rising shot can still lift the camera.
                if (bullet.GetComponent<BulletController>().GetIsCollised())
                {
                    if (bulletCamera.transform.position.y < bulletCameraStopPoint.position.y + stopLimit)
                    {
                        moveVector.y = bulletCameraStopPoint.position.y;
                    }
                }
                else
                {
                    if (bulletCamera.transform.position.y < bulletCameraStopPoint.position.y + stopLimit && Vector3.Dot(velocity, Vector3.down) > 0)
                    {
                        moveVector.y = bulletCameraStopPoint.position.y;
                    }
                }

                // Inside FixedUpdate Time.deltaTime is the fixed step, so with a 0.02 s step the
                // camera covers 2% of the remaining gap per step, easing in rather than snapping.
                bulletCamera.transform.position = Vector3.Lerp(bulletCamera.transform.position, moveVector, Time.deltaTime);
                bulletCamera.transform.rotation = Quaternion.LookRotation(bullet.transform.position - bulletCamera.transform.position);
            }
        }

        public void SwitchToCamera(Camera cam)
        {
            // All four are disabled before the chosen one is enabled, so the chosen camera ends up
            // active even though it is one of the four.
            gunCamera.gameObject.SetActive(false);
            bulletCamera.gameObject.SetActive(false);
            previewCamera.gameObject.SetActive(false);
            zoomCamera.gameObject.SetActive(false);
            cam.gameObject.SetActive(true);
            activeCamera = cam;
        }

        public void SwitchToBulletCamera(GameObject bullet)
        {
            this.bullet = bullet;
            // Starts the chase from the shooter's viewpoint so the cut from the gun camera is
            // continuous.
            bulletCamera.transform.position = gunCamera.transform.position;
            SwitchToCamera(bulletCamera);
        }

        public void SwitchToGunCamera()
        {
            // Clearing the bullet stops the chase in FixedUpdate and re-enables zooming.
            bullet = null;
            SwitchToCamera(gunCamera);
        }

        public void SwitchToPreviewCamera()
        {
            bullet = null;
            ResetPreviewCameraPosition();
            SwitchToCamera(previewCamera);
        }

        public void SwitchToZoomCamera()
        {
            bullet = null;
            ResetZoomCameraPosition();
            SwitchToCamera(zoomCamera);
        }

        public void ResetPreviewCameraPosition()
        {
            previewCamera.transform.position = previewCameraInitPosition;
            previewCamera.transform.rotation = previewCameraInitRotation;
        }

        public void SetPreviewCameraInitLocation(Vector3 initPosition, Quaternion initRotation)
        {
            previewCameraInitPosition = initPosition;
            previewCameraInitRotation = initRotation;
        }

        public void ResetZoomCameraPosition()
        {
            zoomCamera.transform.position = zoomCameraInitPosition;
            zoomCamera.transform.rotation = zoomCameraInitRotation;
        }

        public void SetZoomCameraInitLocation(Vector3 initPosition, Quaternion initRotation)
        {
            zoomCameraInitPosition = initPosition;
            zoomCameraInitRotation = initRotation;
        }

        /// <summary>
        /// Ignored while a bullet is followed. The gun pose is stored as the zoom start so
        /// ZoomGunCameraOut returns there, then the stop point is turned toward the centre of the
        /// scene's renderer bounds when those bounds are non-empty.
        /// </summary>
        public void ZoomGunCameraIn()
        {
            if (bullet)
            {
                return;
            }

            SetZoomCameraInitLocation(gunCamera.transform.position, gunCamera.transform.rotation);
            SwitchToZoomCamera();

            Bounds bounds = BralaDorUtils.GetBoundsWithChildrenByRenderer(GameController.s_Instance.sceneRoot.transform);
            if (bounds.size.sqrMagnitude > 0) {
                zoomCameraStopPoint.rotation = Quaternion.LookRotation(bounds.center - zoomCameraStopPoint.position);
            }

            // Killing the running tween first keeps an unfinished zoom-out from fighting the new
            // zoom-in; move and rotation are joined so they run in parallel.
            zoomTween.Kill();
            zoomTween = DOTween.Sequence();
            zoomTween.Join(zoomCamera.transform.DOMove(zoomCameraStopPoint.position, zoomCameraMoveVelocity));
            zoomTween.Join(zoomCamera.transform.DORotate(zoomCameraStopPoint.rotation.eulerAngles, zoomCameraMoveVelocity));
            zoomTween.Play();
        }

        public void ZoomGunCameraOut()
        {
            if (bullet)
            {
                return;
            }
            zoomTween.Kill();
            zoomTween = DOTween.Sequence();
            // Only the move tween carries the completion callback, so the switch back happens when
            // the position tween ends.
            zoomTween.Join(zoomCamera.transform.DOMove(zoomCameraInitPosition, zoomCameraMoveVelocity).OnComplete(OnZoomComplete));
            zoomTween.Join(zoomCamera.transform.DORotate(zoomCameraInitRotation.eulerAngles, zoomCameraMoveVelocity));
            zoomTween.Play();
        }

        void OnZoomComplete()
        {
            // The switch back is skipped if another camera was chosen while the tween ran.
            if (activeCamera == zoomCamera)
            {
                SwitchToGunCamera();
            }
        }

        public bool isGunCamera()
        {
            // True whenever no bullet is followed, including while the preview or zoom camera is
            // shown.
            return !bullet;
        }

        public bool isZoomCamera()
        {
            return activeCamera.Equals(zoomCamera);
        }

        public Camera GetActiveCamera()
        {
            return activeCamera;
        }

        // Set skybox to the camera
        public void SetSkybox(Camera cam, Material material)
        {
            Skybox skybox = cam.gameObject.GetComponent<Skybox>();
            // Cameras without a Skybox component keep whatever they render.
            if (skybox)
            {
                skybox.material = material;
            }
        }

        // Set skybox to all cameras
        public void SetSkyboxForAll(Material material)
        {
            if (material == null)
            {
                // A null material falls back to the inspector default rather than clearing the
                // skyboxes.
                material = defaultSkyboxMaterial;
            }
            SetSkybox(gunCamera, material);
            SetSkybox(bulletCamera, material);
            SetSkybox(previewCamera, material);
            SetSkybox(zoomCamera, material);
        }

        // Отладка камеры
        private void OnDrawGizmos()
        {
            if (bullet)
            {
                Gizmos.DrawRay(
                    bulletCamera.transform.position,
                    bullet.transform.position - bulletCamera.transform.position
                );
                Gizmos.DrawRay(
                    bulletCamera.transform.position,
                    Vector3.zero - bulletCamera.transform.position
                );

                Vector3 a = bullet.transform.position - bulletCamera.transform.position;
                Vector3 b = Vector3.zero - bulletCamera.transform.position;
                // Sum of the two unit vectors, pointing between the bullet and the world origin,
                // with a length of at most 2.
                Vector3 c = a.normalized + b.normalized;

                Gizmos.DrawRay(
                    bulletCamera.transform.position,
                    c
                );
            }
        }
    }
}
