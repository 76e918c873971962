/*
 * Serializable data for one tutorial step: image, message and which icon animations to show.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Step
{
	public Sprite sprite;
	public string message;
	public bool tapIcon;
	public bool wrongIcon;
}
