/*
 * Drives the boat shop: scrolling through boats, showing each one's model and text, buying a
 * random locked boat with points, and earning points by watching a rewarded video ad. A scroll
 * index of -1 is the chest view that offers the random buy, and 0 and up pick an entry in the boat
 * catalog. Start builds the list of locked boats from the save data, and Buy draws from that list
 * and shrinks it. EnableShop and DisableShop each destroy the displayed model and instantiate the
 * next one. Points and unlocks are written to the save data and saved right after each change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using AutoLocalization;

public class ShopManager : MonoBehaviour {
	/// <summary>
	/// Catalog indices of boats still locked, filled in Start and trimmed as Buy unlocks them.
	/// </summary>
	public List<int> boatsNotUnlocked = new List<int>();
	/// <summary>
	/// Index of the boat the player has selected, which DisableShop puts back on display.
	/// </summary>
	public int currentBoat;
	/// <summary>
	/// Scroll position in the shop: -1 for the chest view, otherwise a catalog index.
	/// </summary>
	public int currentIndexScroll;
	public Menu menu;
	public GameObject prefabChest;
	public Text txtTitle;
	public Text txtDescription;
	public Text txtPoints;
	public GameObject btnBuy;
	public GameObject btnSelect;
	public Button next;
	public Button back;
	public PopUpPage popup;
	public MessagePopUpPage messagePopUp;
	public UnlockPage unlockPage;
	public static ShopManager DefaultCenter;



	/// <summary>
	/// The first ShopManager constructed becomes the shared DefaultCenter, and later ones leave it
	/// as it is, since Unity's bool conversion is false only while no live instance is assigned.
	/// </summary>
	public ShopManager() {
		if (!DefaultCenter)
			DefaultCenter = this;
	}
	// Use this for initialization
	void Start () {
		currentBoat = SaveManager.DefaultCenter.data.BoatIndexSelected;

		// Starts at 1, so the boat at index 0 is never added to the locked list and can't be drawn
		// by Buy.
		for(int i=1; i<SaveManager.DefaultCenter.data.listBoats.Count; i++){
			if(SaveManager.DefaultCenter.data.listBoats[i].unlocked == false){
				boatsNotUnlocked.Add(SaveManager.DefaultCenter.data.listBoats[i].indexBoat);
			}
		}

	}
	/// <summary>
	/// Refreshes the shop for the given scroll position. The parameter shadows the field, so
	/// callers that move the scroll set the field first, as NextBoat and BackBoat do.
	/// </summary>
	public void EnableShop(int currentIndexScroll = -1){
		txtPoints.text = LanguageManager.instance.GetMeaning("points", LanguageSetterManager.DefaultCenter.language) + ": "+SaveManager.DefaultCenter.data.currentPoints+"p";

		// Removes the model on display before a new one is instantiated below.
		Destroy(GameSceneManager.DefaultCenter.currentBoat);
		// Example: with 5 boats, index 4 disables next because 4 < 4 fails, and index -1 disables
		// back.
		if(currentIndexScroll < DataContainer.DefaultCenter.listBoats.itemList.Count -1)
			next.interactable = true;
		else
			next.interactable = false;

		if(currentIndexScroll > -1)
			back.interactable = true;
		else
			back.interactable = false;


		if(currentIndexScroll>=0){
			btnBuy.SetActive(false);
			GameSceneManager.DefaultCenter.currentBoat = Instantiate(DataContainer.DefaultCenter.listBoats.itemList[currentIndexScroll].prefab);
			txtTitle.text = DataContainer.DefaultCenter.listBoats.itemList[currentIndexScroll].nameBoat;
			// Locked boats hide their description and can't be selected.
			if(SaveManager.DefaultCenter.data.listBoats[currentIndexScroll].unlocked == false){
				txtDescription.text = "?";
				btnSelect.SetActive(false);
			}else{
				txtDescription.text = LanguageManager.instance.GetMeaning(DataContainer.DefaultCenter.listBoats.itemList[currentIndexScroll].description, LanguageSetterManager.DefaultCenter.language);
				btnSelect.SetActive(true);
			}
		}else{
			// The chest view offers the random buy only while a locked boat remains.
			if(boatsNotUnlocked.Count > 0)
				btnBuy.SetActive(true);
			else
				btnBuy.SetActive(false);
			
			GameSceneManager.DefaultCenter.currentBoat = Instantiate(prefabChest);
			txtTitle.text = "";
			txtDescription.text = LanguageManager.instance.GetMeaning("use", LanguageSetterManager.DefaultCenter.language) + " " + DataContainer.DefaultCenter.listBoats.costRandomBuy + "p " + LanguageManager.instance.GetMeaning("for a new boat!", LanguageSetterManager.DefaultCenter.language);
			btnSelect.SetActive(false);
		}
	}
	/// <summary>
	/// Leaves the shop by putting the selected boat's model back on display and resetting the
	/// scroll to the chest view.
	/// </summary>
	public void DisableShop(){

		Destroy(GameSceneManager.DefaultCenter.currentBoat);
		GameSceneManager.DefaultCenter.currentBoat = Instantiate(DataContainer.DefaultCenter.listBoats.itemList[currentBoat].prefab);
		currentIndexScroll = -1;
	}
	public void NextBoat(){
		// Clamp keeps the index in -1..Count-1; with 5 boats, moving next from 4 stays at 4.
		currentIndexScroll = Mathf.Clamp(currentIndexScroll+1, -1, DataContainer.DefaultCenter.listBoats.itemList.Count-1);
		EnableShop(currentIndexScroll);
	}
	public void BackBoat(){
		currentIndexScroll = Mathf.Clamp(currentIndexScroll-1, -1, DataContainer.DefaultCenter.listBoats.itemList.Count-1);
		EnableShop(currentIndexScroll);
	}
	/// <summary>
	/// Makes the boat at the scroll position the selected one and saves it; btnSelect is shown only
	/// on an unlocked boat.
	/// </summary>
	public void SelectCurrentBoat(){
		currentBoat = currentIndexScroll;

		SaveManager.DefaultCenter.data.BoatIndexSelected = currentBoat;
		SaveManager.DefaultCenter.Save();
	}
	public void Buy(){
		// With too few points, the offer to earn points from a video opens instead of a purchase.
		if(SaveManager.DefaultCenter.data.currentPoints < DataContainer.DefaultCenter.listBoats.costRandomBuy){
			OpenPopUpNotEnoughPoints();
			return;
		}
		if(boatsNotUnlocked.Count == 0)
			return;
		btnBuy.SetActive(false);
		menu.HideCurrentPage();
		// Triggers the Unlocking animation on the displayed model.
		GameSceneManager.DefaultCenter.currentBoat.GetComponent<Animator>().SetTrigger("Unlocking");
		int indexRandomBoat = GetRandomBoatNotUnlocked();
		// Removing the drawn index keeps the same boat from being drawn twice.
		boatsNotUnlocked.Remove(indexRandomBoat); 
		// If the player is viewing the drawn boat, it becomes selectable at once.
		if(currentIndexScroll == indexRandomBoat){
			btnSelect.SetActive(true);
		}
		// The unlock page runs as a coroutine and gets this manager along with the boat's name,
		// translated description, model and index.
		StartCoroutine(unlockPage.ShowUnlockPage(DataContainer.DefaultCenter.listBoats.itemList[indexRandomBoat].nameBoat, LanguageManager.instance.GetMeaning(DataContainer.DefaultCenter.listBoats.itemList[indexRandomBoat].description, LanguageSetterManager.DefaultCenter.language), DataContainer.DefaultCenter.listBoats.itemList[indexRandomBoat].prefab, indexRandomBoat, this));
		// The drawn value is used as an index into both the save list and the catalog.
		SaveManager.DefaultCenter.data.listBoats[indexRandomBoat].unlocked = true;
		SaveManager.DefaultCenter.data.currentPoints = SaveManager.DefaultCenter.data.currentPoints - DataContainer.DefaultCenter.listBoats.costRandomBuy;
		// Called after the unlock is recorded and before Save, so the save written below includes
		// both.
		StagesManager.DefaultCenter.CheckUnlockStage();
		SaveManager.DefaultCenter.Save();
		txtPoints.text = LanguageManager.instance.GetMeaning("points", LanguageSetterManager.DefaultCenter.language) + ": "+SaveManager.DefaultCenter.data.currentPoints+"p";
	}
	public int GetRandomBoatNotUnlocked(){
		// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
		// Count-1; Buy returns early on an empty list before calling this.
		return boatsNotUnlocked[Random.Range(0, boatsNotUnlocked.Count)];
	}
	public void YesVideo(){
		AdsManager.DefaultCenter.ShowRewardedVideoAd((result) => CheckVideoRewardedCompleted(result));
	}

	/// <summary>
	/// Only a finished video uses up one of the day's videos and adds the prize points; any other
	/// result changes nothing.
	/// </summary>
	public void CheckVideoRewardedCompleted(ShowResult result){
		switch (result)
		{
		case ShowResult.Finished:
			SaveManager.DefaultCenter.data.numberDailyRewaredVideoLeft--;
			SaveManager.DefaultCenter.data.currentPoints = SaveManager.DefaultCenter.data.currentPoints + DataContainer.DefaultCenter.listBoats.prizePointsRewardedVideo;
			SaveManager.DefaultCenter.Save();
			txtPoints.text = LanguageManager.instance.GetMeaning("points", LanguageSetterManager.DefaultCenter.language) + ": "+SaveManager.DefaultCenter.data.currentPoints+"p";
			break;
		}
	}
	public void NoVideo(){
		Debug.Log("no");
	}
	public void OpenPopUpAddPoints(){
		// When no daily videos are left, only a message is shown and no ad is loaded.
		if(SaveManager.DefaultCenter.data.numberDailyRewaredVideoLeft <= 0){
			messagePopUp.ShowPopUp(LanguageManager.instance.GetMeaning("you have reached the maximum number of daily videos", LanguageSetterManager.DefaultCenter.language), null);

			return;
		}
		// Loads the ad before asking, then YesVideo or NoVideo runs on the player's answer.
		AdsManager.DefaultCenter.LoadRewardedVideoAd();
		popup.ShowPopUp(LanguageManager.instance.GetMeaning("Do you want watch a video to get", LanguageSetterManager.DefaultCenter.language)+ " "+ DataContainer.DefaultCenter.listBoats.prizePointsRewardedVideo+"p "+LanguageManager.instance.GetMeaning("free points?", LanguageSetterManager.DefaultCenter.language), YesVideo, NoVideo);
	}
	/// <summary>
	/// Same flow as OpenPopUpAddPoints, with a not-enough-points sentence placed before the offer.
	/// </summary>
	public void OpenPopUpNotEnoughPoints(){
		if(SaveManager.DefaultCenter.data.numberDailyRewaredVideoLeft <= 0){
			messagePopUp.ShowPopUp(LanguageManager.instance.GetMeaning("you have reached the maximum number of daily videos", LanguageSetterManager.DefaultCenter.language), null);
			return;
		}
		AdsManager.DefaultCenter.LoadRewardedVideoAd();
		popup.ShowPopUp(LanguageManager.instance.GetMeaning("You don't own enough points.", LanguageSetterManager.DefaultCenter.language)+LanguageManager.instance.GetMeaning("Do you want watch a video to get", LanguageSetterManager.DefaultCenter.language)+ " " + DataContainer.DefaultCenter.listBoats.prizePointsRewardedVideo+"p "+LanguageManager.instance.GetMeaning("free points?", LanguageSetterManager.DefaultCenter.language), YesVideo, NoVideo);
	}
}
