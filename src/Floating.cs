/*
 * Tilts this object by its parent's horizontal velocity: Update measures the parent's per-frame z
 * and x movement, adds to tilt angles capped at 10 degrees either way, and eases them back to zero
 * while the parent is still.
 */
using UnityEngine;

public class Floating : MonoBehaviour
{
    public float tiltSpeed = 30f;
    private Vector3 lastPosition = Vector3.zero;
    float angleForward;
    float angleSide;

    Quaternion startRot;
    Transform parentToCalculateSpeed;

    float speedForward;
    float speedSide;

    private void Start()
    {
        startRot = transform.localRotation;
        parentToCalculateSpeed = transform.parent;
    }

    void Update()
    {
        // Speed comes from the previous frame's position, and because lastPosition starts at zero
        // the first frame sees a large jump that the clamp below caps.
        speedForward = (parentToCalculateSpeed.position.z - lastPosition.z) / Time.deltaTime;
        speedSide = (parentToCalculateSpeed.position.x - lastPosition.x) / Time.deltaTime;
        lastPosition = parentToCalculateSpeed.position;


        // Example: with tiltSpeed 30, a 0.02 s frame and 5 units/s forward, each frame adds 3
        // degrees, so the 10 degree cap is reached within four frames.
        angleForward += tiltSpeed * Time.deltaTime * speedForward;
        angleForward = Mathf.Clamp(angleForward, -10f, 10f);

        angleSide += tiltSpeed * Time.deltaTime * speedSide;
        angleSide = Mathf.Clamp(angleSide, -10f, 10f);


        if (speedForward != 0f || speedSide != 0f)
        {
            transform.localRotation = Quaternion.AngleAxis(angleForward, Vector3.left)
                                            * Quaternion.AngleAxis(angleSide, Vector3.forward);
        }
        else
        {
            if (Mathf.Approximately(angleForward, 0f))
            {
                angleForward = 0f;
            }

            if (Mathf.Approximately(angleSide, 0f))
            {
                angleSide = 0f;
            }

            angleForward = Mathf.Lerp(angleForward, 0f, 2.5f * Time.deltaTime);
            angleSide = Mathf.Lerp(angleSide, 0f, 2.5f * Time.deltaTime);

            transform.localRotation = Quaternion.AngleAxis(angleForward, Vector3.left)
                                                * Quaternion.AngleAxis(angleSide, Vector3.forward);
        }
    }
}
