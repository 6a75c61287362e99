/*
 * Same running-horse control as the two-lane player, extended to four lanes crossed one step at a
 * time. SwipeLeft and SwipeRight set one of six move flags and reset timeMove; Update eases x
 * toward the next lane over 0.5 s and updates currentPos when done, while also pushing the object
 * forward and applying gravity through the CharacterController. Jumps share the cooldown and
 * radius-halving scheme. Triggers score obstacles with GUIManager's grass multiplier, handle
 * pickups, snow and bridge zones, and on a crash show the ragdoll and schedule the game-over
 * steps, which hand the ad call to GUIManager.
 */
using UnityEngine;

public class Player1 : MonoBehaviour 
{

    public float speed = 10.0F;
    /// <summary>
    /// Lane index 1 to 4, set to 2 by Start; it changes only when a move finishes, so during a move
    /// it names the lane being left.
    /// </summary>
    private int currentPos = 1;
    public float jumpspeed = 10.0F;
    public GameObject horseRun;
    public GameObject horsesaddleregdoll;
    public GameObject pauseCamera;
    public float gravity = 20.0F;
    private Vector3 moveDirection = Vector3.zero;
    private CharacterController controller;
    public Animator anim;
    public int horseNum;
    public GameObject cam;

    /// <summary>
    /// Lane positions in order 1 to 4; only their x is used.
    /// </summary>
    public Transform position1;
    public Transform position2;
    public Transform position3;
    public Transform position4;

    /// <summary>
    /// One flag per adjacent-lane direction; the swipe methods start a move only when all six are
    /// clear, so at most one is true at a time.
    /// </summary>
    private bool moveFromPos1ToPos2;
    private bool moveFromPos2ToPos1;

    private bool moveFromPos2ToPos3;
    private bool moveFromPos3ToPos2;

    private bool moveFromPos3ToPos4;
    private bool moveFromPos4ToPos3;



    /// <summary>
    /// Seconds into the current move; the Lerp uses twice this, so every one-lane step takes 0.5 s.
    /// </summary>
    private float timeMove;

    public Vector2 findDirection;
    public Vector2 startPoint;
    public Vector2 endPoint;  
    
    private float timerStep = 1.25f;
    bool gameOver;
    /// <summary>
    /// Set by the first crash so a bridgehurdles trigger cannot repeat it; the hurdle tag does not
    /// check it.
    /// </summary>
    bool gameOverfalse;
    /// <summary>
    /// True while inside a Bridge trigger; it blocks only the steps between lanes 1 and 2.
    /// </summary>
    bool dontMove;
	
	
	void Start()
	{
		controller = GetComponent <CharacterController>();
        transform.position = position2.position;
        currentPos = 2;
        anim.SetInteger("horse", 0);
        AudioManagerScript.AudioInstence.horseWhinny(horseNum);
	}	
					
