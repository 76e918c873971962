/*
 * Page that makes its button clickable while shown and unclickable while hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableButtonPage : Page {
	public Button btn;


	public override void ShowPage(){
		btn.interactable = true;
		base.ShowPage();
	}
	public override void HidePage(){
		btn.interactable = false;
		base.HidePage();
	}
		
}
