/*
 * Picks the UI language from the device's system language and fills the shared button, popup and
 * settings labels with strings translated by LanguageManager. Start first maps
 * Application.systemLanguage to a Languages value, then writes each label. Other scripts read the
 * public language field when they translate. They get the detected value only after this Start has
 * run; before that the field holds its default.
 */
using UnityEngine;
using UnityEngine.UI;
using AutoLocalization;

public class LanguageSetterManager : MonoBehaviour {
    #region Singleton
    public static LanguageSetterManager DefaultCenter;
    /// <summary>
    /// The first constructed instance claims DefaultCenter, and later instances do not replace it.
    /// </summary>
    public LanguageSetterManager() {
        if (!DefaultCenter) {
            DefaultCenter = this;
        }
    }
    #endregion

    /// <summary>
    /// Each button text has an H twin that shows the same string; Start sets each pair together.
    /// </summary>
    public Text txtBuy;
    public Text txtBuyH;

    public Text txtSelect;
    public Text txtSelectH;

    public Text txtNext;
    public Text txtNextH;

    public Text txtBack;
    public Text txtBackH;

    public Text txtYes;
    public Text txtYesH;

    public Text txtNo;
    public Text txtNoH;

    public Text txtCancel;
    public Text txtCancelH;

    /// <summary>
    /// Filled with the same key, trailing space included, that AdsManager uses for its loading page
    /// message.
    /// </summary>
    public Text txtLoadingAds;

    public Text txtClose;
    public Text txtCloseH;
    public Text txtPopUpClose;
    public Text txtPopUpCloseH;

    //SettingPage
    public Text txtGraphics;
    public Text txtUnlockAllBoats;
    public Text txtNightMode;
    public Text txtMotionBlur;
    public Text txtBloom;
    public Text txtSounds;
    public Text txtMasterVolume;
    public Text txtMusicVolume;
    public Text txtEffectsVolume;
    public Text txtVibration;

    public Text txtSelectStage;

    public Text txtCameraAngle;
    public Text txtToggleAngle1;
    public Text txtToggleAngle2;

    /// <summary>
    /// Hidden from the Inspector because Start always overwrites it from the system language.
    /// </summary>
    [HideInInspector]
    public Languages language;

    public void Start() {
        // Thirteen system languages map one to one to Languages values. Only
        // SystemLanguage.Chinese itself is matched, so ChineseSimplified and ChineseTraditional go
        // to the default branch.
        switch (Application.systemLanguage) {
            case SystemLanguage.English:
                language = Languages.English;
                break;
            case SystemLanguage.Italian:
                language = Languages.Italian;
                break;
            case SystemLanguage.Spanish:
                language = Languages.Spanish;
                break;
            case SystemLanguage.French:
                language = Languages.French;
                break;
            case SystemLanguage.German:
                language = Languages.German;
                break;
            case SystemLanguage.Dutch:
                language = Languages.Dutch;
                break;
            case SystemLanguage.Portuguese:
                language = Languages.Portuguese;
                break;
            case SystemLanguage.Russian:
                language = Languages.Russian;
                break;
            case SystemLanguage.Chinese:
                language = Languages.Chinese;
                break;
            case SystemLanguage.Japanese:
                language = Languages.Japanese;
                break;
            case SystemLanguage.Turkish:
                language = Languages.Turkish;
                break;
            case SystemLanguage.Arabic:
                language = Languages.Arabic;
                break;
            case SystemLanguage.Indonesian:
                language = Languages.Indonesian;
                break;
            // Any language not listed, Unknown included, falls back to English.
            default:
                language = Languages.English;
                break;
        }

        // The chained assignment gives the visible text and its H twin the same translation in one
        // statement.
        txtBuy.text = txtBuyH.text = LanguageManager.instance.GetMeaning("buy", language);
        txtSelect.text = txtSelectH.text = LanguageManager.instance.GetMeaning("select", language);
        txtNext.text = txtNextH.text = LanguageManager.instance.GetMeaning("next", language);
        txtBack.text = txtBackH.text = LanguageManager.instance.GetMeaning("back", language);
        txtYes.text = txtYesH.text =  LanguageManager.instance.GetMeaning("yes", language);
        txtNo.text = txtNoH.text = LanguageManager.instance.GetMeaning("no", language);
        txtCancel.text = txtCancelH.text = LanguageManager.instance.GetMeaning("cancel", language);
        // This label has no H twin, so it is set alone.
        txtLoadingAds.text = LanguageManager.instance.GetMeaning("loading ads... ", language);
        txtClose.text = txtCloseH.text = LanguageManager.instance.GetMeaning("close", language);
        // The popup close labels use the same close key as the page close labels.
        txtPopUpClose.text = txtPopUpCloseH.text = LanguageManager.instance.GetMeaning("close", language);

        //SettingPage
        txtGraphics.text = LanguageManager.instance.GetMeaning("graphics", language);
        // The key is the full sentence, so the translation table needs this exact text.
        txtUnlockAllBoats.text = LanguageManager.instance.GetMeaning("unlock all boats to enable the night mode", language);
        txtNightMode.text = LanguageManager.instance.GetMeaning("night mode", language);
        txtMotionBlur.text = LanguageManager.instance.GetMeaning("motion blur", language);
        txtBloom.text = LanguageManager.instance.GetMeaning("bloom", language);
        txtSounds.text = LanguageManager.instance.GetMeaning("sounds", language);
        txtMasterVolume.text = LanguageManager.instance.GetMeaning("master volume", language);
        txtMusicVolume.text = LanguageManager.instance.GetMeaning("music volume", language);
        txtEffectsVolume.text = LanguageManager.instance.GetMeaning("effects volume", language);
        txtVibration.text = LanguageManager.instance.GetMeaning("vibration", language);

        txtSelectStage.text = LanguageManager.instance.GetMeaning("select stage:", language);

        txtCameraAngle.text = LanguageManager.instance.GetMeaning("camera angle in the game", language);
        // Only the word is translated; the digit is appended afterward, so both labels share one
        // key.
        txtToggleAngle1.text = LanguageManager.instance.GetMeaning("angle", language) + " 1";
        txtToggleAngle2.text = LanguageManager.instance.GetMeaning("angle", language) + " 2";
    }
}
