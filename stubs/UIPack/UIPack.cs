// Stand-in for the UI pack's controls (SwitchAnim, ProgressBar, ModalDialog): plain working
// widgets; the dialog is one console line.
using UnityEngine;
using UnityEngine.Events;

/// <summary>An on/off switch: a click flips it and fires onValueChanged; setting isOn fires nothing.</summary>
public class SwitchAnim : MonoBehaviour
{
    public bool isOn;
    public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

    public void Click()
    {
        isOn = !isOn;
        onValueChanged.Invoke(isOn);
    }
}

/// <summary>A running bar: currentPercent goes from 0 to 100 at speed percent a second, then again.</summary>
public class ProgressBar : MonoBehaviour
{
    public float currentPercent;
    public float speed = 50;

    void Update()
    {
        currentPercent += speed * Time.deltaTime;
        if (currentPercent > 100) currentPercent = 0;
    }
}

public class ModalDialog : MonoBehaviour
{
    public static ModalDialog Instance;

    public ModalDialog()
    {
        if (!Instance) Instance = this;
    }

    public void Show(string title, string message, bool closeButton) => Engine.Print("dialog: " + title + ": " + message);
}
