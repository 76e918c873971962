/*
 * Base behaviour for a player boat: subclasses supply Power and ResetStateNoPower, while this
 * class moves the boat with DOTween. GoToPosition glides it along a curved path to each new tile,
 * GameOver plays a sinking animation from the latest target, and ResetBoat stops that animation
 * and puts the boat back at the origin. newPos holds the latest target and is shared by all three.
 */
using DG.Tweening;
using UnityEngine;

public abstract class Boat_BaseController : MonoBehaviour
{
    public GameObject NightMode;

    private Vector3 newPos = Vector3.zero;
    private Sequence mySequence;

    private const float timeToMove = 1f;
    private bool gameOver;

    public abstract void Power();

    public abstract void ResetStateNoPower();

    public void SetNightMode(bool val)
    {
        NightMode.SetActive(val);
    }

    void Start()
    {
        // Seeds the target with the spawn position, so a GameOver before any move sinks from here.
        newPos = transform.position;
        if (StagesManager.DefaultCenter.isLightBoatOn)
        {
            SetNightMode(true);
        }
    }

    public void GoToPosition(Vector3 position)
    {
        // Finishes any running tween at its end, so the new path starts from the previous target
        // and not from mid-flight.
        transform.DOComplete();
        newPos = position;

        // The control point is 7.5 units behind the target at water level; for example, target
        // (3,0,30) gives (3,0,22.5), so the path curves in from behind.
        Vector3 posCtrlp = new Vector3(position.x, 0, position.z - 7.5f);

        Vector3[] path = new Vector3[] { posCtrlp , position };

        transform.DOPath(path, timeToMove, PathType.CatmullRom, PathMode.Full3D, 10).SetLookAt(0.1f);

    }

    public void GameOver()
    {
        transform.DOComplete();

        Vector3 posCtlp = new Vector3(newPos.x, 0, newPos.z + 7.5f);
        newPos = new Vector3(newPos.x, -100, newPos.z + 7.5f);

        float fakeTimeToMove = 0.5f;

        // The boat glides 7.5 units forward in 0.5 seconds, then drops to y -100 over 3 seconds,
        // easing in, while turning to face the drop.
        mySequence = DOTween.Sequence();
        mySequence.Append(transform.DOMove(posCtlp, fakeTimeToMove).SetEase(Ease.Linear));
        mySequence.Join(transform.DOLookAt(posCtlp, fakeTimeToMove).SetEase(Ease.Linear));
        mySequence.Append(transform.DOMove(newPos, timeToMove * 3).SetEase(Ease.InQuad));
        mySequence.Join(transform.DOLookAt(newPos, timeToMove * 0.5f).SetEase(Ease.InQuad));
        mySequence.OnComplete(DebugGameOver);
        mySequence.Play();

    }

    public void ResetBoat()
    {
        mySequence.Kill();

        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;

        newPos = Vector3.zero;
    }

    void DebugGameOver()
    {
        Debug.Log("GameOver");
    }

}
