/*
 * Rainbow stage: uses a shared sky material whose _Tint follows a gradient. During play, a
 * coroutine tints the sky by the boat's forward distance, looping every maxDistanceLoopGradient
 * units from a random start. In preview, a second coroutine also cycles the whole gradient over
 * duration seconds. HidePreview stops every coroutine on this object, and SetDefaultStage calls it
 * first so repeated setups do not stack loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RainbowStage : Stage_BaseClass
{
    public Material skyGeneral;
    public Gradient gradient;
    public float currentIndexGradient;
    public Color currentColor;
    public float maxDistanceLoopGradient = 500;

    private float oldZPosition;
    private float newZPosition;
    private float currentIncrementZ;
    private float currentDistanceZ;

    public float duration = 10.0f;
    public float t = 0.0f;

    void Start()
    {

    }

    void Update()
    {

    }

    public override void SetDefaultStage()
    {
        HidePreview();

        RenderSettings.skybox = skyGeneral;
        directionalLight.rotation = Quaternion.Euler(new Vector3(50, -30, 0));
        directionalLight.GetComponent<Light>().intensity = 1;

        GameSceneManager.DefaultCenter.currentBoat.SendMessage("SetNightMode", false, SendMessageOptions.DontRequireReceiver);

        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
        RenderSettings.ambientSkyColor = Color.white;

        // A random starting point along the loop; for example, 125 of 500 gives gradient index
        // 0.25.
        currentDistanceZ = Random.Range(0, maxDistanceLoopGradient);
        currentIndexGradient = currentDistanceZ / maxDistanceLoopGradient;
        currentColor = gradient.Evaluate(currentIndexGradient);
        RenderSettings.skybox.SetColor("_Tint", currentColor);

        StartCoroutine(RunDefaultStage());
    }

    IEnumerator RunDefaultStage()
    {
        while (true)
        {
            if (GameSceneManager.DefaultCenter.currentBoat)
            {
                newZPosition = GameSceneManager.DefaultCenter.currentBoat.transform.position.z;

                // Only forward motion moves the colour on. A negative change, such as the boat
                // being reset to z 0, leaves the tint unchanged.
                currentIncrementZ = newZPosition - oldZPosition;

                if (currentIncrementZ > 0)
                {
                    // The change is added and wrapped; for example, distance 490 plus 20 gives 510
                    // % 500 = 10, which is index 0.02.
                    currentDistanceZ = (currentDistanceZ + currentIncrementZ) % maxDistanceLoopGradient;
                    currentIndexGradient = currentDistanceZ / maxDistanceLoopGradient;
                    currentColor = gradient.Evaluate(currentIndexGradient);
                    RenderSettings.skybox.SetColor("_Tint", currentColor);
                }

                oldZPosition = newZPosition;
            }
            
            yield return null;
        }
    }

    public override void RemoveStage()
    {
        HidePreview();
    }

    public override void ShowPreview()
    {
        SetDefaultStage();
        // The preview cycle runs alongside the distance loop that SetDefaultStage has just
        // started.
        StartCoroutine(PreviewRuntime());
    }

    public override void HidePreview()
    {
        // Stops both the distance loop and the preview loop.
        StopAllCoroutines();
    }

    IEnumerator PreviewRuntime()
    {
        while (true)
        {
            currentIndexGradient = Mathf.Lerp(0, 1, t);
            // t grows by 1/duration each second, so with duration 10 the gradient goes from 0 to 1
            // in about ten seconds and then wraps to 0.
            t += Time.deltaTime / duration;

            currentColor = gradient.Evaluate(currentIndexGradient);

            RenderSettings.skybox.SetColor("_Tint", currentColor);

            

            if (t >= 1.0f)
            {
                currentIndexGradient = 0f;
                t = 0.0f;
            }

            yield return null;
        }
    }

    public override bool CheckUnlock(int indexStage)
    {
        // Unlocks when the stage is already saved as unlocked or the saved distanceRecord is at
        // least 80, and stores the unlock.
        if (SaveManager.DefaultCenter.data.listStage[indexStage].unlocked || SaveManager.DefaultCenter.data.distanceRecord >= 80)
        {
            SaveManager.DefaultCenter.data.listStage[indexStage].unlocked = true;
            return true;
        }
        return false;
    }
}
