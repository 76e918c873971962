/*
 * Opens the URL set in the inspector when urlLinkOrWeb is called.
 */
using UnityEngine;

public class LaunchURL : MonoBehaviour
{
    public string URL;
    public void urlLinkOrWeb()
    {
        Application.OpenURL(URL);
    }
}
