/*
 * Runs a match from start to end: it spawns the selected boat, starts the stack game, shows score
 * and records, and then either continues, offers a second chance for a video, or ends. GameOver
 * lowers life by one, so with the default single life the first loss opens the second-chance popup
 * and a later loss opens the end page. Save adds the match to SaveManager data and writes it to
 * disk. ResetGame brings the scene back to the title page without reloading it. Quitting with the
 * back key needs two presses within two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AutoLocalization;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameSceneManager : MonoBehaviour {
    #region Singleton
    public static GameSceneManager DefaultCenter;

    public GameSceneManager() {
        if (!DefaultCenter) {
            DefaultCenter = this;
        }
    }
    #endregion

    public Text txtScore;
    public Text txtRecordScore;

    public PopUpPage popup;

    public Page titlePage;
    public EndGamePage endPage;
    public Menu menu;

    [HideInInspector]
    public GameObject currentBoat;

    [HideInInspector]
    public bool canVibrate = true;

    /// <summary>
    /// True only during the two-second window after a first back press.
    /// </summary>
    bool canQuit = false;

    public int score;
    public int distance;
    public int life = 1;

    public float multiplierScore = 1;

    void Start() {
        InstantiateCurrentBoat();

        // The record label reads saved records, so SaveManager data must already be loaded when
        // this Start runs.
        txtRecordScore.text = LanguageManager.instance.GetMeaning("record", LanguageSetterManager.DefaultCenter.language) + ": " + SaveManager.DefaultCenter.data.scoreRecord + "\n" + LanguageManager.instance.GetMeaning("distance", LanguageSetterManager.DefaultCenter.language) + ": " + SaveManager.DefaultCenter.data.distanceRecord;
    }

    private void Update() {
        if (Input.GetKeyDown("escape")) {
            Debug.Log("escape");
            if (canQuit) {
                Application.Quit();
            } else {
                StartCoroutine(CountDownCanQuit());
            }
        }
    }

    IEnumerator CountDownCanQuit() {
        canQuit = true;
        ToastMessage.DefaultCenter.showToastOnUiThread("Press back button again within 2 seconds to exit");
        yield return new WaitForSeconds(2);
        canQuit = false;
    }

    public void StartGame() {
        CameraEffectsManager.DefaultCenter.SetOffsetCamera(SaveManager.DefaultCenter.data.cameraAngolationIndexSelected);
        currentBoat.GetComponent<Boat_BaseController>().Power();

        StackController.DefaultCenter.StartStackGame();
    }

    /// <summary>
    /// Clones the prefab at the saved boat index, which must lie within the asset's item list.
    /// </summary>
    public GameObject InstantiateCurrentBoat() {
        return currentBoat = Instantiate(DataContainer.DefaultCenter.listBoats.itemList[SaveManager.DefaultCenter.data.BoatIndexSelected].prefab);
    }

    public void UpdateScore(int score, int distance) {
        txtScore.text = LanguageManager.instance.GetMeaning("score", LanguageSetterManager.DefaultCenter.language) + ": " + score + "\n" +
            LanguageManager.instance.GetMeaning("distance", LanguageSetterManager.DefaultCenter.language) + ": " + distance;

        this.score = score;
        this.distance = distance;
    }

    /// <summary>
    /// Worked example with life at 1. The first call gives 0 and opens the popup. A finished video
    /// drops life to -1 and play goes on. The next call gives -2 and shows the end page. The life
    /// &gt; 0 branch runs only when life starts above 1.
    /// </summary>
    public void GameOver() {
        life--;
        if (life > 0) {
            StackController.DefaultCenter.ResetLastStackAndContinue();//Reset visivo
        } else if (life == 0) {//SecondTime
            OpenPopUpSecondChance();
        } else {//il valore è minore di 0: VERO GAMEOVER
            ShowEndGamePage();
        }
    }

    public void ShowEndGamePage() {
        CameraEffectsManager.DefaultCenter.SetOffsetCamera(0);
        endPage.SetEndGamePage(score, distance);
        menu.ResetAndShowPage(endPage);
        Save();
    }

    public void YesVideo() {
        AdsManager.DefaultCenter.ShowNewLifeAd(CheckVideoNewLifeCompleted);
    }

    /// <summary>
    /// Any result other than Finished, Skipped included, ends the game.
    /// </summary>
    public void CheckVideoNewLifeCompleted(ShowResult result) {
        if (result == ShowResult.Finished) {
            life--;
            StackController.DefaultCenter.ResetLastStackAndContinue();
        } else {
            ShowEndGamePage();
        }
    }

    public void NoVideo() {
        Save();
        ResetGame();
    }

    /// <summary>
    /// Points earned are score times multiplierScore, cut to an integer: a score of 45 at 1.5 adds
    /// 67. Records change only when beaten.
    /// </summary>
    public void Save() {
        SaveManager.DefaultCenter.data.currentPoints += (int)(score * multiplierScore);

        if (score > SaveManager.DefaultCenter.data.scoreRecord)
            SaveManager.DefaultCenter.data.scoreRecord = score;

        if (distance > SaveManager.DefaultCenter.data.distanceRecord)
            SaveManager.DefaultCenter.data.distanceRecord = distance;

        // Stage unlock buttons are refreshed before the data is written.
        StagesManager.DefaultCenter.CheckUnlockStage();
        SaveManager.DefaultCenter.Save();
    }

    public void ResetGame() {

        // Counts this finished match toward the next default ad.
        AdsManager.DefaultCenter.ShowDefaultADS();

        txtRecordScore.text = LanguageManager.instance.GetMeaning("record", LanguageSetterManager.DefaultCenter.language) + ": " + SaveManager.DefaultCenter.data.scoreRecord + "\n" + LanguageManager.instance.GetMeaning("distance", LanguageSetterManager.DefaultCenter.language) + ": " + SaveManager.DefaultCenter.data.distanceRecord;
        score = 0;
        life = 1;

        StackController.DefaultCenter.ResetAllStack();

        //restart parziale della scena
        currentBoat.GetComponent<Boat_BaseController>().ResetStateNoPower();

        menu.ResetAndShowPage(titlePage);

    }

    /// <summary>
    /// The readiness result of LoadNewLifeAd is not used. The popup is offered whenever a network
    /// is reachable, with Yes going to the video and No to the end page; without a network the game
    /// ends at once.
    /// </summary>
    public void OpenPopUpSecondChance() {
        AdsManager.DefaultCenter.LoadNewLifeAd();
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            popup.ShowPopUp(LanguageManager.instance.GetMeaning("your current score is", LanguageSetterManager.DefaultCenter.language) + " " + score + ". " + LanguageManager.instance.GetMeaning("do you want watch a video to get a second chance?", LanguageSetterManager.DefaultCenter.language), YesVideo, ShowEndGamePage);
        } else {
            ShowEndGamePage();
        }
    }


}
