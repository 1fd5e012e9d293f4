/*
 * Runs one timed date and the flow around it. Awake wires up the other managers and sends the
 * player to the credits once the persisted date count reaches NumberOfDates. The state goes from
 * Intro to Start when IntroManager reports the titles are done, then to Game on the Start button.
 * If the intro was already seen, StartGame runs half a second into Start instead. In Game, Update
 * times the date; EndGame then bumps the count and reloads the scene.
 */
using UnityEngine;
using DG.Tweening;

public class GameManager : MonoBehaviour {

	public delegate void DateOver();
	/// <summary>
	/// Starting from an empty delegate lets Update raise the event without a null check when
	/// nothing subscribes.
	/// </summary>
	public static event DateOver EventDateOver = delegate { };

	public enum GameStates
	{
		Intro,
		Start,
		Game,
	}
	public float DateLength = 10f;
	public int NumberOfDates = 10;

	private float _gameTimer;
	private QuestionGenerator _questionGenerator;
	private ResponseGenerator _responseGenerator;
	private DatePersonality _datePersonality;
	private XmlParser _xmlParser;
	private AnimateDialogue _animateDialogue;

	private bool _gameStarted;
	private Animation _cameraAnimation;
	private Animation _titleAnimation;
	private bool _dateFinished;
	private Transform _clockHand;
	private GameObject _title;
	private GameObject _titleTop;
	private GameObject _titleBottom;
	private GameObject _creditsCam;

	private IntroManager _introManager;

	private PreservedInformation _preservedInformation;

	private AudioSource _bellSFX;
	private GameStates _gameState;

	public bool GameStarted
	{
		get{ return _gameStarted;}
	}

	public bool DateFinished
	{
		get{ return _dateFinished;}
	}

	public GameStates GameState
	{
		get{ return _gameState;}
	}

	void Awake(){
		_gameState = GameStates.Intro;

		_questionGenerator = FindObjectOfType<QuestionGenerator>();
		_responseGenerator = FindObjectOfType<ResponseGenerator>();
		_datePersonality = FindObjectOfType<DatePersonality>();
		_xmlParser = FindObjectOfType<XmlParser>();
		_animateDialogue = FindObjectOfType<AnimateDialogue>();
		_introManager = FindObjectOfType<IntroManager>();
		_preservedInformation = FindObjectOfType<PreservedInformation>();

		_creditsCam = GameObject.Find("CreditsCam");

		//check if we've seen the end yet, and if so, show credits
		if (_preservedInformation.NumberOfDates == NumberOfDates){

			// Reset runs before the credits load; ResetGame is what raises this count before each
			// reload.
			_preservedInformation.Reset ();
			Application.LoadLevel("EndCredits");
		}

		_creditsCam.SetActive (false);

		_xmlParser.Setup();
		SetUpNewDate();
		
		_responseGenerator.Setup();
		_cameraAnimation = GameObject.Find("MainCamera").GetComponent<Animation>();
		_titleAnimation = GameObject.Find ("Canvas/Title").GetComponent<Animation>();
		
		Cursor.visible = false;
		
		_clockHand = GameObject.Find("clock/clockHand").transform;

		_title = GameObject.Find ("Title");
		_titleTop = GameObject.Find ("TitleTop");
		_titleBottom = GameObject.Find ("TitleBottom");

		_bellSFX = GameObject.Find ("BellSFX").GetComponent<AudioSource> ();

		_titleTop.SetActive (false);
		_titleBottom.SetActive (false);

		// StartGame sets IntroSeen, so after the first date each reload drops the intro camera and
		// keeps the title visible.
		if(_preservedInformation.IntroSeen){

			GameObject.Find ("IntroCam").SetActive (false);

		}else{

			BackingTrackSingleton.Instance.PlayIntro ();
			_title.SetActive(false);
			
		}

	}

	void OnEnable(){

		_introManager.EventTitlesComplete += HandleEventTitlesComplete;
	}

	void OnDisable(){
		
		_introManager.EventTitlesComplete -= HandleEventTitlesComplete;
	}

	void HandleEventTitlesComplete ()
	{
		BackingTrackSingleton.Instance.PlayMainTrack();
		_title.SetActive(true);
		_gameState = GameStates.Start;

		_titleTop.SetActive(true);
		_titleBottom.SetActive(true);
	}

	void SetUpNewDate(){
		
		_datePersonality.Setup();
		
	}

	public void EndGame()
	{
		_animateDialogue.ClearQuestionText();
		_titleAnimation.Play("CloseTitle");
		// The one-second delay lets CloseTitle play before ResetGame reloads the scene.
		Invoke("ResetGame", 1);
	}

	void ResetGame (){
		_preservedInformation.NumberOfDates ++;
		Application.LoadLevel("DatingDialogue");
		
	}

	void Start () {

		if(!_preservedInformation.IntroSeen){

			_introManager.StartTitleSequence();
		}else{
			Invoke ("StartGame", .5f);
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		switch (_gameState) {

		case GameStates.Intro:
			break;

		case GameStates.Start:
			// The Start button only counts before the timer has ended a date.
			if(!_dateFinished){
				
				if (Input.GetButtonDown("Start"))
				{
					StartGame();
					
				}
			}
			
			break;
		case GameStates.Game:

			_gameTimer += Time.deltaTime;
			// _dateFinished gates this block so the bell and EventDateOver fire once per date.
			// With DateLength 10, they fire on the first frame where the summed deltas reach 10 s.
			if(!_dateFinished && _gameTimer >= DateLength)
			{
				_gameTimer = 0;
				Debug.Log ("date over!!  " + _gameTimer);
				_bellSFX.Play ();
				_dateFinished = true;
				EventDateOver();
			}

			break;
		
		
		}



	}

	void StartGame ()
	{
		_gameState = GameStates.Game;
		_gameStarted = true;

		_preservedInformation.IntroSeen = true;

		_cameraAnimation.Play();
		_titleAnimation.Play("OpenTitle");
		_responseGenerator.StartDate();
		_questionGenerator.StartDate();
		// Adds a full 360-degree turn about local Y over DateLength with linear easing, so the
		// hand tracks the timer: with DateLength 10 it turns 36 degrees per second.
		_clockHand.DOLocalRotate(new Vector3(0,360,0),DateLength,RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
		

	}
}