    void Update() 
	{
        timerStep -= Time.deltaTime;

        // Forward motion bypasses controller.Move: 80 units per second along z.
        gameObject.transform.position += new Vector3(0, 0, Time.deltaTime * 80);

        // Each move block follows one pattern: at 0.5 s the flag clears, rotation resets and
        // currentPos becomes the target, then the Lerp still runs that frame with t clamped to 1,
        // so the horse ends on the target lane's x whatever the snap above set. Example: timeMove
        // 0.1 gives t 0.2, a fifth of the way.
        if (moveFromPos1ToPos2)
        {
            if (timeMove >= 0.5f)
            {
                transform.position = new Vector3(position1.position.x, transform.position.y, transform.position.z);
                transform.localEulerAngles = new Vector3(0, 0, 0);
                moveFromPos1ToPos2 = false;
                currentPos = 2;
                Debug.Log("Current Pos" + currentPos);
            }

            timeMove += Time.deltaTime;
            transform.position = Vector3.Lerp
                                (
                                    new Vector3(position1.position.x, transform.position.y, transform.position.z),
                                    new Vector3(position2.position.x, transform.position.y, transform.position.z),
                                    timeMove * 2
                                );
        }
        if (moveFromPos2ToPos1)
        {
            if (timeMove >= 0.5f)
            {
                transform.position = new Vector3(position2.position.x, transform.position.y, transform.position.z);
                transform.localEulerAngles = new Vector3(0, 0, 0);
                moveFromPos2ToPos1 = false;
                currentPos = 1;
                Debug.Log("Current Pos" + currentPos);
            }

            timeMove += Time.deltaTime;
            transform.position = Vector3.Lerp
                                (
                                    new Vector3(position2.position.x, transform.position.y, transform.position.z),
                                    new Vector3(position1.position.x, transform.position.y, transform.position.z),
                                    timeMove * 2
                                );
        }

        // Lane 2 to 3, same timing; currentPos becomes 3.
        if (moveFromPos2ToPos3)
        {
            if (timeMove >= 0.5f)
            {
                transform.position = new Vector3(position2.position.x, transform.position.y, transform.position.z);
                transform.localEulerAngles = new Vector3(0, 0, 0);
                moveFromPos2ToPos3 = false;
                currentPos = 3;
                Debug.Log("Current Pos" + currentPos);
            }

            timeMove += Time.deltaTime;
            transform.position = Vector3.Lerp
                                (
                                    new Vector3(position2.position.x, transform.position.y, transform.position.z),
                                    new Vector3(position3.position.x, transform.position.y, transform.position.z),
                                    timeMove * 2
                                );
        }

        if (moveFromPos3ToPos2)
        {
            if (timeMove >= 0.5f)
            {
                transform.position = new Vector3(position3.position.x, transform.position.y, transform.position.z);
                transform.localEulerAngles = new Vector3(0, 0, 0);
                moveFromPos3ToPos2 = false;
                currentPos = 2;
                Debug.Log("Current Pos" + currentPos);
            }

            timeMove += Time.deltaTime;
            transform.position = Vector3.Lerp
                                (
                                    new Vector3(position3.position.x, transform.position.y, transform.position.z),
                                    new Vector3(position2.position.x, transform.position.y, transform.position.z),
                                    timeMove * 2
                                );
        }

        if (moveFromPos3ToPos4)
        {
            if (timeMove >= 0.5f)
            {
                transform.position = new Vector3(position3.position.x, transform.position.y, transform.position.z);
                transform.localEulerAngles = new Vector3(0, 0, 0);
                moveFromPos3ToPos4 = false;
                currentPos = 4;
                Debug.Log("Current Pos" + currentPos);
            }

            timeMove += Time.deltaTime;
            transform.position = Vector3.Lerp
                                (
                                    new Vector3(position3.position.x, transform.position.y, transform.position.z),
                                    new Vector3(position4.position.x, transform.position.y, transform.position.z),
                                    timeMove * 2
                                );
        }

        // Lane 4 to 3; currentPos becomes 3.
        if (moveFromPos4ToPos3)
        {
            if (timeMove >= 0.5f)
            {
                transform.position = new Vector3(position4.position.x, transform.position.y, transform.position.z);
                transform.localEulerAngles = new Vector3(0, 0, 0);
                moveFromPos4ToPos3 = false;
                currentPos = 3;
                Debug.Log("Current Pos" + currentPos);
            }

            timeMove += Time.deltaTime;
            transform.position = Vector3.Lerp
                                (
                                    new Vector3(position4.position.x, transform.position.y, transform.position.z),
                                    new Vector3(position3.position.x, transform.position.y, transform.position.z),
                                    timeMove * 2
                                );
        }
        // Downward speed grows every frame until a jump replaces it.
        moveDirection.y -= gravity * Time.deltaTime;
 
        controller.Move(moveDirection * Time.deltaTime);    
    }

    /// <summary>
    /// Gives upward speed, halves the radius until JumpTime restores it at 0.8 s, and returns the
    /// run animation at 0.75 s; the 1.25 s cooldown means the radius is always doubled back before
    /// the next halving.
    /// </summary>
    public void HorseJumpState()
    {
        Debug.Log("JUMP HORSE"+gameObject.name);
        moveDirection.y = jumpspeed;
        controller.radius *= 0.5f;
        Invoke("JumpTime",0.8f);
        Invoke("HorseRunState", 0.75f);
    }

    public void HorseRunState()
    {        
        anim.SetInteger("horse", 0);
    }

    public void HorseIdleState()
    {
        anim.SetInteger("horse", 5);
    }

    /// <summary>
    /// Must run once per HorseJumpState, or the radius ends a factor of two off.
    /// </summary>
    void JumpTime()
    {
        controller.radius *= 2f;
    }

    /// <summary>
    /// Jumps only when grounded and at least 1.25 s after the previous jump or the start; timeScale
    /// is set to 1 either way.
    /// </summary>
    public void JumpButton()
    {
        Time.timeScale = 1;
        Debug.Log("timer" +timerStep);
        if (timerStep <=0 && controller.isGrounded)
        {
            timerStep = 1.25f;
            anim.SetInteger("horse", 1);
            Invoke("HorseJumpState", 0.00001f);
            AudioManagerScript.AudioInstence.jumpSound(horseNum);
        }
    }        
    
