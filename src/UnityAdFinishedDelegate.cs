/*
 * Callback signature receiving the Unity Ads ShowResult, such as finished, skipped or failed.
 */
using UnityEngine.Advertisements;
public delegate void UnityAdFinishedDelegate(ShowResult result);
