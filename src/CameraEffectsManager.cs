/*
 * Holds camera settings that other code changes through public calls: post-processing toggles on a
 * shared profile, preset offsets and rotations applied to a CameraFollow, and a target field of
 * view that Update eases the main camera toward each frame.
 */
using UnityEngine;
using PersonalScripts;
using UnityEngine.PostProcessing;

public class CameraEffectsManager : MonoBehaviour
{
    public AngolationCamera[] listOffsetAngolationCamera;

    public CameraFollow cameraFollow;
    public PostProcessingProfile profile;
    public static CameraEffectsManager DefaultCenter;

    public float smoothing = 5f;
    private float currentFieldView = 60f;

    /// <summary>
    /// The first instance constructed becomes DefaultCenter, and later instances leave it
    /// unchanged.
    /// </summary>
    public CameraEffectsManager()
    {
        if (!DefaultCenter)
        {
            DefaultCenter = this;
        }
    }


    #region Others Effects
    public void SetDepthOfField(bool val)
    {
        profile.depthOfField.enabled = val;
    }

    public void SetMotionBlur(bool val)
    {
        profile.motionBlur.enabled = val;
    }

    public void SetBloom(bool val)
    {
        profile.bloom.enabled = val;
    }
    #endregion

    public void SetOffsetCamera(int index)
    {
        cameraFollow.offset = listOffsetAngolationCamera[index].pos;
        cameraFollow.rotationCamera = Quaternion.Euler(listOffsetAngolationCamera[index].rot);
    }

    public void SetFieldOfView(float sizeTile)
    {
        // Maps sizeTile to 60 to 80 degrees: 1 gives 60, 1.5 gives 70, and 2 or more gives 80
        // after clamping.
        currentFieldView = 60f + ((sizeTile - 1f) * 20f);
        currentFieldView = Mathf.Clamp(currentFieldView, 60f, 80f);
    }

    void Update()
    {
        Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, currentFieldView, smoothing * Time.deltaTime);
    }

}

[System.Serializable]
public class AngolationCamera
{
    public Vector3 pos;
    public Vector3 rot;
}
