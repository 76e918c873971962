/*
 * Camera rig that follows the current boat in the horizontal plane, easing toward a fixed offset
 * and viewing angle on each physics step. Position and rotation are applied to separate
 * transforms, and the start position is kept so the camera can be put back.
 */
using UnityEngine;

namespace PersonalScripts
{
    public class CameraFollow : MonoBehaviour
    {
        public Transform transformPos;
        public Transform transformRot;
        public Transform target;
        public float smoothing = 5f;

        [HideInInspector]
        public Vector3 offset;
        [HideInInspector]
        public Quaternion rotationCamera;

        private Vector3 startPosition;

        void Awake()
        {
            startPosition = transform.position;
        }

        void Start()
        {
            // Because this is measured from the world origin, the camera keeps the same position
            // relative to the boat's x and z that it had relative to the origin at start.
            offset = transform.position - Vector3.zero;
            rotationCamera = Quaternion.Euler(new Vector3(16.8f, -45f, 0f));
            target = GameSceneManager.DefaultCenter.currentBoat.transform;
        }

        void FixedUpdate()
        {
            if (!target)
                return;
            var targetCamPos = new Vector3(target.position.x, 0, target.position.z) + offset;

            transformPos.position = Vector3.Lerp(transformPos.position, targetCamPos, smoothing * Time.deltaTime);
            transformRot.localRotation = Quaternion.Lerp(transformRot.localRotation, rotationCamera, smoothing * Time.deltaTime);
        }

        public void setTarget(Transform target)
        {
            this.target = target;
        }

        public void resetCamPos()
        {
            transform.position = startPosition;
        }
    }
}
