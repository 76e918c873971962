/*
 * Shows a cancellable loading message as a page on the menu stack and blurs the camera while it is
 * up. It tracks whether it is visible so other code can close it. Cancel pops the page, runs the
 * caller's cancel callbacks in order, then clears depth of field.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPage : Page
{
    public Menu menu;

    public Text txtMessage;
    public Button btnCancel;

    private bool isOpen;

    public void ShowLoadingPage(string message, YesOrNoDelegate methodCancel)
    {
        txtMessage.text = message;
        // Listeners are cleared first so callbacks from an earlier show do not fire again.
        btnCancel.onClick.RemoveAllListeners();
        btnCancel.onClick.AddListener(menu.ShowBackPage);
        btnCancel.onClick.AddListener(() => { methodCancel(); });
        btnCancel.onClick.AddListener(() => CameraEffectsManager.DefaultCenter.SetDepthOfField(false));

        CameraEffectsManager.DefaultCenter.SetDepthOfField(true);
        menu.AddAndShowPage(this);
    }

    public void ShowLoadingPage(string message, YesOrNoDelegate methodCancel, YesOrNoDelegate extraMethodCancel)
    {
        txtMessage.text = message;
        btnCancel.onClick.RemoveAllListeners();
        btnCancel.onClick.AddListener(menu.ShowBackPage);
        btnCancel.onClick.AddListener(() => { methodCancel(); });
        btnCancel.onClick.AddListener(() => { extraMethodCancel(); });
        btnCancel.onClick.AddListener(() => CameraEffectsManager.DefaultCenter.SetDepthOfField(false));


        CameraEffectsManager.DefaultCenter.SetDepthOfField(true);
        menu.AddAndShowPage(this);
    }

    public override void ShowPage()
    {
        base.ShowPage();
        isOpen = true;
    }

    public override void HidePage()
    {
        base.HidePage();
        isOpen = false;
    }

    public void CloseIfIsOpen()
    {
        // The flag stops a hidden loading page from popping whatever other page is on top of the
        // stack.
        if (isOpen)
            menu.ShowBackPage();
    }
}
