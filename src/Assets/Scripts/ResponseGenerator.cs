/*
 * Turns events from the question, typing and game systems into the date's spoken lines. It picks
 * answer templates from OptionLibrary by bucket name, fills their placeholders and hands the text
 * to AnimateDialogue. Text containing '%' is split into sections that play one after another. When
 * the last section finishes, EventResponseAsked reports the stored reply type so the next exchange
 * can begin. Update plays a single goodbye after the date ends, and plays a filler line whenever
 * the player stays idle too long while the game state is Game. Setup must run before Update, and
 * StartDate must run before any other handler, because those methods assign the fields that the
 * handlers read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ResponseGenerator : MonoBehaviour
{
    public delegate void ResponseAsked(string reply);
    /// <summary>
    /// Each event starts with an empty handler, so raising it never fails when nobody has
    /// subscribed.
    /// </summary>
    public static event ResponseAsked EventResponseAsked = x => { };

    public delegate void ResponseMoodGiven(int mood);
    /// <summary>
    /// Unlike the other two events this one is not static, so a listener needs a reference to this
    /// component. Its value is 0, 1 or 2 from Update's filler lines, or whatever
    /// _personality.ContainsInterest returns.
    /// </summary>
    public event ResponseMoodGiven EventResponseMoodGiven = x => { };

    public delegate void EmotionResponse(string inCommon);
    public static event EmotionResponse EventEmotionResponse = x => { };

    private const float TIME_BETWEEN_TEXT_LINES = 7f;
    /// <summary>
    /// Seconds of idle time before a filler line plays. Every reply and every finished animation
    /// sets _timer back to zero.
    /// </summary>
    public float TimeBetweenSentences = 18f;

    private const float TIME_TO_READ_WORD = 0.2f;
    public int MaxCharactersPerLine = 70;

    /// <summary>
    /// These hold the sections of the current '%'-split text and the index of the next one to play.
    /// FormatForPauses fills them and HandleEventTextFinishedAnimating works through them.
    /// </summary>
    private List<string> _textSectionsForCoroutine;
    private int _textSectionsIndex;

    /// <summary>
    /// This reply type is sent with EventResponseAsked once all text has played. After the date
    /// ends, it is only sent when it is "goodbye" or "endOfDate".
    /// </summary>
    private string _replyGivenForEvent;

    DatePersonality _personality;

    float _timer;

    private AnimateDialogue _animateDialogue;
    private QuestionGenerator _questionGenerator;
    private GenreMix _genreMix;

    private bool _dateOver;
    private GameManager _gameManager;
    private PauseMenu _pauseMenu;


    /// <summary>
    /// The scene objects are looked up once here, and Update reads _pauseMenu, _gameManager and
    /// _questionGenerator on every frame.
    /// </summary>
    public void Setup()
    {
        _personality = FindObjectOfType<DatePersonality>();
        
        _textSectionsForCoroutine = new List<string>();
        _questionGenerator = FindObjectOfType<QuestionGenerator>();
        _genreMix = FindObjectOfType<GenreMix>();
        _gameManager = FindObjectOfType<GameManager>();
        _pauseMenu = FindObjectOfType<PauseMenu>();
    }

    private void InitialiseReplies()
    {
        _animateDialogue = this.GetComponent<AnimateDialogue>();
    }

    public void StartDate()
    {
        _dateOver = false;

        // This is set before the greeting plays, so that when the greeting finishes, listeners
        // receive "nameType" as the next step.
        _replyGivenForEvent = "nameType";
        InitialiseReplies();

        string greeting = GenerateGreeting();

        if (greeting.Contains("%"))
        {
            FormatForPauses(greeting);
        }
        else
        {
            _animateDialogue.PlayText(greeting);
        }
    }

    void OnEnable()
    {
        QuestionGenerator.EventQuestionAsked += HandleEventQuestionAsked;
        QuestionGenerator.EventTypingResponse += HandleEventTypedResponseGiven;
        AnimateDialogue.EventTextFinishedAnimating += HandleEventTextFinishedAnimating;
        GameManager.EventDateOver += HandleEventDateOver;
    }

    void OnDisable()
    {
        QuestionGenerator.EventQuestionAsked -= HandleEventQuestionAsked;
        QuestionGenerator.EventTypingResponse -= HandleEventTypedResponseGiven;
        AnimateDialogue.EventTextFinishedAnimating -= HandleEventTextFinishedAnimating;
        GameManager.EventDateOver -= HandleEventDateOver;
    }

    /// <summary>
    /// Because this is a field rather than a local, a case in HandleEventQuestionAsked that does
    /// not assign it leaves the previous answer in place for the later reads of reply and emotion.
    /// </summary>
    AnswerVO answer;

    void Update()
    {
        if(!_pauseMenu.Paused) 
        { 
            // The goodbye waits until no text is playing, so it does not cut into a line. Clearing
            // _dateOver afterwards makes it play only once.
            if(_dateOver && !_animateDialogue.TextPlaying)
            {
                answer = OptionLibrary.ReturnRandomAnswer("goodbye");

                _replyGivenForEvent = answer.reply;

                string replyResponse = answer.text;

                // Passing an empty choice only fills [NAME]. A template without [THING] gains a
                // trailing space from this call.
                replyResponse = FormatSentence(replyResponse, string.Empty);

                if (replyResponse.Contains("%"))
                {
                    FormatForPauses(replyResponse);
                }
                else
                {
                    _animateDialogue.PlayText(replyResponse);
                }

                _dateOver = false;
            }

            //ONLY KEEP TALKING WHILE THE GAME IS RUNNING AND THE PLAYER IS NOT TYPING
            if (_gameManager.GameState == GameManager.GameStates.Game)
            {
                if (!_questionGenerator.TypingActive)
                {
                    _timer += Time.deltaTime;

                    // With the default of 18 seconds, a player who neither types nor gets a reply
                    // hears a filler line every 18 seconds.
                    if (_timer >= TimeBetweenSentences)
                    {
                        AnswerVO response = OptionLibrary.ReturnRandomAnswer("pause");

                        _animateDialogue.PlayText(response.text);
                        _timer = 0f;

                        int mood = 0;

                        // Filler emotions map "positive" to 2, "neutral" to 1 and anything else to
                        // 0.
                        switch (response.emotion)
                        {
                            case "positive":
                                mood = 2;
                                break;
                            case "neutral":
                                mood = 1;
                                break;
                        }

                        EventResponseMoodGiven(mood);
                    }
                }
            }
        }
    }

    void HandleEventDateOver()
    {
        Debug.Log("date over!");
        _dateOver = true;
        // Stopping the text coroutines lets TextPlaying go false, so Update can start the goodbye
        // on a later frame.
        _animateDialogue.StopAllTextCoroutines();
    }

	//GENERATE AND RETURN GREETING STRING
	private string GenerateGreeting()
	{
        AnswerVO greeting = OptionLibrary.ReturnRandomAnswer("greet");

		// The date's own name fills [THING], or it is appended after a space if the template has
		// no [THING].
		return FormatSentence(greeting.text, _personality.Name);
	}

    // REPLY TO PLAYER INPUT (NAME AND TYPER)
	private void HandleEventTypedResponseGiven(string reply)
	{
		_timer = 0f;

		string replyResponse = string.Empty;
        // The bucket name is built from the typed reply kind, so for example "name" looks up
        // "nameReply".
        AnswerVO typedAnswer = OptionLibrary.ReturnRandomAnswer(reply + "Reply");

        EventEmotionResponse(typedAnswer.emotion);

        replyResponse = typedAnswer.text;

        _replyGivenForEvent = typedAnswer.reply;

        // The player's text is uppercased and has one pronoun form swapped, so it reads back from
        // the date's side.
        string typedText = FormatForTyped(_questionGenerator.TypedString);

        if (replyResponse.Contains("[THING]"))
        {
            // The typed text is only used when the template asks for it. Otherwise the empty
            // choice just fills [NAME] and appends a space.
            replyResponse = FormatSentence(replyResponse, typedText);
        }
        else
        {
            replyResponse = FormatSentence(replyResponse, string.Empty);
        }

        ///CHECK FOR % HERE
        if (replyResponse.Contains("%"))
        {
            FormatForPauses(replyResponse);
        }
        else
        {
            _animateDialogue.PlayText(replyResponse);
        }
	}

    //REPLY TO PLAYER SELECTED QUESTION
    //GENERATE AND RETURN REPLY WITH ADDITIONAL FORMATION
	private void HandleEventQuestionAsked(QuestionVO question)
	{
		// This needs at least two entries in question.interests. The resulting mood both goes out
		// as an event and filters the answers chosen below.
		int mood = _personality.ContainsInterest(question.interests[0], question.interests[1]);

		EventResponseMoodGiven (mood);

        bool textOutput = true;

        string responseBucket = question.response;
		string topic = question.topic;
		string replyResponse = string.Empty;
		string emotion = "-";
		// The default reply type is NOREPLY. When giveOwnReply stays true, it is replaced after
		// the switch by the reply of the chosen answer.
		_replyGivenForEvent = OptionLibrary.InformationType.NOREPLY.ToString();

        // Cases that set their own reply type, namely aboutYourself and the default case when an
        // intro exists, clear this flag so their choice is not overwritten.
        bool giveOwnReply = true;

        switch (responseBucket)
        {
            case "yesno":
                // A topic of "-" means the question has no topic to insert.
                if (topic != "-")
                {
                    AnswerVO opinionIntro = OptionLibrary.ReturnRandomAnswerWithCommonInterests("opinionIntro", mood);
                    answer = OptionLibrary.ReturnRandomAnswerWithCommonInterests("opinionMid", mood);
                    replyResponse = opinionIntro.text + " " + FormatSentence(answer.text, topic);
                }
                else
                {
                    answer = OptionLibrary.ReturnRandomAnswer("yesno");
                    replyResponse = answer.text;
                }
                break;
            case "collection":
                if (topic != "-")
                {
                    answer = OptionLibrary.ReturnRandomAnswerWithCommonInterests("collection", mood);
                    replyResponse = FormatSentence(answer.text, topic);
                }
                else
                {
                    answer = OptionLibrary.ReturnRandomAnswer("collection");
                    replyResponse = answer.text;
                }
                break;
                 

            case "prime":
                answer = OptionLibrary.ReturnRandomAnswer("favouriteIntro");
                replyResponse = FormatSentence(answer.text, MathsHelper.GeneratePrimeNumber().ToString());
                break;
            case "aboutYourself":
                // This case sets the emotion and reply type directly, so neither is later taken
                // from answer.
                replyResponse = FindObjectOfType<ABitAboutYourself>().ReturnSelfSummary();
                _replyGivenForEvent = "tellMeMore";
                emotion = "neutral";
                giveOwnReply = false;
                break;
            case "filmGenre":
                answer = OptionLibrary.ReturnRandomAnswerWithCommonInterests("genreIntro", mood);
                replyResponse = FormatSentence(answer.text, _genreMix.GenerateFilmGenre());
                break;
            case "musicGenre":
                answer = OptionLibrary.ReturnRandomAnswerWithCommonInterests("favouriteIntro", mood);
                replyResponse = FormatSentence(answer.text, _genreMix.GenerateMusicGenre());
                break;
            case "superhero":
                answer = OptionLibrary.ReturnRandomAnswerWithCommonInterests("superhero", mood);
                replyResponse = FormatSentence(answer.text, _genreMix.GenerateSuperhero());
                break;
            case "idealJob":
                answer = OptionLibrary.ReturnRandomAnswerWithCommonInterests("idealJob", mood);
                replyResponse = FormatSentence(answer.text, _genreMix.GenerateIdealJob());
                break;
            case "realName":
                answer = OptionLibrary.ReturnRandomAnswerWithCommonInterests("realName", mood);
                if (answer.text.Contains("[THING]"))
                {
                    replyResponse = FormatSentence(answer.text, _genreMix.GenerateNickname());
                }
                else
                {
                    replyResponse = answer.text;
                }
                break;
            //ANNOYANCES
            case "annoys":
                answer = OptionLibrary.ReturnRandomAnswerWithCommonInterests("annoys", mood);
                replyResponse = FormatSentence(answer.text, _genreMix.GenerateAnnoyances());
                break;
            case "jokeMidReply":
                answer = OptionLibrary.ReturnRandomAnswerWithCommonInterests(responseBucket, mood);
                replyResponse = answer.text;
                break;
            case "location":
                answer = OptionLibrary.ReturnRandomAnswerWithCommonInterests(responseBucket + "Intro", mood);
                // An answer that carries its own topic is used as written; otherwise the
                // question's topic is put into it.
                if(answer.topic != "-")
                {
                    replyResponse = answer.text;
                }
                else
                {
                    replyResponse = FormatSentence(answer.text, topic);
                }
                break;
            default:

			//call intro match to question type - if there is one return it's value
            AnswerVO replyIntro;

            // The mood-filtered lookup is used only when the intro bucket exists, and the intro's
            // emotion then overrides the answer's. The null checks below cover the case where no
            // intro comes back from the plain lookup.
            if (OptionLibrary.ContainsAnswer(responseBucket + "Intro"))
            {
                replyIntro = OptionLibrary.ReturnRandomAnswerWithCommonInterests(responseBucket + "Intro", mood);
                emotion = replyIntro.emotion;
            }
            else
            {
                replyIntro = OptionLibrary.ReturnRandomAnswer(responseBucket + "Intro");
            }

            string replyIntroResponse = string.Empty;
			if(replyIntro != null)
			{
                replyIntroResponse = replyIntro.text;
			}

            if (topic == "-")
            {
                answer = OptionLibrary.ReturnRandomAnswer(responseBucket);
            }
            else
            {
                answer = OptionLibrary.ReturnRandomAnswerWithTopic(responseBucket, topic);
            }

            // When an intro exists, its reply type wins. An intro without a topic has the answer's
            // text inserted into it, while an intro with a topic is used alone.
            if (replyIntro != null)
            {              
                giveOwnReply = false;

				_replyGivenForEvent = replyIntro.reply;
                if (replyIntro.topic == "-")
                {                 
					replyResponse = FormatSentence(replyIntroResponse, answer.text);
				}
				else
				{
					replyResponse = replyIntroResponse;
				}
			}
			else
			{        
				// Without an intro, the empty intro has no [THING], so the result is " " followed
				// by the answer's text, with a leading space.
				replyResponse = FormatSentence(replyIntroResponse, answer.text);
			}
            break;
        }

        if (giveOwnReply)
		{
			_replyGivenForEvent = answer.reply;
		}

		if(textOutput)
		{
			// This second pass fills any [NAME] that the inserted text brought in, and appends a
			// trailing space when there is no [THING].
			replyResponse = FormatSentence(replyResponse, string.Empty);

            ///CHECK FOR % HERE
            if (replyResponse.Contains("%"))
            {
                FormatForPauses(replyResponse);
            }
            else
            {
                _animateDialogue.PlayText(replyResponse);
            }
		}

        // "-" means no case chose an emotion, so the answer's emotion is used instead.
        if (emotion == "-")
        {
            emotion = answer.emotion;
        }

        EventEmotionResponse(emotion);

		_timer = 0f;
    }

    private void FireResponseEvent()
    {
        EventResponseAsked(_replyGivenForEvent);
    }

    /// <summary>
    /// For example, "Hi%How are you%Bye" becomes the sections "Hi", "How are you" and "Bye". "Hi"
    /// plays at once and the index moves to 1. A trailing '%' leaves an empty last section.
    /// </summary>
    private void FormatForPauses(string text)
    {
        _textSectionsForCoroutine.Clear();

        if (text.Contains("%"))
        {
            while (text.Contains("%"))
            {
                string sentence = text.Substring(0, text.IndexOf("%"));
                text = text.Remove(0, text.IndexOf("%") + 1);

                _textSectionsForCoroutine.Add(sentence);
            }
        }

        _textSectionsForCoroutine.Add(text);

        _textSectionsIndex = 0;
        _animateDialogue.PlayText(_textSectionsForCoroutine[_textSectionsIndex]);
        _textSectionsIndex++;
    }

    /// <summary>
    /// This counts spaces plus one, so "a b c" gives 3 and an empty string gives 1, and each extra
    /// space between words adds one more.
    /// </summary>
    private int NumberOfWords(string text)
    {
        string line = text;
        int count = 1;

        if (line.Contains(" "))
        {
            while (line.Contains(" "))
            {
                count++;
                line = line.Remove(0, line.IndexOf(" ") + 1);
            }
        }

        return count;
    }

    /// <summary>
    /// Each finished animation either plays the next queued section or, once the queue is used up,
    /// passes the stored reply type on. A reply without '%' never fills the queue, but
    /// FormatForPauses rewinds the index together with the list it fills.
    /// </summary>
    private void HandleEventTextFinishedAnimating()
    {
        _timer = 0f;

        if (_gameManager.DateFinished == false)
        {
            if (_textSectionsIndex < _textSectionsForCoroutine.Count)
            {
                _animateDialogue.PlayText(_textSectionsForCoroutine[_textSectionsIndex]);
                _textSectionsIndex++;
            }
            else ///THERE IS NO TEXT LEFT - NEXT Q&A FLOW
            {
                EventResponseAsked(_replyGivenForEvent);
            }
        }
        else
        {
            // After the date has finished, only the closing reply types are forwarded, so no new
            // question flow starts.
            if(_replyGivenForEvent == "goodbye" || _replyGivenForEvent == "endOfDate")
            {
                EventResponseAsked(_replyGivenForEvent);
            }
        }
    }

    
	/*GLOBAL*/
	private string FormatSentence(string intro, string choice)
	{
		if(intro.Contains("[NAME]"))
		{
			intro = intro.Replace("[NAME]", _personality.YourName);
		}

        if (intro.Contains("[THING]"))
        {
            return intro.Replace("[THING]", choice);
        }
        else
        {
            return intro + " " + choice;
        }

	}

    //FOR TYPED INPUT ONLY
    private string FormatForTyped(string text)
    {
        // Only the first matching pronoun form is swapped, because the checks are chained. For
        // example, "my dog" becomes "YOUR DOG", while "YOUR CAT AND MY DOG" becomes "MY CAT AND MY
        // DOG".
        text = text.ToUpper();

        if (text.Contains("YOUR "))
        {
            text = text.Replace("YOUR ", "MY ");
        }
        else if (text.Contains("YO "))
        {
            text = text.Replace("YO ", "MY ");
        }
        else if (text.Contains("MY "))
        {
            text = text.Replace("MY ", "YOUR ");
        }

        return text;
    }
}
