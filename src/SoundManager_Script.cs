/*
 * Plays the game's sounds through AudioSources on this object's children, chosen by child index.
 * Child 0 carries music, 2 short UI effects, 3 the level complete or fail clip, 4 the engine
 * start, and 5 to 7 engine sounds. Engine clips 1 and 4, 2 and 5, and 3 and 6 share a source.
 * Awake stores the first instance in a static field that other scripts call through. Reordering
 * the children changes which source each method drives.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager_Script : MonoBehaviour {
	/// <summary>
	/// Set only by the first instance's Awake; later instances leave it as it is.
	/// </summary>
	public static SoundManager_Script _instance;
	public Slider volumeSilder;
	public Slider musicSilder;
	public AudioClip gpSound,buttonClick;
	public AudioClip levelFail,levelComplete;
	public AudioClip eningeStartSound;
	public AudioClip enginesound1,enginesound2,enginesound3,enginesound4,enginesound5,enginesound6;
	public AudioClip sprayEffect,textcoimgEffect;
	public AudioClip wrenchsoundEffect;
	public AudioClip textComingIn;
	public AudioClip[] mmSound;
	public  AudioSource MusicAudioSource;

	void Awake () {

		if (_instance == null) 
		{
			_instance = this;
		} 

	}
	public void Start(){
		// Acts on the first AudioSource on MusicAudioSource's game object and starts it at volume
		// 0.2.
		MusicAudioSource.GetComponent<AudioSource> ().volume = 0.2f;
		MusicAudioSource.GetComponent<AudioSource> ().enabled = true;
		MusicAudioSource.gameObject.SetActive (true);
	}
	/// <summary>
	/// Slider handler: the global listener volume scales every source at once. The value is also
	/// stored under savedVolume.
	/// </summary>
	public  void changeVolume()
	{
		AudioListener.volume = volumeSilder.value ;
		PlayerPrefs.SetFloat("savedVolume",volumeSilder.value);
	}
	/// <summary>
	/// Changes only the music source on child 0, leaving effects and engines at their own volume,
	/// and stores the value under savedMusicVolume.
	/// </summary>
	public void changeMusic_Vol()
	{
		transform.GetChild(0).GetComponent<AudioSource> ().volume = musicSilder.value;
		PlayerPrefs.SetFloat("savedMusicVolume",musicSilder.value);
	}



	/// <summary>
	/// These setters match the slider handlers but take the value directly and write nothing to
	/// PlayerPrefs.
	/// </summary>
	public void set_AudioListinerVolume(float temp){
		AudioListener.volume = temp;
	}

	public void set_AudioListinerMusic(float temp)
	{
		transform.GetChild(0).GetComponent<AudioSource> ().volume =  temp;
	}
	// Sounds code Function
	public void playMusic_MM()
	{
		// Random.Range's int overload excludes the max, so any index from 0 to Length-1
		// can come up. An empty mmSound array throws here.
		transform.GetChild(0).GetComponent<AudioSource> ().clip = mmSound [Random.Range (0, mmSound.Length)];
		// Stops any level result clip on child 3 so it does not overlap the menu music.
		Stop_levelFail_Or_CompleteSound ();
		// Resetting to 0.2 overrides any music slider value applied earlier.
		transform.GetChild(0).GetComponent<AudioSource> ().volume = 0.2f;
		transform.GetChild(0).GetComponent<AudioSource> ().Play ();
	}
	public void playEninge()
	{
		transform.GetChild(4).GetComponent<AudioSource> ().clip = eningeStartSound;
		transform.GetChild(4).GetComponent<AudioSource> ().Play ();

	}
	/// <summary>
	/// Uses the same source as the menu music, so the gameplay clip replaces the menu clip and the
	/// two never play together.
	/// </summary>
	public void playMusic_GP()
	{
		transform.GetChild(0).GetComponent<AudioSource> ().clip = gpSound;
		transform.GetChild(0).GetComponent<AudioSource> ().Play();
	}
	public void StopMusic_MM(){

		transform.GetChild(0).GetComponent<AudioSource> ().Stop();

	}
	/// <summary>
	/// Both StopMusic_MM and gp_Sound_Stop stop child 0, whichever clip it holds.
	/// </summary>
	public void gp_Sound_Stop()
	{
		transform.GetChild(0).GetComponent<AudioSource> ().Stop ();
	}
	/// <summary>
	/// After Stop, Play starts the current clip from its beginning.
	/// </summary>
	public  void gp_Sound_Resume()
	{
		transform.GetChild(0).GetComponent<AudioSource> ().Play ();
	}


	/// <summary>
	/// Only the three engine sources stop; the start sound on child 4 keeps playing.
	/// </summary>
	public  void StopAllEngineSounds()
	{
		transform.GetChild(5).GetComponent<AudioSource> ().Stop ();
		transform.GetChild(6).GetComponent<AudioSource> ().Stop ();
		transform.GetChild(7).GetComponent<AudioSource> ().Stop ();

	}
	/// <summary>
	/// Each EngineSound method swaps the clip on its source and plays it from the start, cutting
	/// off what that source was playing.
	/// </summary>
	public  void EngineSound1()
	{
		transform.GetChild(5).GetComponent<AudioSource> ().clip = enginesound1;
		transform.GetChild(5).GetComponent<AudioSource> ().Play ();
	}
	public  void EngineSound2()
	{
		transform.GetChild(6).GetComponent<AudioSource> ().clip = enginesound2;
		transform.GetChild(6).GetComponent<AudioSource> ().Play ();
	}
	public  void EngineSound3()
	{
		transform.GetChild(7).GetComponent<AudioSource> ().clip = enginesound3;
		transform.GetChild(7).GetComponent<AudioSource> ().Play ();
	}
	public void EngineSound4()
	{
		transform.GetChild(5).GetComponent<AudioSource> ().clip = enginesound4;
		transform.GetChild(5).GetComponent<AudioSource> ().Play ();
	}
	public void EngineSound5()
	{
		transform.GetChild(6).GetComponent<AudioSource> ().clip = enginesound5;
		transform.GetChild(6).GetComponent<AudioSource> ().Play ();
	}
	public void EngineSound6()
	{
		transform.GetChild(7).GetComponent<AudioSource> ().clip = enginesound6;
		transform.GetChild(7).GetComponent<AudioSource> ().Play ();
	}
	/// <summary>
	/// All effects share child 2, so a new effect cuts off the one before it.
	/// </summary>
	public void buttonClickSound()
	{
		transform.GetChild(2).GetComponent<AudioSource> ().clip =buttonClick;
		transform.GetChild(2).GetComponent<AudioSource> ().Play();
	}
	public void wrechSound()
	{
		transform.GetChild(2).GetComponent<AudioSource> ().clip =wrenchsoundEffect;
		transform.GetChild(2).GetComponent<AudioSource> ().Play();
	}
	public  void TextComeInSound()
	{
		transform.GetChild(2).GetComponent<AudioSource>().clip = textComingIn;

		transform.GetChild(2).GetComponent<AudioSource>().Play();
	}
	public  void spraysound()
	{
		transform.GetChild(2).GetComponent<AudioSource> ().clip =sprayEffect;
		transform.GetChild(2).GetComponent<AudioSource> ().Play();
	}
	/// <summary>
	/// The source is enabled first because Play has no effect on a disabled AudioSource.
	/// </summary>
	public void CompleteSound()
	{
		transform.GetChild(3).GetComponent<AudioSource> ().clip =levelComplete;
		transform.GetChild(3).GetComponent<AudioSource> ().enabled = true;
		transform.GetChild(3).GetComponent<AudioSource> ().Play ();
	}
	public  void levelFailSound()
	{
		transform.GetChild(3).GetComponent<AudioSource> ().clip =levelFail;
		transform.GetChild(3).GetComponent<AudioSource> ().enabled = true;
		transform.GetChild(3).GetComponent<AudioSource> ().Play ();
	}
	public void Stop_levelFail_Or_CompleteSound()
	{
		transform.GetChild(3).GetComponent<AudioSource> ().Stop ();
	}

}
