/*
 * Counts finished matches and plays a Unity Ads video every few matches, and shows rewarded and
 * new-life videos when asked. Start reads the match interval from DataContainer, initializes the
 * Advertisement API and queries the default placement. ShowDefaultADS lowers a shared countdown
 * and, at zero, starts a coroutine that checks four times a second until the video placement is
 * ready. The rewarded and new-life paths put the caller's callback into ShowOptions and wait in
 * WaitForAd. Meanwhile the loading page is shown, and cancelling it stops all coroutines on this
 * component and reports Skipped to the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using UnityEngine.SceneManagement;
using AutoLocalization;

public class AdsManager : MonoBehaviour {

    public static AdsManager DefaultCenter;

    /// <summary>
    /// Runs when Unity constructs the component. The first instance becomes DefaultCenter and later
    /// ones leave it alone, because the Unity object test is false only for a null or destroyed
    /// object.
    /// </summary>
    public AdsManager() {
        if (!DefaultCenter) {
            DefaultCenter = this;
        }
    }

    //Show Unity Ads per avere revenue dagli sviluppatori
    public int countDownToShowADS = 3;
    /// <summary>
    /// Matches left before the next default ad; it is reset to countDownToShowADS after each ad.
    /// </summary>
    public int currentCountDown;

	// Get your own IDs by registering your game at:
	// https://unityads.unity3d.com
	private string gameId = "YOUR_GAME_ID";

	private string placementVideoId = "video";
    private string placementRewardedVideoId = "rewardedVideo";
    
	private string placementNewLife = "newlife";

    public Menu menu;
    public LoadingPage loadingPage;

    bool testMode = false;

    void Start () {
        countDownToShowADS = DataContainer.DefaultCenter.listBoats.numberMatchesToShowAds;

        currentCountDown = countDownToShowADS;

        Advertisement.Initialize(gameId, testMode);

        LoadDefaultAd();

    }

    public void ShowUnityAd() {
        StartCoroutine(ShowUnityAdWhenReady());
    }

    /// <summary>
    /// Has no time limit, so the ad plays as soon as the placement becomes ready.
    /// </summary>
    IEnumerator ShowUnityAdWhenReady() {
        while (!Advertisement.IsReady(placementVideoId))
            yield return new WaitForSeconds(0.25f);

        Advertisement.Show(placementVideoId);
    }

    //Used for Unity Add
    public void LoadDefaultAd() {
        Advertisement.IsReady(placementVideoId);
    }

    /// <summary>
    /// Replay your add 
    /// </summary>
    public void LoadRewardedVideoAd() {
        Advertisement.IsReady(placementRewardedVideoId);
    }

    /// <summary>
    /// Your add already play
    /// </summary>
    public bool LoadNewLifeAd() {
        return Advertisement.IsReady(placementNewLife);
    }

    /// <summary>
    /// SetUpReplayAdd
    /// </summary>
    /// <param name="unityAdFinished"></param>
    public void ShowRewardedVideoAd(Action<ShowResult> unityAdFinished) {
        ShowOptions options = new ShowOptions();
        options.resultCallback = unityAdFinished;
        StartCoroutine(WaitForAd(placementRewardedVideoId, options));
    }

    /// <summary>
    /// SetUpNewLifeAdd
    /// </summary>
    /// <param name="unityAdFinished"></param>
    public void ShowNewLifeAd(Action<ShowResult> unityAdFinished) {
        ShowOptions options = new ShowOptions();
        options.resultCallback = unityAdFinished;
        StartCoroutine(WaitForAd(placementNewLife, options));
    }

    IEnumerator WaitForAd(string placementId, ShowOptions options) {
        // The loading page opens only if the placement is not ready yet. Its cancel action stops
        // every coroutine on this component, this one included, and reports Skipped so the
        // caller's flow can go on.
        if (!Advertisement.IsReady(placementId))
            loadingPage.ShowLoadingPage(LanguageManager.instance.GetMeaning("loading ads... ", LanguageSetterManager.DefaultCenter.language), StopAllCoroutines, () => options.resultCallback(ShowResult.Skipped));
        // Checks once per frame, unlike the quarter-second wait of the default ad.
        while (!Advertisement.IsReady(placementId))
            yield return null;

        loadingPage.CloseIfIsOpen();
        Advertisement.Show(placementId, options);
    }

    /// <summary>
    /// With countDownToShowADS at 3, the first two calls bring the counter to 2 and 1. The third
    /// reaches 0, shows an ad and resets the counter to 3.
    /// </summary>
    public void ShowDefaultADS() {
        currentCountDown--;

        if (currentCountDown <= 0) {
            ShowUnityAd();
            currentCountDown = countDownToShowADS;
        }

    }
}
