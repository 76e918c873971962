/*
 * Moves this object to a point a fixed distance along the ray from camParticle through the first
 * touch, starting both particle systems when the touch begins and stopping only the trail when it
 * ends.
 */
using UnityEngine;
using TouchPhase = UnityEngine.TouchPhase;

public class FollowPointer : MonoBehaviour {

    public Camera camParticle;
    public float distance = 10;
    public ParticleSystem particleTrail;
    public ParticleSystem particleClick;
    Ray r;
    Vector3 pos;

    void Update()
    {
        if (Input.touchCount == 0) {
            return;
        }
        
        r = camParticle.ScreenPointToRay(Input.GetTouch(0).position);

        if (Input.GetTouch(0).phase == TouchPhase.Began) {
            particleTrail.Play();
            particleClick.Play();
        } else if (Input.GetTouch(0).phase == TouchPhase.Ended) {
            particleTrail.Stop();
        }

        pos = r.GetPoint(distance);

        transform.position = pos;
    }
}
