/*
 * Yes/no confirmation page. Either button pops this page, runs its own callback, then turns depth
 * of field off. The page itself is pushed with depth of field on.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpPage : Page
{
    public Menu menu;

    public Text txtDescription;

    public Button btnYes;

    public Button btnNo;

    public void ShowPopUp(string description, YesOrNoDelegate methodYes, YesOrNoDelegate methodNo)
    {
        txtDescription.text = description;
        // Both buttons are cleared so only this call's callbacks run.
        btnYes.onClick.RemoveAllListeners();
        btnNo.onClick.RemoveAllListeners();
        btnYes.onClick.AddListener(menu.ShowBackPage);
        btnNo.onClick.AddListener(menu.ShowBackPage);
        btnYes.onClick.AddListener(() => { methodYes(); });
        btnNo.onClick.AddListener(() => { methodNo(); });
        btnYes.onClick.AddListener(() => CameraEffectsManager.DefaultCenter.SetDepthOfField(false));
        btnNo.onClick.AddListener(() => CameraEffectsManager.DefaultCenter.SetDepthOfField(false));

        CameraEffectsManager.DefaultCenter.SetDepthOfField(true);
        menu.AddAndShowPage(this);
    }
}
