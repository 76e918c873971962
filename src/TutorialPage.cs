/*
 * Tutorial page that shows one step at a time. ShowPopUp wires the buttons and pushes the page.
 * ShowStep only swaps the tip, counter, image and icon animations, so callers can move between
 * steps without pushing the page again. Next and back just run their callbacks; only close pops
 * the page and clears depth of field.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPage : Page
{
    public Menu menu;

    public Text txtTips;
    public Text txtCounterSteps;

    public Image imgStep;

    public GameObject TapAnimation;
    public GameObject WrongAnimation;

    public Button btnNext;
    public Button btnBack;
    public Button btnClose;

    public void ShowPopUp(string tip, string counterSteps, Sprite spriteStep, bool tapIcon, bool wrongIcon, YesOrNoDelegate methodNext, YesOrNoDelegate methodBack)
    {
        ShowStep(tip, counterSteps, spriteStep, tapIcon, wrongIcon);
        btnClose.onClick.RemoveAllListeners();
        btnNext.onClick.RemoveAllListeners();
        btnBack.onClick.RemoveAllListeners();

        btnClose.onClick.AddListener(menu.ShowBackPage);
        btnClose.onClick.AddListener(() => CameraEffectsManager.DefaultCenter.SetDepthOfField(false));
        btnNext.onClick.AddListener(() => { methodNext(); });
        btnBack.onClick.AddListener(() => { methodBack(); });

        CameraEffectsManager.DefaultCenter.SetDepthOfField(true);
        menu.AddAndShowPage(this);
    }

    public void ShowStep(string tip, string counterSteps, Sprite spriteStep, bool tapIcon, bool wrongIcon)
    {
        txtTips.text = tip;
        txtCounterSteps.text = counterSteps;
        imgStep.GetComponent<Image>().sprite = spriteStep;
        TapAnimation.SetActive(tapIcon);
        WrongAnimation.SetActive(wrongIcon);
    }

    public override void HidePage()
    {
        base.HidePage();
        // The icon animations are switched off on hide so they do not carry over to the next show.
        TapAnimation.SetActive(false);
        WrongAnimation.SetActive(false);
    }
}
