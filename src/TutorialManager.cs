/*
 * Shows a step-by-step tutorial popup on the first play, with next and back moving through the
 * list of steps. Each step supplies a translated message, a sprite and two icons.
 */
using UnityEngine;
using AutoLocalization;

public class TutorialManager : MonoBehaviour {

	public TutorialPage tutorialPage;
	public int currentStep;
	public Step[] listSteps;

	// Use this for initialization
	void Start () {
		// The flag is cleared and saved before opening, so the tutorial opens by itself only once.
		if(SaveManager.DefaultCenter.data.firstTimePlay){
			SaveManager.DefaultCenter.data.firstTimePlay = false;
			SaveManager.DefaultCenter.Save();
			OpenTutorialPage();
		}
	}
	public void OpenTutorialPage(){
		currentStep = 0;
		// Needs at least one step; the counter reads like 1/5, and the first message gets " Boat
		// Sky!" appended.
		tutorialPage.ShowPopUp(LanguageManager.instance.GetMeaning(listSteps[0].message, LanguageSetterManager.DefaultCenter.language) + " Boat Sky!", (currentStep+1)+"/"+(listSteps.Length), listSteps[0].sprite, listSteps[0].tapIcon, listSteps[0].wrongIcon, NextStep, BackStep);
	}
	public void ShowStepOnPage(){
		// Step 0 gets the same appended text as in OpenTutorialPage.
		if(!(currentStep == 0))
		tutorialPage.ShowStep(LanguageManager.instance.GetMeaning(listSteps[currentStep].message, LanguageSetterManager.DefaultCenter.language), (currentStep+1)+"/"+(listSteps.Length), listSteps[currentStep].sprite, listSteps[currentStep].tapIcon, listSteps[currentStep].wrongIcon);
		else
			tutorialPage.ShowStep(LanguageManager.instance.GetMeaning(listSteps[currentStep].message, LanguageSetterManager.DefaultCenter.language) + " Boat Sky!", (currentStep+1)+"/"+(listSteps.Length), listSteps[currentStep].sprite, listSteps[currentStep].tapIcon, listSteps[currentStep].wrongIcon);
	}
	public void NextStep(){
		// Clamped to the last step; with 5 steps, next on step 4 shows step 4 again.
		currentStep = Mathf.Clamp(currentStep+1, 0, listSteps.Length-1);
		ShowStepOnPage();
	}
	public void BackStep(){
		currentStep = Mathf.Clamp(currentStep-1, 0, listSteps.Length-1);
		ShowStepOnPage();
	}
}
