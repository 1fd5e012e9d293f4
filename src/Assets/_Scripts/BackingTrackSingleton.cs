/*
 * Keeps a single music player alive across scene loads and switches its AudioSource between an
 * intro clip and a main clip.
 */
using UnityEngine;


[RequireComponent(typeof(AudioSource))]

public class BackingTrackSingleton : MonoBehaviour {

	public AudioClip _introTrack;
	public AudioClip _normalTrack;

	private AudioSource _backingTrack;

	private static BackingTrackSingleton instance = null;
	
	public static BackingTrackSingleton Instance{
		get{
			return instance;
		}
	}

	bool _playedIntro;
	
	void Awake() {
		if(instance !=null && instance!=this){
			Debug.Log ("Destroying fraud");
			// Returning here keeps the duplicate from being marked DontDestroyOnLoad; the first
			// instance stays.
			Destroy (this.gameObject);
			return;
			
		}else{
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	
		_backingTrack = GetComponent<AudioSource>();
		
		
	}

	public void PlayIntro()
	{
		_backingTrack.clip = _introTrack;
		_backingTrack.Play ();
	}

	public void PlayMainTrack()
	{

		_backingTrack.Stop ();
		_backingTrack.clip = _normalTrack;

		_backingTrack.Play ();
	}

}
