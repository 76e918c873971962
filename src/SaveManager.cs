/*
 * Keeps the player's lasting progress and settings in one PlayerData object, saved under a single
 * key with SaveGameFree encoding on. Awake loads it and builds defaults when nothing is stored. It
 * also restores the daily rewarded-video allowance when the calendar day has changed, and pads the
 * boat and stage lists to the asset's counts. Other scripts change data in place and call Save to
 * write it.
 */
using System.Collections.Generic;
using UnityEngine;
using BayatGames.SaveGameFree;
using System;

public class SaveManager : MonoBehaviour {

    public PlayerData data;

    public SaveManager() {
        if (!defaultCenter) {
            defaultCenter = this;
        }
    }


    private static SaveManager defaultCenter;

    /// <summary>
    /// Creates the component on a new object when no instance exists yet; that component's
    /// constructor claims the field as well.
    /// </summary>
    public static SaveManager DefaultCenter {
        get {
            if (!defaultCenter) {
                defaultCenter = new GameObject("Default Save Center").AddComponent<SaveManager>();
            }

            return defaultCenter;
        }
    }

    void Awake () {
        // The day's number since year 1, so that the same day of a later month counts as a new day.
        int today = (DateTime.Now.Date - DateTime.MinValue).Days;

        // Encoding is switched on before Load so that reading and writing use the same format.
        SaveGame.Encode = true;
        Load();

        if (data == null) {
            data = new PlayerData();

            data.firstTimePlay = true;
            data.vibrationEnabled = true;
            data.daySave = today;
            data.cameraAngolationIndexSelected = 1;
            data.numberDailyRewaredVideoLeft = DataContainer.DefaultCenter.listBoats.numberDailyRewaredVideo;
            Save();
        } else if (data.daySave != today) {
            data.daySave = today;
            data.numberDailyRewaredVideoLeft = DataContainer.DefaultCenter.listBoats.numberDailyRewaredVideo;
        }
        CheckSaveDataWithAsset();
    }

    public void CheckSaveDataWithAsset() {
        // Both loops start at the saved count, so existing entries keep their state and only new
        // asset items are appended, locked. With 3 saved boats and 5 in the asset, indexes 3 and 4
        // are added.
        for (int i = data.listBoats.Count; i < DataContainer.DefaultCenter.listBoats.itemList.Count; i++) {
            data.listBoats.Add(new BoatIntoData(i, false));
        }

        for (int i = data.listStage.Count; i < DataContainer.DefaultCenter.listBoats.stageList.Count; i++) {
            data.listStage.Add(new StageData(i, false));
        }

        // The first boat and the first stage are always unlocked, so both asset lists need at
        // least one entry.
        data.listBoats[0].unlocked = true;
        data.listStage[0].unlocked = true;
    }

    /// <summary>
    /// Writes the null data, then reruns Awake, which reloads and rebuilds defaults when the loaded
    /// value is null.
    /// </summary>
    public void ResetSave() {
        data = null;
        Save();
        Awake();
    }

    public void Save() {
        SaveGame.Save<PlayerData>("playerData", data);
        Debug.Log("Save Complete!");
    }

    public void Load() {
        data = SaveGame.Load<PlayerData>("playerData");
        Debug.Log("Load Complete!");
    }

}

/// <summary>
/// SaveGame serializes this object whole. Its lists start empty and CheckSaveDataWithAsset pads
/// them.
/// </summary>
[System.Serializable]
public class PlayerData {
    public int BoatIndexSelected;
    public int stageIndexSelected;
    public int cameraAngolationIndexSelected;

    public List<BoatIntoData> listBoats = new List<BoatIntoData>();
    public List<StageData> listStage = new List<StageData>();

    public int currentPoints;
    public int scoreRecord;
    public int distanceRecord;

    public bool bloomEnabled;
    public bool motionBlurEnabled;
    public bool vibrationEnabled;
    public float masterVolume;
    public float musicVolume;
    public float effectsVolume;
    public bool firstTimePlay;
    /// <summary>
    /// Day number from Awake, used to decide when the daily rewarded-video allowance resets.
    /// </summary>
    public int daySave;
    public int numberDailyRewaredVideoLeft;
}

[System.Serializable]
public class BoatIntoData {

    public int indexBoat;
    public bool unlocked;

    public BoatIntoData(int indexBoat, bool unlocked) {
        this.indexBoat = indexBoat;
        this.unlocked = unlocked;
    }

}

[System.Serializable]
public class StageData {
    public int indexStage;
    public bool unlocked;

    public StageData(int indexStage, bool unlocked) {
        this.indexStage = indexStage;
        this.unlocked = unlocked;
    }
}
