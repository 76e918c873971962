/*
 * Day stage: applies the day skybox, a light rotated to (50,-30,0) at intensity 1 and white
 * trilight ambient, and tells the current boat to turn its night mode off. The preview applies the
 * same setup, and the stage is always unlocked.
 */
using UnityEngine;

public class DayStage : Stage_BaseClass
{
    public Material skyDay;

    public override void SetDefaultStage()
    {
        HidePreview();

        RenderSettings.skybox = skyDay;
        directionalLight.rotation = Quaternion.Euler(new Vector3(50, -30, 0));
        directionalLight.GetComponent<Light>().intensity = 1;

        GameSceneManager.DefaultCenter.currentBoat.SendMessage("SetNightMode", false, SendMessageOptions.DontRequireReceiver);

        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
        RenderSettings.ambientSkyColor = Color.white;
    }

    public override void RemoveStage()
    {
    }

    public override void ShowPreview()
    {
        SetDefaultStage();
    }

    public override void HidePreview()
    {
    }

    public override bool CheckUnlock(int indexStage)
    {
        return true;
    }
}
