/*
 * Plays the Credits lines one after another on the shared AnimateDialogue, then reloads the dating
 * scene. Start removes the BackingTrack object, plays the title animation and shows the first
 * line. Each finished-line event from AnimateDialogue then schedules either the next line or the
 * restart.
 */
using UnityEngine;

public class EndCredits : MonoBehaviour {

	
	public string[] Credits;
	
	private AnimateDialogue _animateDialogue;
	
	private int _textIndex;
	
	private Animation _titleShutters;
	
	void Awake ()
	{
		_animateDialogue = FindObjectOfType<AnimateDialogue>();
		
		_titleShutters = GameObject.Find ("Title").GetComponent<Animation>();
		
	}
	
	// Use this for initialization
	void Start () 
	{
		
		GameObject backingTrack = GameObject.Find ("BackingTrack");
		if (backingTrack != null) Destroy (backingTrack);
		
		_titleShutters.Play ();
		StartCreditsSequence();
		
	}
	
	void OnEnable ()
	{
		
		AnimateDialogue.EventIntroLineFinishedAnimating += HandleEventTextFinishedAnimating;
		
	}
	
	void OnDisable ()
	{
		
		AnimateDialogue.EventIntroLineFinishedAnimating -= HandleEventTextFinishedAnimating;
		
	}
	
	void HandleEventTextFinishedAnimating ()
	{
		
		// Start leaves the index at 1, so only the gap after the first line is 2.4 s. Later gaps
		// are 1 s, and once every line has shown, the scene reloads 2 s later.
		if (_textIndex < 2) {
			
			Invoke ("PlayNextLine", 2.4f);
			
			
		} else if (_textIndex < Credits.Length) {
			Invoke ("PlayNextLine", 1);
		} else {
			
			Invoke ("RestartGame", 2);
		}
		
	}
	
	
	void RestartGame ()
	{
		Application.LoadLevel ("DatingDialogue");
		
	}
	
	void PlayNextLine ()
	{
		
		_animateDialogue.ClearIntroText ();
		
		_animateDialogue.PlayIntroText (Credits [_textIndex]);
		_textIndex++;
		
	}
	
	public void StartCreditsSequence ()
	{
		
		_animateDialogue.PlayIntroText (Credits [_textIndex]);
		_textIndex++;
	}
}
