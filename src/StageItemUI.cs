/*
 * Sets up one stage entry: title, the preview and set labels (each written to its normal and
 * highlighted text), the requirements tooltip, and buttons that pass the stage index to the given
 * callbacks.
 */
using UnityEngine;
using UnityEngine.UI;


public class StageItemUI : MonoBehaviour
{
    public Text txtTitle;

    public Button btnPreview;
    public Button btnSet;

    public Text txtPreview;
    public Text txtHighPreview;

    public Text txtSet;
    public Text txtHighSet;

    public GameObject toolTip;
    public Text txtToolTip;

    public void SetItemUI(string title, string preview, string set, string messageRequirements, int indexStage, bool isSetInteractable, stageDelegate previewMethod, stageDelegate setMethod)
    {

        txtTitle.text = title;
        txtPreview.text = txtHighPreview.text = preview;
        txtSet.text = txtHighSet.text = set;
        txtToolTip.text = messageRequirements;

        SetbtnSetInteractable(isSetInteractable);

        btnPreview.onClick.AddListener(() => { previewMethod(indexStage); });
        btnSet.onClick.AddListener(() => { setMethod(indexStage); });
    }

    public void SetbtnSetInteractable(bool isSetInteractable)
    {

        btnSet.interactable = isSetInteractable;
        // The requirements tooltip shows only while the set button is disabled.
        toolTip.SetActive(!isSetInteractable);
    }
}
