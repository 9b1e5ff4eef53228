/*
 * Keeps one music object alive across scenes (later copies destroy themselves) that follows the
 * main camera and mutes its AudioSources while the enable_sound setting is off.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {

	public static BackgroundMusic instance;

	private AudioSource[] audios;
	private bool mute = false;
	
	void Awake () {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		audios = GetComponents<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}
	
	void Update () {
		transform.position = Camera.main.transform.position;
		if(mute == Utils.PlayerPrefsGetBool("enable_sound", true))
		{
			mute = !mute;
			foreach(AudioSource source in audios)
			{
				source.mute = mute;
			}
		}
	}
}
