/*
 * Drives the game's screens and the run around them: main menu, instructions, quit prompt,
 * single-horse and two-horse play, pause, game over and score labels. Start reads a saved restart
 * flag so a scene reload can go straight back into the mode just played. Update polls Escape and
 * routes it by the mainMenu1, ins and ispaused flags. Starting a mode sets SetHorse before
 * activating the obstacle and grass generators, which read it through the static GuiInstance. txt
 * and grassText are rebound to the visible panel's labels, and Update rewrites them every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
 
using GoogleMobileAds.Api;

public class GUIManager : MonoBehaviour {

	public GameObject mainMenu;
	public GameObject gamePanel;
	public GameObject gamePanelSingle;
	public GameObject horseObjects;
	public GameObject SingleHorse;
	public GameObject obstaclesGeneration;
	public GameObject grassGenerator;
	public GameObject pauseMenu;

	public int a;

	public GameObject gameOver;

	public GameObject musicoffbutton;
	public GameObject soundoffbutton;
	public GameObject audioManager;

	public bool mainMenu1;

	public bool ispaused;

	public GameObject quit;
	
	//help
	public GameObject InstructionPanel;
	
	//cam 
	public Transform TwoHorse;
	public Transform Horse;
	public GameObject Singlecam, TwoHorseCame;

	/// <summary>
	/// Set in Awake, so other components can read it from their Start onward; the last instance to
	/// wake wins.
	/// </summary>
	private static GUIManager guiInstance;
	public static GUIManager GuiInstance{
		get{
			return guiInstance;
		}
	}

	/// <summary>
	/// In-game camera view, 0 to 2, advanced by InGameCamChange.
	/// </summary>
	private int camIndex;
	/// <summary>
	/// While true, Update blends camFollow toward targetPos.
	/// </summary>
	bool moveCam;
	Vector3 targetPos;
	
	/// <summary>
	/// True in two-horse mode, false in single-horse mode; chooses the restart flag, the pause
	/// branch and the generators' lane sets.
	/// </summary>
	public bool SetHorse;
	public bool singleWater;

	/// <summary>
	/// Rig moved by ChangeRandomCam; replaced by TwoHorseCame or Singlecam when a mode starts.
	/// </summary>
	public GameObject camFollow;
	
	/// <summary>
	/// True while instructions are open, so Escape closes them instead of opening the quit prompt.
	/// </summary>
	public bool ins;
	public bool camPosition;

	/// <summary>
	/// Shown rounded with F0, saved as a best score truncated to int.
	/// </summary>
	public float score;
	public int BestScore;
	public int grass = 1;
	/// <summary>
	/// Label that Update writes the score to; points at the two-horse, single-horse or pause label
	/// depending on the screen.
	/// </summary>
	public Text txt;
	public Text scoreText,BestScoreText;
	private float timeCount;
	/// <summary>
	/// Seconds since load, used to delay enabling the audio manager; set to 2 on a restart so it is
	/// enabled at once.
	/// </summary>
	float timer1;

	public Text grassText;

	public Text singleGrasstxt;
	public Text doubleGrasstxt;

	public Text SingleScoretxt;
	public Text DoubleScoretxt;

	public Text pauseGrasstxt;
	public Text pauseScoretxt;

	public  GameObject snow;

	public GameObject otherLight;

	public GameObject singleHtP, dUALHtP;

	private void Awake()
	{
		guiInstance = this; 
	}

	void Start () {
		Time.timeScale = 1;
		singleWater = true;
		otherLight.SetActive (true);
		mainMenu1 = true;

		// restart() leaves 1 for two-horse or 2 for single-horse before reloading; it is reset to
		// 0 first so a later plain load shows the main menu.
		if (PlayerPrefs.GetInt ("restart",0) == 1) {
			PlayerPrefs.SetInt ("restart",0);
			timer1 = 2;
			audioManager.SetActive (true);
			playGame ();
			 // The help overlay that playGame just showed is hidden at once on a restart.
			 dUALHtP.SetActive (false);
		} else if (PlayerPrefs.GetInt ("restart",0) == 2) {
			PlayerPrefs.SetInt ("restart",0);
			timer1 = 2;
			audioManager.SetActive (true);
			playGameSingle ();
			singleHtP.SetActive (false);
		}
		gameOver.SetActive (false);
	}
	/// <summary>
	/// Run by Invoke six seconds after a mode starts to hide both help overlays.
	/// </summary>
	public void Deactivate()
	{
		singleHtP.SetActive (false);
		dUALHtP.SetActive (false);
	}
	void Update () {
		timer1 += Time.deltaTime;
		// On a fresh load timer1 starts at 0, so the audio manager comes on about one second in.
		if (timer1 > 1) {
			audioManager.SetActive (true);
		}
		if (moveCam) {
			// timeCount grows 0.5 per second, so a blend lasts about two seconds; each frame lerps
			// from the current position, e.g. at timeCount 0.5 the rig covers half the remaining
			// gap.
			timeCount += Time.deltaTime * 0.5f;

			if (timeCount <= 1) {
				camFollow.transform.localPosition = Vector3.Lerp (camFollow.transform.localPosition, targetPos, timeCount);
			} else {
				moveCam = false;
				timeCount = 0;
			}
		}
		
		// Time scale is pinned to 1 on every frame the pause menu is hidden.
		if (pauseMenu.activeSelf) {
		} else {
			Time.timeScale = 1;
		}
		
		grassText.text = grass.ToString () + " x";
		
		scoreText.text = score.ToString ("F0");
		// The label takes a prefix of the rounded score, e.g. 237.6 formats to "238" and the score
		// >= 100 case takes three characters.
		txt.text = score.ToString ("F0").Substring (0, 1); 
		if (score >= 10) {
			txt.text = score.ToString ("F0").Substring (0, 2);
		}
		if (score >= 100) {
			txt.text = score.ToString ("F0").Substring (0, 3);
		}
		if (score >= 1000) {
			txt.text = score.ToString ("F0").Substring (0, 4);
		}
		if (score >= 10000) {
			txt.text = score.ToString ("F0").Substring (0, 5);
		}
		if (score >= 100000) {
			txt.text = score.ToString ("F0").Substring (0, 6);
		}
		
		// With instructions open Escape only closes them; on the main menu otherwise it opens the
		// quit prompt.
		if (ins) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				instructionsPanelBack ();
			}
		} else {
			if (mainMenu1) {
				if (Input.GetKeyDown (KeyCode.Escape)) {
					quit.SetActive(true);
					gamePanel.SetActive(false);
								}
			}
		}
		
		// In play Escape toggles pause, but a first press does nothing while the game-over screen
		// is up.
		if (!mainMenu1) {
		if (Input.GetKeyDown (KeyCode.Escape) && !ispaused) {
				if (!gameOver.activeSelf) {
					PauseInPlayingMode ();
					ispaused = true;
				} 
			} else if (Input.GetKeyDown (KeyCode.Escape) && ispaused) {
							
				ResumeInPauseMode ();
				ispaused = false;
			}
		}
	}
	
		/// <summary>
		/// Cycles 0, 1, 2, 0; moveCam is set before ChangeRandomCam so the new view blends in
		/// rather than jumps.
		/// </summary>
		public void InGameCamChange(){
		camIndex ++;

		Debug.Log ("Follow Camera");

		camIndex = camIndex % 3;
		moveCam = true;
		ChangeRandomCam (camIndex);
		
		
	}

	/// <summary>
	/// View 0 centres the rig with no yaw; 1 and 2 turn it 30 degrees either way and offset it to
	/// opposite sides. Other values keep the previous targetPos.
	/// </summary>
	public void ChangeRandomCam(int num){

		if (num == 0) {
			camFollow.transform.localEulerAngles = new Vector3(0,0,0);

			targetPos = Vector3.zero;
			
		} else if (num == 1) {
			camFollow.transform.localEulerAngles = new Vector3(0,30,0);
			
			targetPos = new Vector3(-20,-5.0f,0);

		} else if (num == 2) {

			camFollow.transform.localEulerAngles = new Vector3(0,-30,0);

			targetPos = new Vector3(20,5,0);

		}
		// Without a blend in progress the camera jumps.
		if (!moveCam) {
			camFollow.transform.localPosition = targetPos;
		}
	}
	
	/// <summary>
	/// Stores which mode to resume and reloads scene 1, where Start reads the flag.
	/// </summary>
	public void restart(){
		Time.timeScale = 1;
		if (SetHorse) {
			PlayerPrefs.SetInt ("restart",1);	
			Application.LoadLevel (1);
			Time.timeScale = 1;
		} else if(!SetHorse) {
			PlayerPrefs.SetInt ("restart",2);	
			Application.LoadLevel (1);
			Time.timeScale = 1;
		}

		
	}
	
	/// <summary>
	/// Reloads scene 1 without a restart flag, so Start leaves the main menu showing.
	/// </summary>
	public void MainMenuGameOver(){

		mainMenu1 = true;
		Time.timeScale = 1;
		Application.LoadLevel (1);
		pauseMenu.SetActive (false);
		gamePanel.SetActive (false);
		gamePanelSingle.SetActive(false);

	}
	
	public void MainMenu(){
		mainMenu1 = true;
		Time.timeScale = 1;
		Application.LoadLevel (1);
		pauseMenu.SetActive (false);
		gamePanel.SetActive (false);
		gamePanelSingle.SetActive(false);

	}
	
	public void playGame(){
		// play the animation and the sound at the same time
		Time.timeScale = 1;
		Invoke ("Deactivate",6);
		// soundstate 0 unmutes every audio source, any other value mutes them all; with no saved
		// value they are left as they are.
		if (PlayerPrefs.HasKey ("soundstate")) {
			int ss = PlayerPrefs.GetInt("soundstate");
			if(ss == 0){
				for (int s = 0; s < AudioManagerScript.AudioInstence.audioSources.Length; s++) {
					
					AudioManagerScript.AudioInstence.audioSources[s].mute = false;
					
				}
				
			} else {
				for (int s = 0; s < AudioManagerScript.AudioInstence.audioSources.Length; s++) {
					
					AudioManagerScript.AudioInstence.audioSources[s].mute = true;
					
				}
				
			}
		}
		dUALHtP.SetActive (true);
		// Must be set before the generators are activated below, since their Start reads SetHorse
		// to pick lanes and horse.
		SetHorse = true;
		camFollow = TwoHorseCame;
			// Puts the rig straight at view 0 unless a blend is already running.
			ChangeRandomCam (0);
		
		AudioManagerScript.AudioInstence.RunSound (0);
		
		mainMenu1 = false;
		a = 1;
		
		gameOver.SetActive(false);
		
		mainMenu.SetActive (false);
		gamePanel.SetActive(true);
		gamePanelSingle.SetActive(false);

		horseObjects.SetActive(true);
		
	
		SingleHorse.SetActive(false);

		obstaclesGeneration.SetActive(true);
		grassGenerator.SetActive(true);

		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().enabled = true;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<SmoothFollow>().target = TwoHorse;
		
		 // Resets the spawn interval that ObstaclesGenerator shrinks during the run.
		 obstaclesGeneration.GetComponent<ObstaclesGenerator>().timeStep = 4;
		
			// Redirects Update's label writes to the two-horse panel.
			txt = DoubleScoretxt;
			grassText = doubleGrasstxt;

		otherLight.SetActive(false);

	}
	
	public void AdsCall(){
		AdsManager.Instance.ShowUnityAdmobHeyzap();
	}

	
	/// <summary>
	/// Single-horse counterpart of playGame: same steps with the single horse, camera, panel and
	/// labels, and SetHorse false.
	/// </summary>
	public void playGameSingle(){
		// play the animation and the sound at the same time++
		Time.timeScale = 1;
		if (PlayerPrefs.HasKey ("soundstate")) {
			int ss = PlayerPrefs.GetInt("soundstate");
			if(ss == 0){
				for (int s = 0; s < AudioManagerScript.AudioInstence.audioSources.Length; s++) {
					
					AudioManagerScript.AudioInstence.audioSources[s].mute = false;
					
				}
				
			} else {
				for (int s = 0; s < AudioManagerScript.AudioInstence.audioSources.Length; s++) {
					
					AudioManagerScript.AudioInstence.audioSources[s].mute = true;
					
				}
				
			}
		}
		singleHtP.SetActive (true);
		SetHorse = false;
		camFollow = Singlecam;
		
			ChangeRandomCam (0);

		AudioManagerScript.AudioInstence.RunSound (0);
		
		mainMenu1 = false;
		a = 1;
		
		gameOver.SetActive(false);
		
		mainMenu.SetActive (false);
		gamePanel.SetActive(false);
		gamePanelSingle.SetActive(true);

		SingleHorse.SetActive(true);
		
		horseObjects.SetActive(false);

		obstaclesGeneration.SetActive(true);
		grassGenerator.SetActive(true);

		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().enabled = true;
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<SmoothFollow>().target = Horse;
		
		 obstaclesGeneration.GetComponent<ObstaclesGenerator>().timeStep = 4;
		
			txt = SingleScoretxt;
			grassText =  singleGrasstxt;

		otherLight.SetActive(false);
			
						Invoke ("Deactivate",6);
	}
	
	/// <summary>
	/// Freezes play by disabling player scripts and animators rather than the time scale, switches
	/// to the pause menu and its labels, and shows an ad 0.7 seconds later.
	/// </summary>
	public void PauseInPlayingMode(){
		if (SetHorse) {
			// Two-horse mode disables every Player on Player-tagged objects; single mode only the
			// first Player1 found.
			GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");
			for (int i=0; i<players.Length; i++) {
				players[i].GetComponent<Player>().enabled=false;
			}
			GameObject[] animators = GameObject.FindGameObjectsWithTag ("animator");
			for (int i=0; i<animators.Length; i++) {
				animators[i].GetComponent<Animator>().enabled = false;
			}
			mainMenu1 = false;
			pauseMenu.SetActive (true);
			gamePanel.SetActive (false);
			gamePanelSingle.SetActive(false);
			AudioManagerScript.AudioInstence.pauseSound ();
			AudioManagerScript.AudioInstence.backGroundMusic.mute = true;
			// Swapping the labels keeps the pause menu's score and grass count current through
			// Update.
			grassText = pauseGrasstxt;
			txt = pauseScoretxt;
			Invoke("AdsCall",0.7f);
		} else {
				GameObject player = GameObject.FindGameObjectWithTag ("Player");
				player.GetComponent<Player1>().enabled = false;
				GameObject animators  = GameObject.FindGameObjectWithTag ("animator");
				animators.GetComponent<Animator>().enabled = false;
		
			mainMenu1 = false;
			pauseMenu.SetActive (true);
			gamePanel.SetActive (false);
			gamePanelSingle.SetActive(false);
			AudioManagerScript.AudioInstence.pauseSound ();
			AudioManagerScript.AudioInstence.backGroundMusic.mute = true;
			grassText = pauseGrasstxt;
			txt = pauseScoretxt;
			Invoke("AdsCall",0.7f);
		}
	}
	
	/// <summary>
	/// Reverses PauseInPlayingMode for the current mode and restores that mode's panel and labels.
	/// </summary>
	public void ResumeInPauseMode(){
		if (SetHorse) {
			Time.timeScale = 1;
			GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");
			for (int i=0; i<players.Length; i++) {
				players[i].GetComponent<Player>().enabled = true;
			}
			GameObject[] animators = GameObject.FindGameObjectsWithTag ("animator");
			for (int i=0; i<animators.Length; i++) {
				animators[i].GetComponent<Animator>().enabled = true;
			}
			mainMenu1 = false;
			pauseMenu.SetActive (false);
			gamePanel.SetActive (true);
			grassText = doubleGrasstxt;
			txt = DoubleScoretxt;
			AudioManagerScript.AudioInstence.ResumeSound ();
			AudioManagerScript.AudioInstence.backGroundMusic.mute = false;
		} else {
			Time.timeScale = 1;
				GameObject player = GameObject.FindGameObjectWithTag ("Player");
				player.GetComponent<Player1>().enabled = true;
				GameObject animators = GameObject.FindGameObjectWithTag ("animator");
				animators.GetComponent<Animator>().enabled = true;
			mainMenu1 = false;
			pauseMenu.SetActive (false);
			gamePanelSingle.SetActive (true);
			grassText = singleGrasstxt;
			txt = SingleScoretxt;
			AudioManagerScript.AudioInstence.ResumeSound ();
			AudioManagerScript.AudioInstence.backGroundMusic.mute = false;
		}
	}
	
	/// <summary>
	/// Compares the score truncated to int with the saved best, e.g. score 57.9 against a saved 50
	/// saves and shows 57.
	/// </summary>
	public void scorecheck(){
		mainMenu1 = false;
		if (PlayerPrefs.HasKey ("BestScore")) {
			BestScore = PlayerPrefs.GetInt ("BestScore");
			if ((int)score > BestScore) {
				BestScore = (int)score;
				
				PlayerPrefs.SetInt ("BestScore", BestScore);
				
				BestScoreText.text = BestScore.ToString ("F0");
			} else {
				BestScoreText.text = BestScore.ToString ("F0");
			}
		} else {
			// No saved best yet, so the truncated score becomes it.
			PlayerPrefs.SetInt ("BestScore", (int)score);
			
			BestScoreText.text = score.ToString ("F0");
			
		}
	}
	
	/// <summary>
	/// Deactivating both generators stops their Update, so no new obstacles or grass spawn.
	/// </summary>
	public void GrassObstaclesDestroy(){
		obstaclesGeneration.SetActive (false);
		grassGenerator.SetActive (false);
		}
	
	/// <summary>
	/// musicstate 1 means muted, 0 playing; the music-off icon is shown while muted.
	/// </summary>
	public void musicBtnTap(){
		if (AudioManagerScript.AudioInstence.backGroundMusic.mute) {
			PlayerPrefs.SetInt ("musicstate", 0);
			AudioManagerScript.AudioInstence.backGroundMusic.mute = false;
			musicoffbutton.SetActive(false);
		} else {
			PlayerPrefs.SetInt ("musicstate", 1);
			musicoffbutton.SetActive(true);
			AudioManagerScript.AudioInstence.backGroundMusic.mute = true;
			
		}
	}
	/// <summary>
	/// Uses the icon's visibility as the current state and only records soundstate; the mute is
	/// applied when playGame or playGameSingle next runs.
	/// </summary>
	public void SoundBtnTap(){
		if (soundoffbutton.activeSelf) {
			PlayerPrefs.SetInt ("soundstate", 0);
			soundoffbutton.SetActive (false);
		} else {
			PlayerPrefs.SetInt ("soundstate", 1);
			soundoffbutton.SetActive (true);
		}
	}
	
	public void YesQuit(){
		Application.Quit();
	}
	/// <summary>
	/// Closes the quit prompt opened by Escape on the main menu.
	/// </summary>
	public void NoQuit(){
		Time.timeScale = 1;
		quit.SetActive (false);
	}
	
	public void share(){
		SocialNetworks.ShareURL("Temple Horse Racing Adventure 3D","https://play.google.com/store/apps/details?id=com.example.temple.horse.riding.adventure.game");
	}
	public void moreapps(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	/// <summary>
	/// Sets ins so Escape returns to the main menu.
	/// </summary>
	public void instructionsPanel(){
		ins = true;
		InstructionPanel.SetActive (true);
		mainMenu.SetActive (false);
	}
	
	public void instructionsPanelBack(){
			Time.timeScale =1;
		ins = false;
		InstructionPanel.SetActive (false);
		mainMenu.SetActive (true);
	}
	

}
