/*
 * Drives the player's side of the conversation. A response event names a question set from
 * XmlParser, and its options are drawn as a column of text. The player cycles the column with
 * Up/Down, expands with Right into follow-up columns (intro, mid, final) and retracts with Left.
 * Enter on an option whose link has "?" joins the chosen texts and plays the result, while
 * responses containing "Type" switch to free typing. When the text finishes animating, the asked
 * question or the typing reply is raised as an event. StartDate must run before Update does
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;


public class QuestionGenerator : MonoBehaviour
{
    public delegate void QuestionAsked(QuestionVO question);
    /// <summary>
    /// Both events start with an empty delegate, so raising them needs no null check, even with no
    /// subscribers.
    /// </summary>
    public static event QuestionAsked EventQuestionAsked = delegate { };

    public delegate void TypingResponseGiven (string reply);
    public static event TypingResponseGiven EventTypingResponse = delegate { };

    public Color DefaultColor, SelectedColor;
    public GameObject TextPrefab;

    private DatePersonality _datePersonality;

    private List<QuestionVO> _selectableVOs;

    //private GameObjects are the options on the screen to be selected
    private Dictionary<QuestionVO, GameObject> _selectableIntros, _selectableMids, _selectableOptions;
    private GameObject _selectedGO;
    private QuestionVO _selectedVO;
    private int _selectedIndex;
    private QuestionVO _introSelectedVO, _midSelectedVO;
    private QuestionVO _lastSelectedVO;
    /// <summary>
    /// These are the indexes remembered when expanding from the intro and mid columns. They restore
    /// the cursor on retract and pick the words in ConstructSentence.
    /// </summary>
    private int _introSelectedIndex, _midSelectedIndex;
    private int _lastSelectedIndex;

    //For a string of dialogue made of multiple options selected, 0 => only intro, 1 => intro & mid
    private int _sentenceStage;
    private List<int> _activeIndexes;
    private float preTweenHeight;

    //Where the dialogue is shown on the question
    private Text _questionAsked;

    //To get the dictionary of questions and answers
    private XmlParser _xmlParser;
    /// <summary>
    /// This is the set in play; expansion searches it for options whose reference equals the
    /// selected link.
    /// </summary>
    private List<QuestionVO> _activeQuestions;
    private bool _questionActive;
    public bool TypingActive;
    /// <summary>
    /// The response that started typing. "nameType" also stores the typed text as the player's
    /// name, and the value is passed to EventTypingResponse.
    /// </summary>
    private string _typeReply;

    //For the reply to the joke question

    private string _punchline;

    //Dialoguing the playing date
    private string _typedString;
    private AnimateDialogue _animateDialogue;

    //For knowing what the last question asked was
    private QuestionVO _activeQuestion;
    private GameManager _gameManager;

    private GameObject _textPrompt;

    public string TypedString
    {
        get
        {
            return _typedString;

        }
    }

    //Used by GameManager to tell the generator to start when a date begins
    public void StartDate()
    {
        Initialise();
    }

    private bool _standardQuestions;

    private bool _initialised;
    private PauseMenu _pauseMenu;

    /// <summary>
    /// Resets the selection state for a new date and loads the greeting set without drawing
    /// anything; text objects appear only when a response event arrives. Setting _initialised lets
    /// Update run.
    /// </summary>
    private void Initialise()
    {
        _initialised = true;
        _datePersonality = FindObjectOfType<DatePersonality>();

        _selectableOptions = new Dictionary<QuestionVO, GameObject>();
        _selectableIntros = new Dictionary<QuestionVO, GameObject>();
        _selectableMids = new Dictionary<QuestionVO, GameObject>();

        _selectedGO = null;
        _selectedVO = null;

        _activeQuestions = _xmlParser.QuestionVOs["greeting"];
        _questionAsked.text = string.Empty;

        _questionActive = true;

        _punchline = string.Empty;

        _textPrompt.SetActive(false);
        _hintArrow.SetActive(false);

    }

    void Awake()
    {
        // Scene objects named QuestionAsked, TextPrompt and HintArrow must exist, or the calls
        // made on these lookups throw.
        _questionAsked = GameObject.Find("QuestionAsked").GetComponent<Text>();
        _xmlParser = FindObjectOfType<XmlParser>();
        _animateDialogue = FindObjectOfType<AnimateDialogue>();
        _gameManager = FindObjectOfType<GameManager>();
        _textPrompt = GameObject.Find("TextPrompt");
        _hintArrow = GameObject.Find("HintArrow");
        _pauseMenu = FindObjectOfType<PauseMenu>();

        _textPrompt.SetActive(false);
        _hintArrow.SetActive(false);
    }

    void OnEnable()
    {
        // The events are static, so OnDisable removes these handlers to stop a disabled or
        // destroyed generator from still receiving them.
        ResponseGenerator.EventResponseAsked += HandleEventResponseAsked;
        AnimateDialogue.EventQuestionFinishedAnimating += HandleEventQuestionFinishedAnimating;
        GameManager.EventDateOver += HandleEventDateOver;
    }


    void OnDisable()
    {
        ResponseGenerator.EventResponseAsked -= HandleEventResponseAsked;
        AnimateDialogue.EventQuestionFinishedAnimating -= HandleEventQuestionFinishedAnimating;
        GameManager.EventDateOver -= HandleEventDateOver;
    }

    void HandleEventDateOver()
    {
        ResetQuestionSelection();

        if (TypingActive)
            SetTypingFalse();

        _animateDialogue.ClearQuestionText();
    }


    /// <summary>
    /// Dispatches on the response string. "Type" anywhere starts typing, "jokeEnd" shows the stored
    /// punchline, and "endOfDate" ends the game. Any other value is used as a QuestionVOs key, so
    /// it must name an existing set.
    /// </summary>
    void HandleEventResponseAsked(string answer)
    {
        if (answer.Contains("Type"))
        {
            _animateDialogue.ClearQuestionText();
            TypingActive = true;
            _typeReply = answer;
        }
        else if (answer == "jokeEnd")
        {
            _questionActive = true;
            GeneratePunchline();
            // Order 0 is the first option drawn, so the top line starts highlighted.
            SetSelected(OptionLibrary.ReturnVOWithOrder(0, _selectableOptions));
        }
        else if (answer == "endOfDate")
        {
            _gameManager.EndGame();
        }
        else
        {
            _questionActive = true;
            _activeQuestions = _xmlParser.QuestionVOs[answer];

            if (answer == "interests")
            {
                _standardQuestions = true;
                ResetQuestionSelection();
                // Only options with reference "1" form the first column; the rest of the set stays
                // in _activeQuestions, where expansion searches.
                GenerateTextObjects(OptionLibrary.ReturnOptionsWithReference("1", _activeQuestions), _textStartPos);

            }
            else
            {
                _standardQuestions = false;
                // Larger sets are cut to six random options; for example, nine loaded questions
                // become a random six.
                if (_activeQuestions.Count > 6)
                    _activeQuestions = OptionLibrary.ReturnReducedRangeOfOptions(_activeQuestions, 6);

                ResetQuestionSelection();
                GenerateTextObjects(_activeQuestions, _textStartPos);
            }

            SetSelected(OptionLibrary.ReturnVOWithOrder(0, _selectableOptions));

        }

    }

    public void SetActiveQuestion(string set)
    {
        _activeQuestions = _xmlParser.QuestionVOs[set];
    }

    void Update()
    {
        // Nothing runs while paused, before StartDate, during text animation or before the game
        // starts. Typing takes priority over option selection.
        if (_pauseMenu.Paused == false && _initialised)
        {
            if (!_animateDialogue.TextPlaying && _gameManager.GameStarted == true)
            {
                if (TypingActive)
                {
                    CheckInputsToReadInTyping();
                }
                else if (_questionActive)
                {

                    // In the interests set, the hint arrow appears after 4 seconds without a Right
                    // press. Once Right is pressed, _arrowSeen stays true, since nothing here
                    // resets it. The time builds up in _typeTimer, which typing shares.
                    if (_arrowSeen == false && _standardQuestions)
                    {
                    
                        _typeTimer += Time.deltaTime;

                        if (_typeTimer >= 4)
                            _hintArrow.SetActive(true);

                        if (Input.GetButtonDown("Right"))
                        {
                            _hintArrow.SetActive(false);
                            _arrowSeen = true;
                        }
                    }

                    CheckInputsToCycleOptions();
                    CheckInputsToExpandSelected();
                    CheckInputToConfirmQuestion();
                }
            }
        }
    }

    private void SetSelected(QuestionVO selectedVO)
    {
        _selectedVO = selectedVO;
        GameObject selectedGO = _selectableOptions[_selectedVO];

        if (_selectedGO != null)
            _selectedGO.GetComponent<Text>().color = DefaultColor;

        selectedGO.GetComponent<Text>().color = SelectedColor;
        _selectedGO = selectedGO;
    }

    /// <summary>
    /// Moves the cursor with wraparound. With 4 options, Down at index 3 goes to 0 and Up at 0 goes
    /// to 3.
    /// </summary>
    private void CheckInputsToCycleOptions()
    {
        if (Input.GetButtonDown("Down"))
        {
            if (_selectedIndex < _selectableOptions.Count - 1)
            {
                _selectedIndex++;
            }
            else
            {
                _selectedIndex = 0;
            }
        }
        else if (Input.GetButtonDown("Up"))
        {
            {
                if (_selectedIndex > 0)
                {
                    _selectedIndex--;
                }
                else
                {
                    _selectedIndex = _selectableOptions.Count - 1;
                }
            }
        }

        if (_selectedIndex != _lastSelectedIndex)
        {
            SetSelected(OptionLibrary.ReturnVOWithOrder(_selectedIndex, _selectableOptions));
            _lastSelectedIndex = _selectedIndex;
        }
    }

    private void CheckInputsToExpandSelected()
    {
        // Only options whose link has no "?" can expand. Their follow-ups are the _activeQuestions
        // entries whose reference equals that link, cut to five random ones when there are more.
        if (Input.GetButtonDown("Right") && !_selectedVO.link.Contains("?"))
        {
            List<QuestionVO> newOptions = OptionLibrary.ReturnOptionsWithReference(_selectedVO.link, _activeQuestions);
            if (newOptions.Count > 5)
                newOptions = OptionLibrary.ReturnReducedRangeOfOptions(newOptions, 5);

            if (newOptions != null)
                ExpandOptions(newOptions);
        }

        if (Input.GetButtonDown("Left") && _sentenceStage > 0)
        {
            RetractOptions();
        }
    }

    public float LineSpacing = 35;

    private Vector3 _textStartPos = new Vector3(10, 85, 0);
    [SerializeField]
    public int CharWidth = 8;
    [SerializeField]
    public int SpaceWidth = 11;

    /// <summary>
    /// UpdateSentenceStage must run before _selectedIndex is zeroed, because it stores the index
    /// being expanded. The new column starts right of the selected text: 9 characters with
    /// CharWidth 8 and SpaceWidth 11 give an offset of 83. Old siblings are hidden rather than
    /// destroyed, so RetractOptions can show them again.
    /// </summary>
    private void ExpandOptions(List<QuestionVO> options)
    {
        UpdateSentenceStage();
        _selectedIndex = 0;
        Vector2 selectedGOPos = _selectedGO.GetComponent<Text>().rectTransform.anchoredPosition;
        Vector3 newOptionsPos = new Vector3(selectedGOPos.x, selectedGOPos.y) + new Vector3(_selectedGO.GetComponent<Text>().text.Length * CharWidth + SpaceWidth, 0, 0);

        foreach (QuestionVO VO in _selectableOptions.Keys)
        {
            if (_selectableOptions[VO] != _selectedGO)
            {
                _selectableOptions[VO].SetActive(false);
            }
        }

        GenerateTextObjects(options, newOptionsPos);
        SetSelected(OptionLibrary.ReturnVOWithOrder(0, _selectableOptions));
    }

    /// <summary>
    /// Destroys the current column and restores the previous one: the mids from stage 2, the intros
    /// from stage 1. At stage 1 the mids dictionary holds the column just destroyed, so it is
    /// cleared to drop dead entries.
    /// </summary>
    private void RetractOptions()
    {
        foreach (QuestionVO VO in _selectableOptions.Keys)
        {
            Destroy(_selectableOptions[VO]);
        }
        _selectableOptions.Clear();

        if (_sentenceStage == 2)
        {
            _selectedIndex = _midSelectedIndex;
            RevertToLastOptions(_selectableMids);

        }
        else if (_sentenceStage == 1)
        {
            _selectedIndex = _introSelectedIndex;
            _selectableMids.Clear();
            RevertToLastOptions(_selectableIntros);

        }
    }

    /// <summary>
    /// Shows the stored column again, makes it current and lowers the stage. It then reselects the
    /// option that had been expanded; going back to stage 1, for example, selects
    /// _midSelectedIndex.
    /// </summary>
    private void RevertToLastOptions(Dictionary<QuestionVO, GameObject> lastOptions)
    {
        foreach (QuestionVO VO in lastOptions.Keys)
        {
            lastOptions[VO].SetActive(true);
            _selectableOptions.Add(VO, lastOptions[VO]);
        }

        _sentenceStage = _sentenceStage - 1;
        if (_sentenceStage == 1)
        {
            SetSelected(OptionLibrary.ReturnVOWithOrder(_midSelectedIndex, _selectableOptions));
        }
        else
        {
            SetSelected(OptionLibrary.ReturnVOWithOrder(_introSelectedIndex, _selectableOptions));
        }
    }

    /// <summary>
    /// Records the index being expanded from and steps the stage from 0 to 1 to 2; at stage 2
    /// nothing changes.
    /// </summary>
    private void UpdateSentenceStage()
    {
        if (_sentenceStage == 0)
        {
            _introSelectedIndex = _selectedIndex;
            _sentenceStage = 1;

        }
        else if (_sentenceStage == 1)
        {
            _midSelectedIndex = _selectedIndex;
            _sentenceStage = 2;
        }
    }

    private void CheckInputToConfirmQuestion()
    {
        // Enter confirms only options whose link contains "?", which are the ones that cannot
        // expand. A "jokeMidReply" option keeps its topic as the punchline that "jokeEnd" later
        // shows.
        if (Input.GetButtonDown("Enter") && _selectedVO.link.Contains("?"))
        {
            if (_selectedVO.response == "jokeMidReply")
            { _punchline = _selectedVO.topic; }

            AskQuestion();
        }
    }

    /// <summary>
    /// Joins the chosen intro, the chosen mid (at stage 2) and the selected option with spaces, so
    /// texts A, B and C? give "A B C?". With no mids column, the sentence is only the selected
    /// text.
    /// </summary>
    private string ConstructSentence()
    {
        string sentenceToAsk = _selectableIntros[OptionLibrary.ReturnVOWithOrder(_introSelectedIndex, _selectableIntros)].GetComponent<Text>().text;

        if (_sentenceStage == 2)
        {
            sentenceToAsk = sentenceToAsk + " " + _selectableMids[OptionLibrary.ReturnVOWithOrder(_midSelectedIndex, _selectableMids)].GetComponent<Text>().text;
        }

        if (_selectableMids.Count > 0)
        {
            sentenceToAsk = sentenceToAsk + " " + _selectableOptions[_selectedVO].GetComponent<Text>().text;
        }
        else
        {
            sentenceToAsk = _selectableOptions[_selectedVO].GetComponent<Text>().text;
        }

        return sentenceToAsk;
    }

    private void AskQuestion()
    {
        _questionActive = false;
        // The sentence is built before ResetQuestionSelection, which destroys the text objects it
        // reads. The reset leaves _selectedVO in place, so it can still be stored afterwards.
        _animateDialogue.PlayQuestionText(ConstructSentence());
        ResetQuestionSelection();

        _activeQuestion = _selectedVO;

        // This compares references: it is true only when the active list is the very "tellMeMore"
        // list object, after which the interests set becomes active.
        if (_activeQuestions == _xmlParser.QuestionVOs["tellMeMore"])
        {
            SetActiveQuestion("interests");
        }
    }

    //For if the player types something in instead of picking it out from a selection, e.g. naming the player
    private void CheckInputsToReadInTyping()
    {
        // Enter plays the typed text and then clears it through SetTypingFalse. That call also
        // nulls _activeQuestion, so the finished animation raises EventTypingResponse.
        if (Input.GetButtonDown("Enter"))
        {
            if (_typeReply == "nameType")
            {
                _datePersonality.YourName = _questionAsked.text;
            }

            _typedString = _questionAsked.text;
            _animateDialogue.PlayQuestionText(_questionAsked.text);
            SetTypingFalse();
        }
        else if (Input.GetButtonDown("Backspace"))
        {
            if (_questionAsked.text.Length != 0)
            {
                _questionAsked.text = _questionAsked.text.Substring(0, _questionAsked.text.Length - 1);
            }
        }
        else
        {
            foreach (char c in Input.inputString)
            {
                _questionAsked.text = _questionAsked.text + c;
            }
        }

        // While the field is empty, the prompt blinks on a 0.8 s cycle: hidden for 0.4 s, shown
        // until 0.8 s, then hidden again with the timer reset.
        if (_questionAsked.text.Length == 0)
        {
            _typeTimer += Time.deltaTime;
            if (_typeTimer >= 0.4f && _typeTimer < 0.8)
            {
                _textPrompt.SetActive(true);
            }
            else if (_typeTimer >= 0.8f)
            {
                _textPrompt.SetActive(false);
                _typeTimer = 0;
            }
        }
        else
        {
            _textPrompt.SetActive(false);
        }


    }

    private void SetTypingFalse()
    {
        _questionAsked.text = string.Empty;
        TypingActive = false;
        _textPrompt.SetActive(false);
        _typeTimer = 0;
        _activeQuestion = null;
    }

    /// <summary>
    /// Clears the dictionary for the column being built (intros at stage 0, mids at stage 1; a
    /// stage 2 column lives only in _selectableOptions). It then writes orders from 0 onto the
    /// options and stacks them down, for example y 85, 50, 15 with a spacing of 35.
    /// </summary>
    private void GenerateTextObjects(List<QuestionVO> options, Vector3 startPos)
    {
        if (_sentenceStage == 0)
            _selectableIntros.Clear();
        else if (_sentenceStage == 1)
            _selectableMids.Clear();

        _selectableOptions.Clear();

        int order = 0;
        foreach (QuestionVO VO in options)
        {
            VO.order = order;
            GameObject NewTextGameObject = Instantiate(TextPrefab) as GameObject;
            NewTextGameObject.transform.SetParent(transform.parent.transform, false);
            NewTextGameObject.GetComponent<Text>().rectTransform.anchoredPosition = startPos;
            NewTextGameObject.GetComponent<Text>().text = VO.text;

            // Only a link of exactly "?" adds a question mark, so the punchline's ".?" link leaves
            // its text unchanged.
            if (VO.link == "?")
            {
                NewTextGameObject.GetComponent<Text>().text += "?";
            }

            startPos += new Vector3(0, -LineSpacing, 0);
            _selectableOptions.Add(VO, NewTextGameObject);
            order++;
            

            if (_sentenceStage == 0)
                _selectableIntros.Add(VO, NewTextGameObject);
            else if (_sentenceStage == 1)
                _selectableMids.Add(VO, NewTextGameObject);
        }


    }

    /// <summary>
    /// Destroys every drawn option and returns to stage 0 with all cursors at 0. _selectableIntros
    /// is cleared later, by the next GenerateTextObjects at stage 0.
    /// </summary>
    private void ResetQuestionSelection()
    {
        foreach (QuestionVO VO in _selectableOptions.Keys)
        {
            Destroy(_selectableOptions[VO]);
        }

        foreach (QuestionVO VO in _selectableMids.Keys)
        {
            Destroy(_selectableMids[VO]);
        }

        foreach (QuestionVO VO in _selectableIntros.Keys)
        {
            Destroy(_selectableIntros[VO]);
        }

        _selectableOptions.Clear();
        _selectableMids.Clear();
        _sentenceStage = 0;
        _selectedIndex = 0;
        _introSelectedIndex = 0;
        _midSelectedIndex = 0;
        _lastSelectedIndex = 0;


    }

    private void GeneratePunchline()
    {
        List<QuestionVO> options = new List<QuestionVO>();

        // The ".?" link contains "?", so this option cannot expand, and Enter asks it at once.
        QuestionVO VO = new QuestionVO();
        VO.order = 0;
        VO.reference = "0";
        VO.text = _punchline;
        VO.link = ".?";
        VO.response = "toldJokeReply";
        VO.interests = new string[] { "humour", "childish" };
        VO.topic = "-";

        options.Add(VO);

        GenerateTextObjects(options, _textStartPos);
    }

    private float _arrowTimer;
    private bool _arrowSeen;
    private GameObject _hintArrow;

    /// <summary>
    /// AskQuestion sets _activeQuestion and SetTypingFalse clears it, so its value tells whether
    /// the finished text was a chosen question or a typed reply.
    /// </summary>
    private void HandleEventQuestionFinishedAnimating()
    {
        if (_activeQuestion != null)
            EventQuestionAsked(_activeQuestion);
        else
            EventTypingResponse(_typeReply);
    }

    private float _typeTimer;

}
