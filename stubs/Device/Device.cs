// Stand-ins for the sea renderer's Waves script and the phone's vibration and toast plug-ins:
// plain state, and one console line for each vibration and toast.
using UnityEngine;

/// <summary>The sea's wave effect around its target; it renders nothing here.</summary>
public class Waves : MonoBehaviour
{
    public Transform target;
}

public static class Vibration
{
    public static void Vibrate(long milliseconds) => Engine.Print("vibrate: " + milliseconds + " ms");
}

public class ToastMessage : MonoBehaviour
{
    public static ToastMessage DefaultCenter;

    public ToastMessage()
    {
        if (!DefaultCenter) DefaultCenter = this;
    }

    public void showToastOnUiThread(string toastString) => Engine.Print("toast: " + toastString);
}
