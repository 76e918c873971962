/*
 * Deactivates its object three seconds after AutoDestroy runs; disabling it earlier cancels the
 * pending deactivation.
 */
using UnityEngine;

public class PoolObj : MonoBehaviour
{
    private void AutoDestroy()
    {
        Invoke("Destroy", 3f);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    private void Destroy()
    {
        gameObject.SetActive(false);
    }
}