    /// <summary>
    /// Moves one lane toward lane 1. Nothing happens in lane 1, in the air, during another move, or
    /// from lane 2 on a bridge.
    /// Each branch repeats the full all-flags-clear check, so the branch order does not change the
    /// result.
    /// </summary>
    public void SwipeLeft()
    {
        Time.timeScale = 1;

        if ( currentPos == 2 && controller.isGrounded && !moveFromPos1ToPos2 && !moveFromPos2ToPos1 && !moveFromPos2ToPos3 && !moveFromPos3ToPos2 && !moveFromPos3ToPos4 && !moveFromPos4ToPos3 && !dontMove)
        {
            moveFromPos2ToPos1 = true;
            // Left steps tilt to -15 degrees and right steps to +15; Update clears the tilt when
            // the step ends.
            transform.localEulerAngles = new Vector3(0, -15, 0);
            timeMove = 0;
        }
        else if( currentPos == 3   && controller.isGrounded && !moveFromPos1ToPos2 && !moveFromPos2ToPos1 && !moveFromPos2ToPos3 && !moveFromPos3ToPos2 && !moveFromPos3ToPos4 && !moveFromPos4ToPos3)
        {
            moveFromPos3ToPos2 = true;
            transform.localEulerAngles = new Vector3(0, -15, 0);
            timeMove = 0;
        }
        else if ( currentPos == 4  && controller.isGrounded && !moveFromPos1ToPos2 && !moveFromPos2ToPos1 && !moveFromPos2ToPos3 && !moveFromPos3ToPos2 && !moveFromPos3ToPos4 && !moveFromPos4ToPos3)
        {
            moveFromPos4ToPos3 = true;
            transform.localEulerAngles = new Vector3(0, -15, 0);
            timeMove = 0;
        }
    }

    /// <summary>
    /// Moves one lane toward lane 4, mirroring SwipeLeft: nothing happens in lane 4, in the air or
    /// during a move, and dontMove blocks only the 1-to-2 step. From lane 2 it starts the 2-to-3
    /// move, and currentPos becomes 3 after 0.5 s.
    /// </summary>
    public void SwipeRight()
    {
        Time.timeScale = 1;
        if (currentPos == 1 && controller.isGrounded && !moveFromPos1ToPos2 && !moveFromPos2ToPos1 && !moveFromPos2ToPos3 && !moveFromPos3ToPos2 && !moveFromPos3ToPos4 && !moveFromPos4ToPos3 && !dontMove)
        {
            moveFromPos1ToPos2 = true;
            transform.localEulerAngles = new Vector3(0, 15, 0);
            timeMove = 0;
        }
        else if (currentPos == 2 && controller.isGrounded && !moveFromPos1ToPos2 && !moveFromPos2ToPos1 && !moveFromPos2ToPos3 && !moveFromPos3ToPos2 && !moveFromPos3ToPos4 && !moveFromPos4ToPos3)
        {
            moveFromPos2ToPos3 = true;
            transform.localEulerAngles = new Vector3(0, 15, 0);
            timeMove = 0;
        }
        else if (currentPos == 3 && controller.isGrounded && !moveFromPos1ToPos2 && !moveFromPos2ToPos1 && !moveFromPos2ToPos3 && !moveFromPos3ToPos2 && !moveFromPos3ToPos4 && !moveFromPos4ToPos3)
        {
            moveFromPos3ToPos4 = true;
            transform.localEulerAngles = new Vector3(0, 15, 0);
            timeMove = 0;
        }
    }
   
    /// <summary>
    /// Runs 2 s after a crash; gameOver keeps it to one pass. The ad call is scheduled by name on
    /// GUIManager with Invoke, 0.7 s later, not on this component.
    /// </summary>
    void GameOveronTriggerEnter()
    {
        if (!gameOver)
        {
            gameOver = true;
            GUIManager.GuiInstance.gameOver.SetActive(true);
            GUIManager.GuiInstance.GrassObstaclesDestroy();
            GUIManager.GuiInstance.Invoke("AdsCall", 0.7f);
            AudioManagerScript.AudioInstence.pauseSound();
            GUIManager.GuiInstance.scorecheck();
        }
    }

