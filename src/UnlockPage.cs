/*
 * After a 1.4 second wait, shows an unlock page with a copy of the unlocked object and blurs the
 * camera. Closing pops the page, clears depth of field, hides the animation and reopens the shop
 * scrolled to the unlocked boat's index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockPage : Page
{
    public Menu menu;

    public Text txtTitle;
    public Text txtDescription;

    public Button btnClose;

    public GameObject unlockAnimation;
    public Transform containerUnlockAnimation;

    public IEnumerator ShowUnlockPage(string title, string description, GameObject objUnlocked, int indexBoatUnlocked, ShopManager shop)
    {
        // This method must be started as a coroutine; calling it directly runs none of its body.
        yield return new WaitForSeconds(1.4f);
        txtDescription.text = description;
        btnClose.onClick.RemoveAllListeners();
        btnClose.onClick.AddListener(menu.ShowBackPage);
        btnClose.onClick.AddListener(() => CameraEffectsManager.DefaultCenter.SetDepthOfField(false));
        btnClose.onClick.AddListener(() => unlockAnimation.SetActive(false));

        btnClose.onClick.AddListener(() =>
        {
            shop.currentIndexScroll = indexBoatUnlocked;
            shop.EnableShop(indexBoatUnlocked);
        });

        // Earlier copies in the container are destroyed so only the new one shows.
        foreach (Transform r in containerUnlockAnimation)
            Destroy(r.gameObject);

        Instantiate(objUnlocked, containerUnlockAnimation);

        txtTitle.text = title;
        txtDescription.text = description;

        CameraEffectsManager.DefaultCenter.SetDepthOfField(true);
        unlockAnimation.SetActive(true);
        CameraEffectsManager.DefaultCenter.SetDepthOfField(true);
        menu.AddAndShowPage(this);
    }
}
