/*
 * Runs the stacking game. A new tile slides side to side ahead of the current one, and each touch
 * drops it. A drop near the centre snaps into line, scores 2 or 4 and may widen the tile.
 * Otherwise the overhang is cut off as a falling chunk, the tile shrinks and scores 1, and a tile
 * that is too narrow ends the game. Tiles come from NewObjectPoolerScript as children of this
 * object and are tracked in a queue that hides the oldest. StartStackGame must run before Update
 * acts, because it sets player, currentTile and newTile.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PersonalScripts;
using UnityEngine;

public class StackController : MonoBehaviour
{
    /// <summary>
    /// Set in the constructor by the first instance; later instances leave it as it is.
    /// </summary>
    public static StackController DefaultCenter;

    public GameObject prefabPerfectMatch;
    public GameObject prefabNewRecord;
    public GameObject prefabScoreText;

    public AudioClip powerup;
    public AudioClip lose;
    public AudioClip cutTile;
    public AudioClip newrecord;
    public AudioSource globalAudioSource;

    public CameraFollow cameraFollow;

    /// <summary>
    /// Active tiles in placement order; GoNext dequeues and hides the oldest.
    /// </summary>
    private Queue myQueue = new Queue();

    private Boat_BaseController player;
    private int currentScore;
    private int currentDistance;

    private GameObject instaceNewRecord;
    private AudioSource audioSourcePowerUp;

    private Transform currentTile;
    private Transform newTile;
    private Vector3 borderRight;
    private Vector3 borderLeft;

    /// <summary>
    /// Slide position of the new tile, from -1 to 1: 0 is aligned with the current tile and ±1 are
    /// the extremes.
    /// </summary>
    private float tileTransition;
    public float tileSpeed = 1.8f;
    public float tileSpeedDirection = 1;

    private bool sideSelector;
    /// <summary>
    /// Widest tile scale on x. World width is scale times DiameterTile, so 2 gives 30 units.
    /// </summary>
    [HideInInspector] public float maxSize = 2;
    [HideInInspector] public float scaleGrowX = 0.2f;
    public int minToGrowTile = 2;
    /// <summary>
    /// Perfect drops since the last cut; once it reaches minToGrowTile, each further perfect drop
    /// widens the tile.
    /// </summary>
    private int countToGrowTile;
    /// <summary>
    /// World width of the current tile, which the new tile copies; CreateTile sets it.
    /// </summary>
    private float diameterNewAndCurrentTile;
    private float currentSizeX;
    /// <summary>
    /// The new tile's x on the previous frame, used to see whether it crossed the current tile's
    /// centre between frames.
    /// </summary>
    private float oldPosXnewTile;

    private float forceRotationRubble = 1000;
    private const float DistanceTileZ = 15;
    private const float DiameterTile = 15;
    private const float DurationGoTo = 1;
    private const float minDistanceBorderX = 0.8f;
    private const float MaxTileSpeed = 2;
    private const float minTileSpeed = 1;
    private const float increaserTileSpeed = 0.015f;
    private float distanceMovementExtremity;
    public bool isGameStarted;

    public StackController()
    {
        if (!DefaultCenter)
        {
            DefaultCenter = this;
        }
    }

    void Start()
    {
        // Places the starting tile at the origin with unit scale; StartStackGame later queues it.
        InstantiateChunck(Vector3.zero, Quaternion.identity, Vector3.one, transform);

    }

    public void Vibrate(long milliseconds)
    {
        if (SaveManager.DefaultCenter.data.vibrationEnabled)
        {
            Vibration.Vibrate(milliseconds);
        }
    }

    public void StartStackGame()
    {
        cameraFollow.setTarget(GameSceneManager.DefaultCenter.currentBoat.transform);
        player = GameSceneManager.DefaultCenter.currentBoat.GetComponent<Boat_BaseController>();

        currentScore = 0;
        currentDistance = 0;
        countToGrowTile = 0;

        tileSpeed = minTileSpeed;
        
        // The slide reach is the widest tile width, so with maxSize 2 the tile swings 30 units
        // each way.
        distanceMovementExtremity = DiameterTile * maxSize;

        audioSourcePowerUp = GetComponent<AudioSource>();


        myQueue.Clear();

        // Queues every active child tile, and Peek then makes the first of them the current tile.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                myQueue.Enqueue(transform.GetChild(i).gameObject);
            }
        }

        currentTile = ((GameObject)myQueue.Peek()).transform;
        currentSizeX = currentTile.localScale.x;
        CreateTile();
        oldPosXnewTile = newTile.transform.position.x;

        // Both the previous and current score are 0 here, so only a record of 0 shows the marker.
        CheckRecord(currentScore);

        GameSceneManager.DefaultCenter.UpdateScore(currentScore, currentDistance);

        isGameStarted = true;

    }

    void Update()
    {
        if (!isGameStarted)
        {
            return;
        }


        // Only the first frame of the first touch counts as a drop.
        bool touched = (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began);

        MoveTile();

        if (touched)
        {
            GoNext();
        }

        // Recorded after GoNext, so the next frame compares against this frame's position.
        oldPosXnewTile = newTile.transform.position.x;
    }


    private void MoveTile()
    {
        //Ping Pong Movement
        newTile.transform.position = new Vector3(currentTile.position.x - tileTransition * distanceMovementExtremity, 0, newTile.position.z);
        // Moves linearly at tileSpeed per second and reverses at each limit; for example, at speed
        // 1 a sweep from -1 to 1 takes two seconds.
        tileTransition = Mathf.Clamp(tileTransition + Time.deltaTime * tileSpeed * tileSpeedDirection, -1, 1);

        if (tileTransition == 1 || tileTransition == -1)
        {
            tileSpeedDirection = -tileSpeedDirection;
        }
    }

    private void MoveTileSin()
    {
        newTile.transform.position = new Vector3(currentTile.position.x - Mathf.Sin(tileTransition) * distanceMovementExtremity, 0, newTile.position.z);
        tileTransition += Time.deltaTime * tileSpeed;

    }


    private void GoNext()
    {
        int previousScore = currentScore;

        Vector3 posNewTile = newTile.position;
        Vector3 posCurrentTile = currentTile.position;
        float absDiference = Mathf.Abs((posNewTile - posCurrentTile).x);

        // A drop is perfect within 0.8 units of centre, or when the tile crossed the centre since
        // the last frame, so a fast tile that skips past centre still counts.
        if (absDiference <= minDistanceBorderX || (this.oldPosXnewTile < posCurrentTile.x && posNewTile.x > posCurrentTile.x) || (this.oldPosXnewTile > posCurrentTile.x && posNewTile.x < posCurrentTile.x))
        {

            // Each perfect drop raises the pitch by 0.5, up to 3; a cut sets it back to 1.
            audioSourcePowerUp.pitch = Mathf.Clamp(audioSourcePowerUp.pitch + 0.5f, 0, 3);
            audioSourcePowerUp.PlayOneShot(powerup);

            //We will change the scale so it's gets larger until the max scale

            if (countToGrowTile >= minToGrowTile)
            {
                // With minToGrowTile 2, the first two perfect drops score 2 each, and the third
                // and later ones score 4 and widen the tile by scaleGrowX, up to maxSize.
                currentSizeX = Mathf.Clamp(newTile.localScale.x + scaleGrowX, 0, maxSize);
                newTile.DOScaleX(currentSizeX, 0.3f).SetEase(Ease.OutElastic);

                //Instantiate Score
                GameObject tmpObj = Instantiate(prefabScoreText, new Vector3(posCurrentTile.x, 0, posNewTile.z), Quaternion.identity);
                tmpObj.SendMessage("SetTxtMsg", "4");
                currentScore += 4;

            }
            else
            {
                countToGrowTile++;

                //Instantiate Score
                GameObject tmpObj = Instantiate(prefabScoreText, new Vector3(posCurrentTile.x, 0, posNewTile.z), Quaternion.identity);
                tmpObj.SendMessage("SetTxtMsg", "2");
                currentScore += 2;
            }


            // Snaps the tile onto the current tile's x.
            newTile.position = new Vector3(posCurrentTile.x, 0, posNewTile.z);
            GameObject perfMatch = Instantiate(prefabPerfectMatch, new Vector3(posCurrentTile.x, -0.5f, posNewTile.z - DistanceTileZ / 2), Quaternion.identity);
            var pmShape = perfMatch.GetComponent<ParticleSystem>().shape;
            // Matches the particle spread to the tile's world width.
            pmShape.scale = new Vector3(currentSizeX * DiameterTile, 2f, 0);
            Destroy(perfMatch, 2);

            Vibrate(100);

        }
        else
        {

            countToGrowTile = 0;

            audioSourcePowerUp.pitch = 1;

            //Here We will calculate better the new position.
            //We will always use the mid point of the tile
            //We will check who's the border the least away, just to calculate better

            //First we calculate the remain width
            float remainDiameterX = diameterNewAndCurrentTile - absDiference;

            //To prevent unwanted Rigidbody Push and some random errors , we check if the gameobject has to be deleted
            if (remainDiameterX <= minDistanceBorderX)
            {
                // An overlap of 0.8 units or less ends the run before any cut is made.
                GameOver();
                return;
            }

            // Shrinks the tile to the overlap; for example, width 30 and offset 4 leave 26, which
            // is scale 26/15 ≈ 1.73.
            currentSizeX = remainDiameterX / DiameterTile;
            newTile.localScale = new Vector3(currentSizeX, 1, 1);

            float distRightAndNew = Mathf.Abs((posNewTile - borderRight).x);
            // The border nearer the dropped tile shows which side it overhangs; the kept part is
            // measured inward from that border and the cut chunk is placed outward from it.
            float distLeftAndNew = Mathf.Abs((posNewTile - borderLeft).x);

            //Check who is the border the least away from the new cube
            if (distRightAndNew < distLeftAndNew)
            {
                //Right is the least
                //Modify the position to calculate the new center properly

                newTile.position = new Vector3(borderRight.x - remainDiameterX / 2, 0, posNewTile.z);

                //Enable cube that falls

                GameObject tmpCube = InstantiateChunck(new Vector3(borderRight.x + absDiference / 2, 0, currentTile.position.z + DistanceTileZ), Quaternion.identity, new Vector3(absDiference / DiameterTile, 1, currentTile.localScale.z), null).gameObject;

                // The cut chunk is not parented and is not queued. It spins about -forward, and a
                // left-side chunk spins the other way.
                EnableRigidEffect(tmpCube, -transform.forward);

            }
            else
            {
                //Left is the least
                //Modify the position to calculate the new center properly
                newTile.position = new Vector3(borderLeft.x + remainDiameterX / 2, 0, posNewTile.z);


                //Instantiate chunck that falls
                GameObject tmpCube = InstantiateChunck(new Vector3(borderLeft.x - absDiference / 2, 0, currentTile.position.z + DistanceTileZ), Quaternion.identity, new Vector3(absDiference / DiameterTile, 1, currentTile.localScale.z), null).gameObject;
                EnableRigidEffect(tmpCube, transform.forward);

            }

            audioSourcePowerUp.PlayOneShot(cutTile);

            //Instantiate Score
            GameObject tmpObj = Instantiate(prefabScoreText, new Vector3(newTile.position.x, 0, posNewTile.z), Quaternion.identity);
            tmpObj.SendMessage("SetTxtMsg", "1");
            // A cut always scores 1 and resets the growth count.
            currentScore += 1;

            Vibrate(100);
        }


        myQueue.Enqueue(newTile.gameObject);
        // The dropped tile becomes the base for the next tile.
        currentTile = newTile;

        CreateTile();

        // Each drop adds 0.015 to the speed, capped at 2; starting from 1, it reaches the cap
        // after about 67 drops.
        tileSpeed = Mathf.Clamp(tileSpeed + increaserTileSpeed, minTileSpeed, MaxTileSpeed);

        player.GoToPosition(currentTile.transform.position);

        currentDistance += 1;
        GameSceneManager.DefaultCenter.UpdateScore(currentScore, currentDistance);

        // Passes the score from before this drop, so CheckRecord can tell whether the drop crossed
        // the record.
        CheckRecord(previousScore);


        //About chunck removing 
        if (myQueue.Count >= 6)
        {
            // Keeps at most five tiles in the queue; the oldest is hidden, not destroyed.
            GameObject g = (GameObject)myQueue.Dequeue();
            g.SetActive(false);
        }

    }

    private void CheckRecord(int previousScore)
    {

        // The marker appears when the score reaches the record or a step jumps over it, and the
        // sound plays on the step that goes past it.
        int record = SaveManager.DefaultCenter.data.scoreRecord;
        // With record 10, going from 8 to 12 shows the marker and plays the sound. Going from 8 to
        // 10 shows only the marker, and the sound plays on the next step.
        if (record == currentScore || (previousScore < record && record < currentScore))
        {
            instaceNewRecord = Instantiate(prefabNewRecord, new Vector3(currentTile.position.x, 1.5f, currentTile.position.z + 7.5f), Quaternion.identity);

        }
        if (previousScore <= record && record < currentScore)
        {
            //We will play the audio for batter a New Record.
            globalAudioSource.PlayOneShot(newrecord);
            // Removes the marker three seconds after the sound.
            Destroy(instaceNewRecord, 3f);

        }

    }

    private void CreateTile()
    {
        // Alternates the starting side: -1 starts the tile on the +x side and 1 on the -x side.
        sideSelector = !sideSelector;

        if (sideSelector)
        {
            tileTransition = -1;
        }
        else
        {
            tileTransition = 1;
        }

        diameterNewAndCurrentTile = currentSizeX * DiameterTile;
        borderRight = new Vector3(currentTile.position.x + diameterNewAndCurrentTile / 2, 0, currentTile.position.z + 7.5f);
        // The borders are the current tile's edges, half a tile step (7.5) ahead in z; for
        // example, x 0 and width 30 give borders at 15 and -15.
        borderLeft = new Vector3(borderRight.x - diameterNewAndCurrentTile, 0, borderRight.z);


        // Spawns 15 units ahead at the current tile's width; MoveTile then replaces the x at once.
        newTile = InstantiateChunck(new Vector3(currentTile.position.x - DiameterTile * maxSize, 0, currentTile.position.z + DistanceTileZ), Quaternion.identity, new Vector3(currentSizeX, 1, currentTile.localScale.z), transform);
        MoveTile();


        CameraEffectsManager.DefaultCenter.SetFieldOfView(currentSizeX);

    }

    private void GameOver()
    {
        // Stops Update first, so no touch is handled while the boat sinks.
        isGameStarted = false;

        player.GameOver();

        // The dropped tile falls with no spin.
        EnableRigidEffect(newTile.gameObject, Vector3.zero);

        //sends message to load gameover data
        GameSceneManager.DefaultCenter.GameOver();

        globalAudioSource.PlayOneShot(lose);

        CameraEffectsManager.DefaultCenter.SetFieldOfView(1);


        Vibrate(500);
    }

    public void ResetAllStack()
    {

        //checking 
        if (instaceNewRecord)
        {
            Destroy(instaceNewRecord);
        }

        // Returns the pooled chunks, then rebuilds the starting tile and a fresh boat;
        // StartStackGame must run again before play resumes.
        NewObjectPoolerScript.current.ClearPooledChunck();
        myQueue.Clear();

        //Instantiate first child
        InstantiateChunck(Vector3.zero, Quaternion.identity, Vector3.one, transform);
        Destroy(GameSceneManager.DefaultCenter.currentBoat);

        player = GameSceneManager.DefaultCenter.InstantiateCurrentBoat().GetComponent<Boat_BaseController>();
        cameraFollow.setTarget(player.transform);

        isGameStarted = false;
    }

    public void ResetLastStackAndContinue()
    {
        Destroy(GameSceneManager.DefaultCenter.currentBoat);

        player = GameSceneManager.DefaultCenter.InstantiateCurrentBoat().GetComponent<Boat_BaseController>();
        // A fresh boat continues from the last placed tile, and CreateTile gives it a new sliding
        // tile.
        player.transform.position = currentTile.position;
        cameraFollow.setTarget(player.transform);

        CreateTile();

        isGameStarted = true;


    }

    private Transform InstantiateChunck(Vector3 pos, Quaternion rot, Vector3 scale, Transform parent)
    {
        Transform chunck = NewObjectPoolerScript.current.GetPooledChunck().transform;
        chunck.parent = parent;
        Rigidbody rigid = chunck.GetComponent<Rigidbody>();
        // Each pooled chunk is made kinematic and still, so a chunk that was falling before can be
        // reused as a tile.
        rigid.isKinematic = true;
        rigid.velocity = Vector3.zero;

        chunck.position = pos;
        chunck.rotation = rot;
        chunck.localScale = scale;
        return chunck;
    }

    public void EnableRigidEffect(GameObject obj, Vector3 dirForce)
    {
        Rigidbody rigid = obj.GetComponent<Rigidbody>();
        // Makes the object physical and spins it with torque of 1000 times the direction; if it
        // has an AutoDestroy receiver, that receiver is told to remove the object.
        rigid.isKinematic = false;
        rigid.velocity = Vector3.zero;
        rigid.AddTorque(dirForce * forceRotationRubble);
        obj.SendMessage("AutoDestroy", SendMessageOptions.DontRequireReceiver);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;

        // In the editor, marks the current borders when this object is selected.
        Gizmos.DrawSphere(borderRight, 1);
        Gizmos.DrawSphere(borderLeft, 1);
    }

}