    /// <summary>
    /// Disables Player1 only on the single object returned for the Player tag, then every Animator
    /// on animator-tagged objects.
    /// </summary>
    void DisableScript()
    {
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        playerObj.GetComponent<Player1>().enabled = false;
        GameObject[] animators = GameObject.FindGameObjectsWithTag("animator");     
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].GetComponent<Animator>().enabled = false;
        }
    }   
    
    /// <summary>
    /// grass is read before the branches, so scoring uses the multiplier held before this trigger;
    /// snow is checked outside the else-if chain.
    /// </summary>
    void OnTriggerEnter(Collider coll)
    {
        Debug.Log(coll.gameObject.tag);
        int grass = GUIManager.GuiInstance.grass;
        if (coll.gameObject.tag == "hurdle" || (coll.gameObject.tag == "bridgehurdles" && !gameOverfalse))
        {
            gameOverfalse = true;
            horseRun.SetActive(false);
            horsesaddleregdoll.SetActive(true);
            AudioManagerScript.AudioInstence.horseDie(horseNum);
            gameObject.GetComponent<Player1>().enabled = false;
            pauseCamera.SetActive(false);
            // Update stops at once because this component was just disabled; DisableScript follows
            // at 1.5 s and the game-over steps at 2 s.
            Invoke("GameOveronTriggerEnter", 2f);
            Invoke("DisableScript", 1.5f);
            GUIManager.GuiInstance.gamePanelSingle.SetActive(false);
            GUIManager.GuiInstance.singleWater = false;
           
        }
        else if (coll.gameObject.tag == "Single")
        {
            // Rewards scale with grass: with grass 2, Single adds 20, Double 50, Tripple 100 and
            // Forth 200.
            GUIManager.GuiInstance.score += 10 * grass;
        }
        else if (coll.gameObject.tag == "Double")
        {
            GUIManager.GuiInstance.score += 25 * grass;
        }
        else if (coll.gameObject.tag == "Tripple")
        {
            GUIManager.GuiInstance.score += 50 * grass;
        }
        else if (coll.gameObject.tag == "Forth")
        {
            GUIManager.GuiInstance.score += 100 * grass;
        }
        else if (coll.gameObject.tag == "Grass")
        {
            Debug.Log("Grass", coll.gameObject);
            // A pickup adds one to the multiplier and is destroyed so it counts once; grassreset
            // returns the multiplier to 1.
            GUIManager.GuiInstance.grass++;
            AudioManagerScript.AudioInstence.Collectable(horseNum);
            Destroy(coll.gameObject);
        }
        else if (coll.gameObject.tag == "grassreset")
        {
            Debug.Log("Grass", coll.gameObject);
            GUIManager.GuiInstance.grass = 1;
            Destroy(coll.gameObject);
        }
        if (coll.gameObject.tag == "snow")
        {
            Debug.Log("Trigger Enter");
            GUIManager.GuiInstance.snow.SetActive(true);
        }
    }

    /// <summary>
    /// While on a bridge, the lane moves between lanes 1 and 2 are cancelled each physics step,
    /// putting the horse back in its lane, rotation is reset and the camera is raised to height 50.
    /// </summary>
    void OnTriggerStay(Collider colstay)
    {
        // Only the 1-2 flags are cleared, so a 2-3 or 3-4 step keeps running on a bridge while its
        // rotation is reset to zero each physics step, finishing without its tilt.
        if (colstay.gameObject.tag == "Bridge")
        {
            dontMove = true;
            Debug.Log("Trigger Stay");
            // currentPos is still the starting lane during a move, so a cancelled 1-2 move snaps
            // back to where it began.
            if (moveFromPos1ToPos2 || moveFromPos2ToPos1)
                transform.position = new Vector3(currentPos == 1 ? position1.position.x : position2.position.x, transform.position.y, transform.position.z);
            moveFromPos1ToPos2 = false;
            moveFromPos2ToPos1 = false;
            transform.localEulerAngles = new Vector3(0, 0, 0);
            cam.GetComponent<SmoothFollow>().height = 50;
        }
    }

    /// <summary>
    /// Leaving a bridge allows the 1-2 steps again and lowers the camera from 50 back to 35;
    /// leaving snow hides its overlay.
    /// </summary>
    void OnTriggerExit(Collider colexit)
    {
        if (colexit.gameObject.tag == "Bridge")
        {
            dontMove = false;
            cam.GetComponent<SmoothFollow>().height = 35;
        }
        if (colexit.gameObject.tag == "snow")
        {
            Debug.Log("Trigger Exit");
            GUIManager.GuiInstance.snow.SetActive(false);
        }
    }
}
