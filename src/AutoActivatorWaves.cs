/*
 * Each frame casts a 50-unit ray along this object's local down axis, enables the Waves component
 * found under the hit object and aims it at this transform, and disables the one it held before
 * when the hit changes or the ray misses.
 */
using UnityEngine;

public class AutoActivatorWaves : MonoBehaviour {

    private Waves wavesScript;

    void Update ()
    {
        RaycastHit _hit;
        if (!Physics.Raycast (transform.position, transform.TransformDirection (-Vector3.up), out _hit, 50))
        {
            if (wavesScript && wavesScript.enabled)
            {
                wavesScript.enabled = false;
                wavesScript = null;
            }

            return;
        }

        Waves _newScript = _hit.transform.GetComponentInChildren<Waves> ();
        if (wavesScript != _newScript)
        {
            if (wavesScript)
            {
                wavesScript.enabled = false;
            }
                
            wavesScript = _newScript;
            if (wavesScript)
            {
                wavesScript.enabled = true;
                wavesScript.target = transform;
            }
        }
    }
}
