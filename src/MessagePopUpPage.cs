using UnityEngine;
using UnityEngine.UI;

public class MessagePopUpPage : Page
{
    public Menu menu;

    public Text txtDescription;

    public Button btnClose;

    public void ShowPopUp(string description, CloseDelegate methodClose)
    {
        txtDescription.text = description;
        // Listeners are rebuilt on every show. Closing pops this page, runs methodClose when one
        // is given, then turns depth of field off.
        btnClose.onClick.RemoveAllListeners();
        btnClose.onClick.AddListener(menu.ShowBackPage);
        btnClose.onClick.AddListener(() => { methodClose?.Invoke(); });
        btnClose.onClick.AddListener(() => CameraEffectsManager.DefaultCenter.SetDepthOfField(false));

        CameraEffectsManager.DefaultCenter.SetDepthOfField(true);
        menu.AddAndShowPage(this);
    }
}
