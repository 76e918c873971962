/*
 * Builds one list entry for each stage in the asset, with its translated name and requirement
 * text, and keeps one stage object alive in the scene. Start spawns the saved stage as the
 * default. PreviewStage and SetDefaultStage each tear down the current stage and spawn another.
 * They differ in whether the choice is saved and whether the new stage is shown as a preview or as
 * the default. CheckUnlockStage refreshes each entry's set button from the stage prefab's own
 * unlock test.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AutoLocalization;

public class StagesManager : MonoBehaviour {

    #region Singleton
    public static StagesManager DefaultCenter;

    public StagesManager() {
        if (!DefaultCenter) {
            DefaultCenter = this;
        }
    }
    #endregion

    public GameObject prefabStageUI;

    public Transform containerStagesUI;
    public Transform directionalLight;

    public GameObject currentStage;

    public bool isLightBoatOn;

    /// <summary>
    /// Its indexes match the asset's stage list and the saved listStage, so Start must run before
    /// CheckUnlockStage.
    /// </summary>
    private List<StageItemUI> listStageUI;
	
    // Use this for initialization
    void Start () {
        string txtPreview = LanguageManager.instance.GetMeaning("preview", LanguageSetterManager.DefaultCenter.language);
        string txtSet = LanguageManager.instance.GetMeaning("set", LanguageSetterManager.DefaultCenter.language);

        listStageUI = new List<StageItemUI>();
        GameObject item;

        for (int i = 0; i < DataContainer.DefaultCenter.listBoats.stageList.Count; i++) {
            DataStage tmpData = DataContainer.DefaultCenter.listBoats.stageList[i];
            item = Instantiate(prefabStageUI, containerStagesUI);
            listStageUI.Add(item.GetComponent<StageItemUI>());
            // Reads the saved unlock state by the same index, so it relies on
            // CheckSaveDataWithAsset having padded listStage.
            listStageUI[i].SetItemUI(LanguageManager.instance.GetMeaning(tmpData.nameStage , LanguageSetterManager.DefaultCenter.language), txtPreview, txtSet, LanguageManager.instance.GetMeaning(tmpData.messageRequirements, LanguageSetterManager.DefaultCenter.language), i, SaveManager.DefaultCenter.data.listStage[i].unlocked, PreviewStage, SetDefaultStage);          
        }

        currentStage = Instantiate(DataContainer.DefaultCenter.listBoats.stageList[SaveManager.DefaultCenter.data.stageIndexSelected].prefab);
        currentStage.GetComponent<Stage_BaseClass>().InitStage(directionalLight);
        currentStage.GetComponent<Stage_BaseClass>().SetDefaultStage();

    }

    public void PreviewStage(int indexStage) {
        // Teardown runs in this order: remove, hide the preview, then destroy. Only then is the
        // new prefab spawned and given the light.
        currentStage.GetComponent<Stage_BaseClass>().RemoveStage();
        currentStage.GetComponent<Stage_BaseClass>().HidePreview();
        Destroy(currentStage);
        currentStage = Instantiate(DataContainer.DefaultCenter.listBoats.stageList[indexStage].prefab);
        currentStage.GetComponent<Stage_BaseClass>().InitStage(directionalLight);
        currentStage.GetComponent<Stage_BaseClass>().ShowPreview();

    }

    /// <summary>
    /// Setto lo stage in input come default e ristanzio il default stage (Ovviamente l'oggetto corrente verrà distrutto)
    /// </summary>
    /// <param name="indexStage"></param>
    public void SetDefaultStage(int indexStage) {
        // The choice is written to disk before the scene object is swapped.
        SaveManager.DefaultCenter.data.stageIndexSelected = indexStage;
        SaveManager.DefaultCenter.Save();

        currentStage.GetComponent<Stage_BaseClass>().RemoveStage();
        currentStage.GetComponent<Stage_BaseClass>().HidePreview();
        Destroy(currentStage);
        currentStage = Instantiate(DataContainer.DefaultCenter.listBoats.stageList[indexStage].prefab);
        currentStage.GetComponent<Stage_BaseClass>().InitStage(directionalLight);
        currentStage.GetComponent<Stage_BaseClass>().SetDefaultStage();

    }

    /// <summary>
    /// Spawns the saved stage again, for example to leave a preview.
    /// </summary>
    public void ResetDefaultStage() {
        SetDefaultStage(SaveManager.DefaultCenter.data.stageIndexSelected);
    }

    public void CheckUnlockStage() {
        for (int i = 0; i < DataContainer.DefaultCenter.listBoats.stageList.Count; i++) {
            // CheckUnlock is called on the prefab's component, not on a spawned instance.
            listStageUI[i].SetbtnSetInteractable(DataContainer.DefaultCenter.listBoats.stageList[i].prefab.GetComponent<Stage_BaseClass>().CheckUnlock(i));
        }
    }

}
