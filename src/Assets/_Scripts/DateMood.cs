/*
 * Keeps the date's mood as Good, Neutral or Bad and drives the "pugModel" Animator to match. Awake
 * picks a random starting mood. Each mood reported by ResponseGenerator then moves a running score
 * up or down. When the score reaches +3 the mood rises one step, and at -2 it falls one step. The
 * score resets to zero whenever the mood would change.
 */
using UnityEngine;

public class DateMood : MonoBehaviour {


	public enum MoodStates{
		Good,
		Neutral,
		Bad
	}

	const int MOOD_UP_SCORE = 3;
	const int MOOD_DOWN_SCORE = -2;

	public MoodStates MoodState;

	private int _moodScore;

	private Animator _dateAnimator;

	private ResponseGenerator _responseGenerator;


	void Awake()
	{
		_dateAnimator = GameObject.Find("pugModel").GetComponent<Animator>();
		_responseGenerator = FindObjectOfType<ResponseGenerator>();

		// The integer Range excludes its upper bound, so mood is 0, 1 or 2, matching the cases
		// below.
		int mood = UnityEngine.Random.Range(0,3);

		switch(mood){
		case 2:
			MoodState = MoodStates.Good;
			_dateAnimator.CrossFade ("good_idle", 0);
			break;
		case 1:
			MoodState = MoodStates.Neutral;
			_dateAnimator.CrossFade ("neutral_idle", 0);
			break;
		case 0:
			MoodState = MoodStates.Bad;
			_dateAnimator.CrossFade ("bad_idle", 0);
			break;
			
		}
		
		_dateAnimator.SetInteger("mood", mood);

		_moodScore = 0;
	}

	void OnEnable()
	{
		// _responseGenerator is set in Awake, which runs before OnEnable.
		_responseGenerator.EventResponseMoodGiven += HandleEventResponseMoodGiven;
	}

	void OnDisable()
	{

		_responseGenerator.EventResponseMoodGiven -= HandleEventResponseMoodGiven;
	}

	void HandleEventResponseMoodGiven (int mood)
	{
		int moodChange = 0;
		// A reported 1 or 2 adds one, 0 subtracts one, and any other value leaves the score
		// unchanged.
		if(mood == 2 || mood == 1)
		{

			moodChange = 1;

		}else if(mood == 0){

			moodChange = -1;

		}

		_moodScore += moodChange;

		CheckMoodScore ();
	}


	void CheckMoodScore()
	{

		// The score moves by at most one from zero, so it hits these exact values. For example,
		// +1, +1, -1, +1, +1 gives 1, 2, 1, 2, 3, and the mood rises.
		if(_moodScore == MOOD_UP_SCORE)
		{
			IncreaseMood ();
			_moodScore = 0;
		}else if(_moodScore == MOOD_DOWN_SCORE){

			DecreaseMood ();
			_moodScore = 0;
		}

	}

	void IncreaseMood()
	{

		// A Good mood has no case here, so it stays Good while the score still resets.
		switch(MoodState){
		case MoodStates.Neutral:
			MoodState = MoodStates.Good;
			_dateAnimator.SetTrigger("neutralToGood");
			_dateAnimator.SetInteger("mood", 2);
			break;
		case MoodStates.Bad:
			MoodState = MoodStates.Neutral;
			_dateAnimator.SetTrigger("badToNeutral");
			_dateAnimator.SetInteger("mood", 1);
			break;

		}
	}

	void DecreaseMood()
	{

		switch(MoodState){
		case MoodStates.Good:
			MoodState = MoodStates.Neutral;
			_dateAnimator.SetTrigger("goodToNeutral");
			_dateAnimator.SetInteger("mood", 1);
			break;
		case MoodStates.Neutral:
			MoodState = MoodStates.Bad;
			// MoodState changes at once, but the animator trigger is sent one second later.
			Invoke("SetNeutralToBadTrigger", 1);
			break;

		}
	}

    void SetNeutralToBadTrigger ()
	{
		_dateAnimator.SetTrigger("neutralToBad");
		_dateAnimator.SetInteger("mood", 0);
	}
}
