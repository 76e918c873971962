using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Menu : MonoBehaviour
{
    public Page initPage;

    /// <summary>
    /// The top of the stack is the page currently shown. The pages below it are hidden and are
    /// shown again by ShowBackPage.
    /// </summary>
    Stack stackPage = new Stack();

    private void Start()
    {
        stackPage = new Stack();

        if (initPage)
            AddAndShowPage(initPage);
    }
    /// <summary>
    /// Reset the stack page and show pages
    /// </summary>
    public void ResetAndShowPage(Page page)
    {
        // Peek on an empty Stack throws, so at least one page must already have been pushed.
        HideCurrentPage();
        stackPage.Clear();
        AddAndShowPage(page);
    }

    public void AddAndShowPage(Page page)
    {
        // The previous top is hidden before the push, so only the newest page is visible.
        if (stackPage.Count > 0)
            ((Page)stackPage.Peek()).HidePage();
        page.ShowPage();
        stackPage.Push(page);
    }

    public void ShowBackPage()
    {
        // With nothing to go back to, the menu falls back to the initial page.
        if (stackPage.Count == 0)
        {
            if (initPage)
                AddAndShowPage(initPage);
            return;
        }

        ((Page)stackPage.Pop()).HidePage();
        if (stackPage.Count > 0)
            ((Page)stackPage.Peek()).ShowPage();
        else
            ShowBackPage();
    }
    /// <summary>
    /// Hide current page but still in the stack page
    /// </summary>
    public void HideCurrentPage()
    {
        ((Page)stackPage.Peek()).HidePage();
    }
    /// <summary>
    /// Show current page if enter in this
    /// </summary>
    public void ShowCurrentPage()
    {
        ((Page)stackPage.Peek()).ShowPage();
    }
}
