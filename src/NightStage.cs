/*
 * Night stage: applies the night skybox, a rotated light at intensity 2 and flat black ambient,
 * and turns the boat's night mode on. It also raises the isLightBoatOn flag that boats read in
 * Start; HidePreview and RemoveStage lower that flag.
 */
using UnityEngine;

public class NightStage : Stage_BaseClass
{
    public Material skyNight;
    public override void SetDefaultStage()
    {
        HidePreview();

        RenderSettings.skybox = skyNight;
        directionalLight.rotation = Quaternion.Euler(new Vector3(160, 20, 100));
        directionalLight.GetComponent<Light>().intensity = 2;
        GameSceneManager.DefaultCenter.currentBoat.SendMessage("SetNightMode", true, SendMessageOptions.DontRequireReceiver);
        // HidePreview ran first and cleared the flag, so it has to be raised after that call.
        StagesManager.DefaultCenter.isLightBoatOn = true;

        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientSkyColor = Color.black;
    }

    public override void RemoveStage()
    {
        HidePreview();
    }

    public override void ShowPreview()
    {
        SetDefaultStage();
    }

    public override void HidePreview()
    {
        StagesManager.DefaultCenter.isLightBoatOn = false;
    }

    public override bool CheckUnlock(int indexStage)
    {
        // Unlocks when the stage is already saved as unlocked or when the shop's boatsNotUnlocked
        // list is empty, and writes the unlock into the save data.
        if (SaveManager.DefaultCenter.data.listStage[indexStage].unlocked || ShopManager.DefaultCenter.boatsNotUnlocked.Count ==0 )
        {
            SaveManager.DefaultCenter.data.listStage[indexStage].unlocked = true;
            return true;
        }
        return false;
    }
}
