/*
 * Binds the settings page controls to saved preferences. Start turns vsync off and caps the frame
 * rate at 60. It then pushes the saved bloom, motion blur, vibration, camera angle and volume
 * values into the switches, toggles and sliders. Each setter applies its value at once and stores
 * it in SaveManager data, but nothing is written to disk until SaveSettings runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SettingsManager : MonoBehaviour {

    public SwitchAnim switchMotionBlur;
    public SwitchAnim switchBloom;
    public SwitchAnim switchVibration;

    public Toggle toggleAngle1;
    public Toggle toggleAngle2;

    public Slider sliderMaster;
    public Slider sliderMusic;
    public Slider sliderEffects;

    public AudioMixer masterMixer;

    void Start () {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        switchBloom.isOn = SaveManager.DefaultCenter.data.bloomEnabled;
        CameraEffectsManager.DefaultCenter.SetBloom(SaveManager.DefaultCenter.data.bloomEnabled);

        switchMotionBlur.isOn = SaveManager.DefaultCenter.data.motionBlurEnabled;
        CameraEffectsManager.DefaultCenter.SetMotionBlur(SaveManager.DefaultCenter.data.motionBlurEnabled);

        switchVibration.isOn = SaveManager.DefaultCenter.data.vibrationEnabled;

        // Index 0 selects the first angle, and any other value selects the second.
        if (SaveManager.DefaultCenter.data.cameraAngolationIndexSelected == 0) {
            toggleAngle1.isOn = true;
            toggleAngle2.isOn = false;
        } else {
            toggleAngle1.isOn = false;
            toggleAngle2.isOn = true;
        }

        sliderMaster.value = SaveManager.DefaultCenter.data.masterVolume;
        sliderMusic.value = SaveManager.DefaultCenter.data.musicVolume;
        sliderEffects.value = SaveManager.DefaultCenter.data.effectsVolume;

    }

    /// <summary>
    /// Applies the saved angle's camera offset while the settings page is open.
    /// </summary>
    public void ShowSettings() {
        CameraEffectsManager.DefaultCenter.SetOffsetCamera(SaveManager.DefaultCenter.data.cameraAngolationIndexSelected);
    }

    public void SetBloom(bool val) {
        CameraEffectsManager.DefaultCenter.SetBloom(val);
        SaveManager.DefaultCenter.data.bloomEnabled = val;
    }

    public void SetMotionBlur(bool val) {
        CameraEffectsManager.DefaultCenter.SetMotionBlur(val);
        SaveManager.DefaultCenter.data.motionBlurEnabled = val;
    }

    public void SetVibration(bool val) {
        SaveManager.DefaultCenter.data.vibrationEnabled = val;
    }

    public void SetMasterVolume(float val) {
        // The slider value goes unchanged into the exposed mixer parameter named here.
        masterMixer.SetFloat("MasterVol", val);
        SaveManager.DefaultCenter.data.masterVolume = val;
    }

    public void SetMusicVolume(float val) {
        masterMixer.SetFloat("MusicVol", val);
        SaveManager.DefaultCenter.data.musicVolume = val;
    }

    public void SetEffectsVolume(float val) {
        masterMixer.SetFloat("EffectsVol", val);
        SaveManager.DefaultCenter.data.effectsVolume = val;
    }

    public void SetAngulationCamera(int val) {
        SaveManager.DefaultCenter.data.cameraAngolationIndexSelected = val;
        //aggiorno la posizione della cam per adattarsi all'angorazione scelta
        CameraEffectsManager.DefaultCenter.SetOffsetCamera(val);
    }

    /// <summary>
    /// Writes every pending change to disk, then resets the camera offset to 0, the same offset the
    /// end page uses.
    /// </summary>
    public void SaveSettings() {
        SaveManager.DefaultCenter.Save();
        CameraEffectsManager.DefaultCenter.SetOffsetCamera(0);
    }
}
