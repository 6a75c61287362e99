using UnityEngine;

/// <summary>
/// Plays the music and the effect sounds; other scripts reach it through AudioInstence. The
/// per-horse arrays are indexed by horseNum.
/// </summary>
public class AudioManagerScript : MonoBehaviour {

	public AudioSource backGroundMusic;

	// Every effect source; the ones below are among them.
	public AudioSource[] audioSources;

	public AudioSource[] runSounds;
	public AudioSource[] whinnySounds;
	public AudioSource[] jumpSounds;
	public AudioSource[] dieSounds;
	public AudioSource[] collectSounds;

	private static AudioManagerScript audioInstence;
	public static AudioManagerScript AudioInstence{
		get{
			return audioInstence;
		}
	}

	void Awake () {
		audioInstence = this;
	}

	/// <summary>
	/// musicstate 1, stored by GUIManager.musicBtnTap, starts the music muted.
	/// </summary>
	void Start () {
		backGroundMusic.mute = PlayerPrefs.GetInt ("musicstate") == 1;
		backGroundMusic.Play ();
	}

	public void RunSound(int num){
		runSounds [num].Play ();
	}

	public void horseWhinny(int horseNum){
		whinnySounds [horseNum].Play ();
	}

	public void jumpSound(int horseNum){
		jumpSounds [horseNum].Play ();
	}

	public void horseDie(int horseNum){
		dieSounds [horseNum].Play ();
	}

	public void Collectable(int horseNum){
		collectSounds [horseNum].Play ();
	}

	public void pauseSound(){
		for (int s = 0; s < audioSources.Length; s++) {
			audioSources [s].Pause ();
		}
	}

	public void ResumeSound(){
		for (int s = 0; s < audioSources.Length; s++) {
			audioSources [s].UnPause ();
		}
	}
}
