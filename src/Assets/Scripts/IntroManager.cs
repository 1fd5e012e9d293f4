/*
 * Shows IntroTextSequence line by line through AnimateDialogue once StartTitleSequence displays
 * the first entry. Each finished-line event waits 1.9 s, then either shows the next line or, after
 * the last one, raises EventTitlesComplete. It then removes the intro camera, the intro text and
 * this component.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour {

	public delegate void TitleEvent();
	public event TitleEvent EventTitlesComplete = delegate { };


	public string[] IntroTextSequence;

	private AnimateDialogue _animateDialogue;

	private int _textIndex;

	private bool _introPlayed;

	private GameObject _introText;
	private GameObject _introCam;

	
	void Awake ()
	{
		_animateDialogue = FindObjectOfType<AnimateDialogue>();

		_introText = GameObject.Find("IntroText");
		_introCam = GameObject.Find("IntroCam");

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

		if(_textIndex < IntroTextSequence.Length){

			Invoke("PlayNextLine", 1.9f);


		}else{

			Invoke("StartGame", 1.9f);
		}

	}

	void PlayNextLine()
	{

		_animateDialogue.ClearIntroText();

		_animateDialogue.PlayIntroText(IntroTextSequence[_textIndex]);
		_textIndex++;

	}

	void StartGame ()
	{
		EventTitlesComplete();

		Destroy (_introCam);
		Destroy (_introText);
		// Destroying the component also runs OnDisable, which unhooks the handler so later
		// dialogue events no longer reach it.
		Destroy (this);
	
	}

	public void StartTitleSequence()
	{

		_animateDialogue.PlayIntroText(IntroTextSequence[_textIndex]);
		_textIndex++;
	}

}
