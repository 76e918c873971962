using UnityEngine;

public class RotationSky : MonoBehaviour
{

    public float speed = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns about its own up axis at speed degrees per second, whatever the frame rate.
        transform.Rotate(Vector3.up * Time.deltaTime * speed);
    }
}
