/*
 * Drives a two-lane running horse: each frame it pushes the object forward at 80 units per second,
 * eases any pending lane change, and applies gravity and jump speed through the
 * CharacterController. JumpButton and Swipe only set state (cooldown, flags, timeMove), and Update
 * carries it out, updating currentPos when a move ends. Trigger callbacks score passed obstacles
 * with the grass multiplier held by GUIManager, count pickups, toggle snow and bridge effects, and
 * on a hurdle swap in the ragdoll and schedule the game-over steps. Bridge triggers set dontMove,
 * which Swipe honors until the bridge is left.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{

    public float speed = 10.0F;
    /// <summary>
    /// Lane index, 1 or 2; Start sets it to 2, and Update changes it only when a lane move
    /// finishes, so during a move it still names the lane being left.
    /// </summary>
    private int currentPos = 1;
    public float jumpspeed = 10.0F;
    public GameObject horseRun;
    public GameObject horsesaddleregdoll;
    public GameObject pauseCamera;
    public float gravity = 20.0F;
    /// <summary>
    /// Only y is ever written: it gains gravity every frame and is replaced by jumpspeed when a
    /// jump starts.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;
    private CharacterController controller;
    public Animator anim;
    public int horseNum;
    public GameObject cam;

    public bool singleHorse;

    public bool gameSwipe;

    /// <summary>
    /// Only the x of these transforms is used, as the two lane positions; y and z always come from
    /// the horse itself.
    /// </summary>
    public Transform position1;
    public Transform position2;

    /// <summary>
    /// At most one of these is true, since Swipe starts a move only when both are clear.
    /// </summary>
    private bool moveFromPos1ToPos2;
    private bool moveFromPos2ToPos1;

    /// <summary>
    /// Seconds since the current lane move started; the Lerp uses twice this, so a move spans 0.5
    /// s.
    /// </summary>
    private float timeMove;


    /// <summary>
    /// Jump cooldown in seconds, counted down in Update; JumpButton needs it at or below zero and
    /// resets it to 1.25, so the first jump is possible 1.25 s after start.
    /// </summary>
    private float timerStep = 1.25f;
    /// <summary>
    /// Keeps GameOveronTriggerEnter to a single pass of its UI, sound and ad steps.
    /// </summary>
    bool gameOver;
    /// <summary>
    /// Set by the first crash so a later bridgehurdles trigger does not repeat it; the hurdle tag
    /// does not check it.
    /// </summary>
    bool gameOverfalse;
    bool dontMove;
	
	
	void Start()
	{
        gameSwipe = false;
        singleHorse = false;
		controller = GetComponent <CharacterController>();
        transform.position = position2.position;
        currentPos = 2;
        anim.SetInteger("horse", 0);
        AudioManagerScript.AudioInstence.horseWhinny(horseNum);
	}	
					
    void Update() 
	{
        timerStep -= Time.deltaTime;

        // Forward motion is written straight to the transform, not through controller.Move, so it
        // is frame-rate independent and not collision-checked by the controller.
        gameObject.transform.position += new Vector3(0, 0, Time.deltaTime * 80);

        // On the frame timeMove reaches 0.5 the flag clears and currentPos updates, but the Lerp
        // below still runs that frame with t of at least 1, which Vector3.Lerp clamps, so the
        // horse ends on position2's x whatever the snap above set. Example: timeMove 0.2 gives t
        // 0.4, 40% of the way.
        if (moveFromPos1ToPos2)
        {
            if (timeMove >= 0.5f)
            {
                transform.position = new Vector3(position1.position.x, transform.position.y, transform.position.z);
                transform.localEulerAngles = new Vector3(0, 0, 0);
                moveFromPos1ToPos2 = false;
                currentPos = 2;
            }

            timeMove += Time.deltaTime;
            transform.position = Vector3.Lerp
                                (
                                    new Vector3(position1.position.x, transform.position.y, transform.position.z),
                                    new Vector3(position2.position.x, transform.position.y, transform.position.z),
                                    timeMove * 2
                                );
        }
          // Mirror of the block above: the horse ends on position1's x and currentPos becomes 1.
          if(moveFromPos2ToPos1)
        {
            if (timeMove >= 0.5f)
            {
                transform.position = new Vector3(position2.position.x, transform.position.y, transform.position.z);
                transform.localEulerAngles = new Vector3(0, 0, 0);
                moveFromPos2ToPos1 = false;
                currentPos = 1;
            }

            timeMove += Time.deltaTime;
            transform.position = Vector3.Lerp
                                (
                                    new Vector3(position2.position.x, transform.position.y, transform.position.z),
                                    new Vector3(position1.position.x, transform.position.y, transform.position.z),
                                    timeMove * 2
                                );
        }
          
        // Gravity is applied every frame, grounded or not, so downward speed keeps growing until a
        // jump replaces it; Move stops the fall at colliders.
        moveDirection.y -= gravity * Time.deltaTime;
 
        controller.Move(moveDirection * Time.deltaTime);    
    }

    /// <summary>
    /// Scheduled by JumpButton: gives upward speed, halves the controller radius and restores it
    /// 0.8 s later via JumpTime, and returns to the run animation at 0.75 s. Since jumps are at
    /// least 1.25 s apart, the radius is always doubled back before it is halved again.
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
        
        // The animator int horse is 0 here, 1 when a jump starts and 5 in HorseIdleState.
        anim.SetInteger("horse", 0);
    }

    public void HorseIdleState()
    {
        anim.SetInteger("horse", 5);
    }

    void JumpTime()
    {
        
        controller.radius *= 2f;
    }

    /// <summary>
    /// Jumps only when grounded and the cooldown has run out; pressed 1 s after the last jump,
    /// timerStep is 0.25 and nothing happens. timeScale is set to 1 whether or not the jump starts.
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
    /// Toggles lanes: from lane 2 the first branch fails and the second starts the move to lane 1;
    /// from lane 1 the first starts the move to lane 2. The tilt set here stays until Update ends
    /// the move.
    /// </summary>
    public void Swipe()
    {
        Time.timeScale = 1;
        if(!dontMove)
        {
            if (currentPos != 2 && controller.isGrounded && !moveFromPos1ToPos2 && !moveFromPos2ToPos1)
            {
                moveFromPos1ToPos2 = true;
                transform.localEulerAngles = new Vector3(0, -15, 0);
                timeMove = 0;
            }
            else if (currentPos != 1 && controller.isGrounded && !moveFromPos1ToPos2 && !moveFromPos2ToPos1)
            {
                moveFromPos2ToPos1 = true;
                transform.localEulerAngles = new Vector3(0, 15, 0);
                timeMove = 0;
            }
        }
            


    }

    /// <summary>
    /// Runs 2 s after a crash via Invoke, after DisableScript at 1.5 s; the gameOver flag stops a
    /// second scheduled call from repeating these steps.
    /// </summary>
    void GameOveronTriggerEnter()
    {
        if (!gameOver)
        {
            gameOver = true;
            GUIManager.GuiInstance.gameOver.SetActive(true);
            GUIManager.GuiInstance.GrassObstaclesDestroy();
            AudioManagerScript.AudioInstence.pauseSound();
            GUIManager.GuiInstance.scorecheck();
            // The ad follows 0.7 s later, so 2.7 s after the crash.
            Invoke("showHeyzap", 0.7f);
        }
    }

    void showHeyzap()
    {
        AdsManager.Instance.ShowHeyzappadd();
    }

    /// <summary>
    /// Disables the Player component on every Player-tagged object and every Animator on
    /// animator-tagged objects, halting all horses, not only this one.
    /// </summary>
    void DisableScript()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < players.Length; i++)
        {
            players[i].GetComponent<Player>().enabled = false;
        }
        GameObject[] animator = GameObject.FindGameObjectsWithTag("animator");
        for (int i = 0; i < animator.Length; i++)
        {
            animator[i].GetComponent<Animator>().enabled = false;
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
        // After a crash this component is disabled at once so Update stops; DisableScript follows
        // at 1.5 s and the game-over steps at 2 s.
        if (coll.gameObject.tag == "hurdle" || (coll.gameObject.tag == "bridgehurdles" && !gameOverfalse))
        {
            gameOverfalse = true;
            horseRun.SetActive(false);
            horsesaddleregdoll.SetActive(true);
            AudioManagerScript.AudioInstence.horseDie(horseNum);
            gameObject.GetComponent<Player>().enabled = false;
            pauseCamera.SetActive(false);
            Invoke("GameOveronTriggerEnter", 2f);
            Invoke("DisableScript",1.5f);
            GUIManager.GuiInstance.gamePanel.SetActive(false);            
        }
        else if (coll.gameObject.tag == "Single")
        {
            // Rewards scale with the grass multiplier: with grass 3, Single adds 30, Double 75,
            // Tripple 150 and Forth 300.
            GUIManager.GuiInstance.score += 10 * grass;
        }
        else if (coll.gameObject.tag == "Double")
        {
            GUIManager.GuiInstance.score+= 25 * grass;
        }
        else if (coll.gameObject.tag == "Tripple")
        {
            GUIManager.GuiInstance.score += 50 * grass;
        }
        else if (coll.gameObject.tag == "Forth")
        {
            GUIManager.GuiInstance.score += 100 * grass;
        }
        else if(coll.gameObject.tag == "Grass")
        {
            Debug.Log("Grass",coll.gameObject);
            // Each pickup raises the multiplier by one and is destroyed so it counts once;
            // grassreset sets the multiplier back to 1.
            GUIManager.GuiInstance.grass++;
            AudioManagerScript.AudioInstence.Collectable(horseNum);
            Destroy(coll.gameObject);
        }
        else if (coll.gameObject.tag == "grassreset")
        {
            Debug.Log("Grass",coll.gameObject);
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
    /// While inside a bridge, lane changes are cancelled every physics step, putting the horse back
    /// in its lane, and blocked, and the camera is raised. OnTriggerExit undoes both.
    /// </summary>
    void OnTriggerStay(Collider colstay)
    {
        if (colstay.gameObject.tag == "Bridge")
        {
            dontMove = true;
            Debug.Log("Trigger Stay");
            // currentPos still names the lane the move began in, so a cancelled move snaps back
            // there; halfway from lane 1 to 2, x returns to position1.
            if (moveFromPos1ToPos2 || moveFromPos2ToPos1)
                transform.position = new Vector3(currentPos == 1 ? position1.position.x : position2.position.x, transform.position.y, transform.position.z);
            moveFromPos1ToPos2 = false;
            moveFromPos2ToPos1 = false;
            transform.localEulerAngles = new Vector3(0, 0, 0);
            cam.GetComponent<SmoothFollow>().height = 50;
        }
    }

    void OnTriggerExit(Collider colexit)
    {

        if(colexit.gameObject.tag == "snow")
        {
            Debug.Log("Trigger Exit");
            GUIManager.GuiInstance.snow.SetActive(false);
        }

        if (colexit.gameObject.tag == "Bridge")
        {
            dontMove = false;
            cam.GetComponent<SmoothFollow>().height = 35;
        }
    }
}
