/*
 * Wraps one AudioSource, found on this object in Awake, behind static calls, so Awake must run
 * before any of them. disableSound stops and disables the source; while sound is off, both play
 * calls return at once. Clips load by name from Resources under the audio folder.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour{
	
	protected static bool soundEnabled = true;
	public static AudioSource mainAudio;
	public static bool initialized = false;
	
	protected static SoundManager _instance;
	
	
	void Awake(){
		_instance = this;
		mainAudio = GetComponent(typeof(AudioSource)) as AudioSource;
	}
	
	
	public static void init(){
		initialized = true;
		// soundEnabled starts true, so this call returns early unless disableSound ran first.
		enableSound();
	}
	
	
	
	public static void enableSound(){
		
		if(soundEnabled == true) return;
		
		soundEnabled = true;
		SoundManager.mainAudio.enabled = true;
		
		
	}
	
	public static void disableSound(){
		
		if(soundEnabled == false) return;
		
		soundEnabled = false;
		SoundManager.mainAudio.Stop();
	 	SoundManager.mainAudio.enabled = false;
		
	}
	
	public static void playSoundOnce(string soundName){
		if(soundEnabled == false) return;
		
		mainAudio.PlayOneShot(Resources.Load("audio/"+soundName) as AudioClip);
		
	}
	
	
	public static void playLoopedSound(string soundName){
		
		if(soundEnabled == false) return;
		
		SoundManager.mainAudio.Stop();
		
		mainAudio.clip = Resources.Load("audio/"+soundName) as AudioClip;
		mainAudio.loop = true;
		mainAudio.Play();
		
		
	}
	
	
	
}
