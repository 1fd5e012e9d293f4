/*
 * Shows text as one spawned sprite object per character, each tweened into place with DOTween.
 * There are three separate tracks: reply text under "LettersParent/childGroup1", question text
 * under "QuestionText" and intro text under "IntroText". Each Play method uppercases its text and
 * starts a coroutine that walks it one character at a time. The coroutine instantiates a prefab
 * from Resources, gives it the sprite mapped in Letters, parents it and tweens it to an x that
 * steps by a fixed width per character index. Awake must run first to find the parents and build
 * Letters. Finishing a track raises its static event; the reply track does so only after a 1.75
 * second delay, which a new PlayText or StopAllTextCoroutines cancels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class AnimateDialogue : MonoBehaviour {

    /// <summary>
    /// Chooses which tween PlayLetterAnimation gives reply letters; question and intro letters
    /// ignore it.
    /// </summary>
    public enum AnimationStyle
    {
        UpFromMiddle,
        Grow
    }
    public AnimationStyle animationStyle;

    //EVENTS
    public delegate void TextFinished();
    /// <summary>
    /// Static events start with an empty delegate, so raising them with no subscribers does not
    /// throw. Being static, their handlers are raised by every instance of this component.
    /// </summary>
    public static event TextFinished EventTextFinishedAnimating = delegate { };
    public static event TextFinished EventQuestionFinishedAnimating = delegate { };
    public static event TextFinished EventIntroLineFinishedAnimating = delegate { };

    public delegate void AudioEvent();
    /// <summary>
    /// Raised at character indices 0, 3, 6 and so on in each track; spaces count as indices.
    /// </summary>
    public event AudioEvent EventPlayAudio = delegate { };
   
    /// <summary>
    /// Horizontal step per reply character index. It is also the downward offset for one-line
    /// replies and the grow-animation start.
    /// </summary>
    const float CHAR_WIDTH = 0.05f;
    /// <summary>
    /// Horizontal step per question character index.
    /// </summary>
    const float CHAR_WIDTH_ASKED = 0.04f;
    /// <summary>
    /// Horizontal step per intro character index.
    /// </summary>
    const float CHAR_WIDTH_INTRO = 0.06f;
    /// <summary>
    /// Seconds between reply characters; questions wait half of this, 0.0115 s.
    /// </summary>
    const float LETTER_DELAY = 0.023f;
    /// <summary>
    /// Replies longer than this get a single "|" split, so even a 120-character reply becomes only
    /// two lines of about 60.
    /// </summary>
    const int MAX_CHARACTERS_PER_LINE = 50;

    /// <summary>
    /// When true, Update skips the idle drift of the reply group.
    /// </summary>
    public bool Intro = false;

    /// <summary>
    /// Keys are the single-character strings the coroutines make with ToString on the uppercased
    /// text; values are Resources paths of sprites.
    /// </summary>
    private Dictionary<string, string> Letters;
    /// <summary>
    /// Reply character index. The animation methods read it to compute x, so it must not change
    /// between placing and animating a letter.
    /// </summary>
    private int _currentPosition;
    private string _text = string.Empty;
    /// <summary>
    /// Only y and z are used; each line's x comes from GetLineStartPositions.
    /// </summary>
    private Vector3 _startPos = new Vector3(1.1f, 1.6f, 0f);

    /// <summary>
    /// Each finished reply appends its list of letter objects here.
    /// </summary>
    private List<List<GameObject>> _textLines;
    /// <summary>
    /// Selects the reply group that clearing, parenting and floating act on. Only 0 maps to a
    /// group; other values make those switches do nothing.
    /// </summary>
    private int _lineIndex;
    /// <summary>
    /// Seconds between the last reply letter and EventTextFinishedAnimating.
    /// </summary>
    private float _timeUntilReplyEvent = 1.75f;

    private int _currentQuestionPosition;
    private string _questionText = string.Empty;
    private int _currentIntroPosition;
    private string _introText = string.Empty;

    /// <summary>
    /// Seconds since Update last chose a drift target.
    /// </summary>
    private float floatTimer;
    /// <summary>
    /// Largest random offset on x and y from _childGroupStartPos.
    /// </summary>
    private float _maxFloatDistance = 0.02f;
    

    //GameObject Parents
    private GameObject _lettersChild1;
    private GameObject _questionGroup;
    private GameObject _introGroup;

    /// <summary>
    /// Captured in Awake; resets and drift targets are measured from it.
    /// </summary>
    private Vector3 _childGroupStartPos;

    /// <summary>
    /// Holds only the most recent letter's sequence; earlier sequences keep running on their own.
    /// </summary>
    private Sequence _textGrowSequence;

    private bool _textPlaying;
    /// <summary>
    /// True while AnimateQuestionText runs. False after it ends or after StopAllTextCoroutines;
    /// reply and intro animations never change it.
    /// </summary>
    public bool TextPlaying
    {
        get { return _textPlaying; }
    }

    //coroutine
    private IEnumerator _textCoroutine;
    void Awake()
    {
        // Initialises DOTween before any tween in this component is created.
        DOTween.Init();
        _textLines = new List<List<GameObject>>();

        // GameObject.Find returns null when no active object matches, so these objects have to
        // exist and be active when Awake runs.
        _lettersChild1 = GameObject.Find("LettersParent/childGroup1");
        _questionGroup = GameObject.Find("QuestionText");
        _introGroup = GameObject.Find("IntroText");

        if (_lettersChild1 != null)
            _childGroupStartPos = _lettersChild1.transform.localPosition;

        LoadLetters();
    }

    /// <summary>
    /// Keys letters with a string;
    ///<para>call with Letters["A"] to spin you will need GameObject = Resources.loadletters stuff </para>
    /// </summary>
    private void LoadLetters()
    {
        Letters = new Dictionary<string, string>();

        Letters.Add("A", "Letters/letter_A");
        Letters.Add("B", "Letters/letter_B");
        Letters.Add("C", "Letters/letter_C");
        Letters.Add("D", "Letters/letter_D");
        Letters.Add("E", "Letters/letter_E");
        Letters.Add("F", "Letters/letter_F");
        Letters.Add("G", "Letters/letter_G");
        Letters.Add("H", "Letters/letter_H");
        Letters.Add("I", "Letters/letter_I");
        Letters.Add("J", "Letters/letter_J");
        Letters.Add("K", "Letters/letter_K");
        Letters.Add("L", "Letters/letter_L");
        Letters.Add("M", "Letters/letter_M");
        Letters.Add("N", "Letters/letter_N");
        Letters.Add("O", "Letters/letter_O");
        Letters.Add("P", "Letters/letter_P");
        Letters.Add("Q", "Letters/letter_Q");
        Letters.Add("R", "Letters/letter_R");
        Letters.Add("S", "Letters/letter_S");
        Letters.Add("T", "Letters/letter_T");
        Letters.Add("U", "Letters/letter_U");
        Letters.Add("V", "Letters/letter_V");
        Letters.Add("W", "Letters/letter_W");
        Letters.Add("X", "Letters/letter_X");
        Letters.Add("Y", "Letters/letter_Y");
        Letters.Add("Z", "Letters/letter_Z");
        Letters.Add("'", "Letters/punctuation_apostrophe");
        Letters.Add(")", "Letters/punctuation_closeBracket");
        Letters.Add(":", "Letters/punctuation_colon");
        Letters.Add(",", "Letters/punctuation_comma");
        Letters.Add("-", "Letters/punctuation_dash");
        Letters.Add("!", "Letters/punctuation_exclamation");
        Letters.Add("/", "Letters/punctuation_forwardSlash");
        Letters.Add(".", "Letters/punctuation_fullStop");
        Letters.Add("(", "Letters/punctuation_openBracket");
        Letters.Add("?", "Letters/punctuation_question");
        Letters.Add("\"", "Letters/punctuation_quotes");
        Letters.Add(";", "Letters/punctuation_semiColon");
        Letters.Add("*", "Letters/punctuation_star");
        Letters.Add("0", "Letters/number_0");
        Letters.Add("1", "Letters/number_1");
        Letters.Add("2", "Letters/number_2");
        Letters.Add("3", "Letters/number_3");
        Letters.Add("4", "Letters/number_4");
        Letters.Add("5", "Letters/number_5");
        Letters.Add("6", "Letters/number_6");
        Letters.Add("7", "Letters/number_7");
        Letters.Add("8", "Letters/number_8");
        Letters.Add("9", "Letters/number_9");
        // Keys go through ToUpper because every Play method uppercases its text, so a lowercase
        // Greek letter in the text can only match its uppercase key.
        Letters.Add("α".ToUpper(), "Letters/letter_α");
        Letters.Add("β".ToUpper(), "Letters/letter_β");
        Letters.Add("δ".ToUpper(), "Letters/letter_δ");
        Letters.Add("λ".ToUpper(), "Letters/letter_λ");
        // Already uppercase, so no ToUpper is needed for this key or the next.
        Letters.Add("Ω", "Letters/letter_Ω");
        Letters.Add("Σ", "Letters/letter_Σ");
        Letters.Add("ξ".ToUpper(), "Letters/letter_ξ");

    }
    /// <summary>
    /// Call this to pass text to be animated on screen
    /// </summary>
    /// <param name="text"> Text you wish to animate on screen</param>
    public void PlayText(string text)
    {
        // Stopping the old coroutine and the pending finished call means only the newest reply
        // reports finishing.
        if (_textCoroutine != null) StopCoroutine(_textCoroutine);
        CancelInvoke("CallFinishedEvent");

        // The split is inserted before uppercasing; ToUpper leaves the "|" unchanged.
        _text = ReturnSentenceWithNewLines(text);
        _text = _text.ToUpper(); 

        _currentPosition = 0;
        // Old reply letters are destroyed and the group returned to its start before new letters
        // spawn.
        ClearAndResetOldestLine();
        // Kept so the next PlayText can stop this exact coroutine.
        _textCoroutine = AnimateTextSprites();
        StartCoroutine(_textCoroutine);

        

    }
    public void StopAllTextCoroutines()
    {
        // Also stops the question and intro coroutines, since it stops every coroutine on this
        // component.
        StopAllCoroutines();
        CancelInvoke("CallFinishedEvent");
        _textPlaying = false;
        ClearAndResetOldestLine();
        // Question letters are cleared here, but intro letters stay.
        ClearQuestionText();
    }

    /// <summary>
    /// Call this to pass text to be animated on screen from right to left. The difference with this is
    /// that text remains and does not disappear.
    /// 
    /// Use this for questions a player proposes to character.
    /// </summary>
    /// <param name="text">Text you wish to animate on screen</param>
    public void PlayQuestionText(string text)
    {
        _questionText = text.ToUpper();
        _currentQuestionPosition = 0;
        
        // StopCoroutine by name only stops coroutines started by name, which is how this one is
        // started.
        ClearQuestionText();
        StopCoroutine("AnimateQuestionText");
        StartCoroutine("AnimateQuestionText");
    }

    public void PlayIntroText(string text)
    {
        _introText = text.ToUpper();
        _currentIntroPosition = 0;

        // No running intro coroutine is stopped and nothing is cleared, so letters from an earlier
        // intro stay until ClearIntroText.
        StartCoroutine("AnimateIntroText");
    }
    private IEnumerator AnimateQuestionText()
    {
        _textPlaying = true;
        // Centres the question. Example: 20 characters give startX = 10 × 0.04 = 0.4, and index i
        // lands at x = 0.4 − 0.04 × i.
        float startX = (_questionText.Length / 2f) * CHAR_WIDTH_ASKED;
        Vector3 startPosition = new Vector3(startX, _startPos.y - CHAR_WIDTH, _startPos.z);

        while (true)
        {
            if (_currentQuestionPosition < _questionText.Length)
            {
                if (_currentQuestionPosition % 3 == 0)
                    EventPlayAudio();

                string character = _questionText[_currentQuestionPosition].ToString();

                // Spaces spawn nothing but still advance the index, leaving a gap.
                if (character != " ")
                {
                    GameObject letterSprite = Resources.Load("Letters/questionLetterDefault") as GameObject;
                    GameObject letter = Instantiate(letterSprite) as GameObject;
                    letter.layer = LayerMask.NameToLayer("Text");

                    LoadLetterSprite(letter, character);
                    letter.transform.parent = _questionGroup.transform;
                    PlayQuestionAnimation(letter, startPosition);
                }
            }
            else
            {
               
                // TextPlaying turns false before the event is raised, so handlers see the finished
                // state.
                _textPlaying = false;
                EventQuestionFinishedAnimating();
               
                yield break;
            }

            _currentQuestionPosition++;

            yield return new WaitForSeconds(LETTER_DELAY / 2);
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the children remain listed while this loop
    /// runs.
    /// </summary>
    public void ClearQuestionText()
    {
        foreach (Transform tr in _questionGroup.transform)
        {
            Destroy(tr.gameObject);
        }
    }
    public void ClearIntroText()
    {
        foreach (Transform tr in _introGroup.transform)
        {
            Destroy(tr.gameObject);
        }
    }
    private IEnumerator AnimateTextSprites()
    {
        float[] startX = GetLineStartPositions();
        int textLineIndex = 0;
        List<GameObject> line = new List<GameObject>();

        // startX[1] is 0 only for a reply without "|". One-line replies sit CHAR_WIDTH lower;
        // two-line replies keep line one at _startPos.y and drop line two by 0.1.
        float startY = (startX[1] == 0) ? _startPos.y - CHAR_WIDTH : _startPos.y;
        Vector3 startPosition = new Vector3(startX[textLineIndex], startY, _startPos.z);

        while (true)
        {
            //Sound effect after every three characters
            if (_currentPosition % 3 == 0)
                EventPlayAudio();

            if (_currentPosition < _text.Length)
            {
                string character = _text[_currentPosition].ToString();

                if (character != " ")
                {
                    GameObject letterSprite = Resources.Load("Letters/letterDefault") as GameObject;
                    GameObject letter = Instantiate(letterSprite) as GameObject;
                    letter.layer = LayerMask.NameToLayer("Text");

                    //Display letter sprite according to character
                    if(character == "|")
                    {
                        textLineIndex += 1;
                        // With the "|" at index q, a later index p lands at startX[1] + 0.05 × (q
                        // + 1) − 0.05 × p, which equals startX[1] − 0.05 × (p − q − 1). Index q +
                        // 1, the space that follows the split, takes the first slot.
                        startPosition = new Vector3(startX[textLineIndex] + CHAR_WIDTH * (_currentPosition + 1), startPosition.y - 0.1f, startPosition.z);
                        // The "|" only marks the split, so its spawned object is discarded.
                        Destroy(letter);
                    }
                    else
                    {
                        LoadLetterSprite(letter, character);
                        SetLetterLineParent(letter);
                        PlayLetterAnimation(letter, startPosition);

                        line.Add(letter);
                    }                  
                }
            }
            else
            {
                // A fresh list is made on each run, so each reply stores its own.
                _textLines.Add(line);
                // The finished event waits 1.75 s after the last letter and fires only if no new
                // reply or stop arrives first.
                Invoke("CallFinishedEvent", _timeUntilReplyEvent);

                yield break;
            }

            _currentPosition++;

            yield return new WaitForSeconds(LETTER_DELAY);
        }
    }
    private IEnumerator AnimateIntroText()
    {
        // Intro text is always one centred line. Example: 10 characters give 5 × 0.06 = 0.3.
        float startX = (_introText.Length / 2f) * CHAR_WIDTH_INTRO;
        Vector3 startPosition = new Vector3(startX, _startPos.y, _startPos.z);

        while (true)
        {
            if (_currentIntroPosition < _introText.Length)
            {
                if (_currentIntroPosition % 3 == 0)
                    EventPlayAudio();

                string character = _introText[_currentIntroPosition].ToString();         

                if (character != " ")
                {
                    GameObject letterSprite = Resources.Load("Letters/letterDefault") as GameObject;
                    GameObject letter = Instantiate(letterSprite) as GameObject;

                    letter.layer = LayerMask.NameToLayer("Text");

                    LoadLetterSprite(letter, character);
                    letter.transform.parent = _introGroup.transform;
                    PlayIntroAnimation(letter, startPosition);
                }
            }
            else
            {
                // Raised as soon as the last intro character is placed, with no delay.
                EventIntroLineFinishedAnimating();               
                yield break;
            }

            _currentIntroPosition++;

            // Twice LETTER_DELAY.
            yield return new WaitForSeconds(0.046f);
        }
    }


    private void ResetAndClearLine(GameObject lineGroup)
    {
        // Passing false kills the group's tweens without completing them, so the position below
        // comes only from the reset.
        DOTween.Kill(lineGroup.transform, false);

        //Destroy children objects and reset child group position and size
        foreach (Transform tr in lineGroup.transform)
        {
            Destroy(tr.gameObject);
        }
        lineGroup.transform.localPosition = _childGroupStartPos;
        
    }
    /// <summary>
    /// Clears, Kills Tweens and resets positions of child group move
    /// </summary>
    private void ClearAndResetOldestLine()
    {
        // Only index 0 maps to a group; any other index clears nothing.
        switch(_lineIndex)
        {
            case 0:
                ResetAndClearLine(_lettersChild1);
                break;
        }
    }
    /// <summary>
    /// Takes the character for the requested line character, ie "A" and loads the asset path sprite
    /// and assigns it to the passed game object.
    /// </summary>
    /// <param name="letter"></param>
    /// <param name="character"></param>
    private void LoadLetterSprite(GameObject letter, string character)
    {
        
        try
        {
            // Letters[character] throws KeyNotFoundException for a character with no entry, such
            // as "&". The catch logs it, and the object keeps the prefab's own sprite.
            Sprite letterSprite = Resources.Load(Letters[character], typeof(Sprite)) as Sprite;
            letter.GetComponent<SpriteRenderer>().sprite = letterSprite;
        }
        catch
        {
            Debug.Log("key not found: " + character);
        }
    }

    /// <summary>
    /// Element [0] holds line one's start x and [1] line two's. [1] stays 0 without a "|", which
    /// AnimateTextSprites uses to detect a one-line reply.
    /// </summary>
    private float[] GetLineStartPositions()
    {
        float[] startX = new float[2];

        if (!_text.Contains("|"))
        {
            // Example: 20 characters give 10 × 0.05 = 0.5.
            startX[0] = (_text.Length / 2f) * CHAR_WIDTH;
        }
        else
        {
            // The "|" itself is excluded, but line two's length includes the space after it.
            startX[0] = (_text.Substring(0, _text.IndexOf("|")).Length / 2f) * CHAR_WIDTH;
            startX[1] = (_text.Substring(_text.IndexOf("|") + 1).Length / 2f) * CHAR_WIDTH;
        }

        return startX;
    }
    /// <summary>
    /// Determines the correct line for the letter to go under position in hierarchy ie which pivot
    /// </summary>
    /// <param name="letter"></param>
    private void SetLetterLineParent(GameObject letter)
    {
        switch (_lineIndex)
        {
            case 0:
                letter.transform.parent = _lettersChild1.transform;
                break;
        }
    }



    void Update()
    {
        if(!Intro)
        {
            floatTimer += Time.deltaTime;

            // About once a second a new target within ±0.02 of the start is tweened to over 2 s.
            // Each tween is replaced about halfway, so the group drifts without settling.
            if (floatTimer > 1f)
            {
                Vector3 newPosition = new Vector3(_childGroupStartPos.x + Random.Range(-_maxFloatDistance, _maxFloatDistance), _childGroupStartPos.y + Random.Range(-_maxFloatDistance, _maxFloatDistance), _childGroupStartPos.z);
                // This kill also stops any FloatUp rise on the group.
                _lettersChild1.transform.DOKill(false);
                _lettersChild1.transform.DOLocalMove(newPosition, 2f).SetEase(Ease.Linear);

                floatTimer = 0f;
            }
        }
        
    }
    private void PlayLetterAnimation(GameObject letter, Vector3 startPosition)
    {
        switch(animationStyle)
        {
            case AnimationStyle.UpFromMiddle:
                PlayUpFromMiddleAnimation(letter, startPosition);
                break;
            case AnimationStyle.Grow:
                PlayGrowAnimation(letter, startPosition);
                break;
        }    
    }
    /// <summary>
    /// Move letter object from starting point, fade in and grow
    /// </summary>
    /// <param name="letter"></param>
    /// <param name="startPosition"></param>
    private void PlayUpFromMiddleAnimation(GameObject letter, Vector3 startPosition)
    {
        // Starts at a fixed local point, turned 180° about y at scale 0.01, then grows to 0.2
        // while moving to its slot in 0.15 s.
        letter.transform.localPosition = new Vector3(-0.01f, 1.22f, 0);
        letter.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        letter.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);         

        letter.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.15f);
        // The slot's x steps back by CHAR_WIDTH per reply index, spaces included.
        letter.transform.DOLocalMove(startPosition - new Vector3(CHAR_WIDTH * _currentPosition, 0, 0), 0.15f, false);
    }
    /// <summary>
    /// Start off moved down and slightly smaller then tween to desired position, rotation and scale
    /// </summary>
    /// <param name="letter"></param>
    /// <param name="startPosition"></param>
    private void PlayGrowAnimation(GameObject letter, Vector3 startPosition)
    {
        _textGrowSequence = DOTween.Sequence();

        //Size Up Then Back Down
        _textGrowSequence.Append(letter.transform.DOScale(new Vector3(0.24f, 0.24f, 1f), 0.1f)).SetEase(Ease.OutQuad);
        // The two scale tweens play back to back, 0.24 then 0.18, over 0.2 s in all. The move
        // inserted at time 0 runs alongside them.
        _textGrowSequence.Append(letter.transform.DOScale(new Vector3(0.18f, 0.18f, 1f), 0.1f)).SetEase(Ease.InQuad);

        //Start Slightly Down Move Up
        _textGrowSequence.Insert(0f, letter.transform.DOLocalMoveY(startPosition.y, 0.15f, false)).SetEase(Ease.InOutQuad);

        // The letter starts CHAR_WIDTH below its row, and the Y tween lifts it to startPosition.y;
        // x is set once here and never tweened.
        letter.transform.localPosition = startPosition - new Vector3(CHAR_WIDTH * _currentPosition, CHAR_WIDTH, 0);
        letter.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        letter.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

        _textGrowSequence.Play();
    }

    private void PlayQuestionAnimation(GameObject letter, Vector3 startPosition)
    {
        _textGrowSequence = DOTween.Sequence();

        //Size Up Then Back Down
        _textGrowSequence.Append(letter.transform.DOScale(new Vector3(0.22f, 0.22f, 1f), 0.1f)).SetEase(Ease.OutQuad);
        _textGrowSequence.Append(letter.transform.DOScale(new Vector3(0.15f, 0.15f, 1f), 0.1f)).SetEase(Ease.InQuad);

        //Start Slightly Down Move Up
        _textGrowSequence.Insert(0f, letter.transform.DOLocalMoveY(startPosition.y, 0.15f, false)).SetEase(Ease.InOutQuad);

        // Starts 0.01 below its row, with x from the question index and CHAR_WIDTH_ASKED.
        letter.transform.localPosition = startPosition - new Vector3(CHAR_WIDTH_ASKED * _currentQuestionPosition, 0.01f, 0);
        letter.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        letter.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

        _textGrowSequence.Play();
    }

    private void PlayIntroAnimation(GameObject letter, Vector3 startPosition)
    {
        _textGrowSequence = DOTween.Sequence();

        //Size Up Then Back Down
        _textGrowSequence.Append(letter.transform.DOScale(new Vector3(0.3f, 0.3f, 1f), 0.1f)).SetEase(Ease.OutQuad);
        // Intro letters overshoot to 0.3 and settle at 0.2, larger than reply (0.18) and question
        // (0.15) letters.
        _textGrowSequence.Append(letter.transform.DOScale(new Vector3(0.2f, 0.2f, 1f), 0.1f)).SetEase(Ease.InQuad);

        //Start Slightly Down Move Up
        _textGrowSequence.Insert(0f, letter.transform.DOLocalMoveY(startPosition.y, 0.15f, false)).SetEase(Ease.InOutQuad);

        letter.transform.localPosition = startPosition - new Vector3(CHAR_WIDTH_INTRO * _currentIntroPosition, 0.01f, 0);
        letter.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        letter.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

        _textGrowSequence.Play();
    }



    /// <summary>
    /// Slowly float chosen line object up and out of screen and timeout.
    /// </summary>
    private void AnimateLinesOut()
    {
        // Index 0 floats childGroup1 away and advances _lineIndex to 1. After that, this method,
        // ClearAndResetOldestLine and SetLetterLineParent match no case.
        switch (_lineIndex)
        {
            case 0:
                FloatUp(_lettersChild1);
                _lineIndex ++;
                break;          
        }
    }
    /// <summary>
    /// Floats chosen parent group up and off screen and decreases scale of children to make it look cool.
    /// </summary>
    /// <param name="group"></param>
    private void FloatUp(GameObject group)
    {
        // Rises 1 unit over 20 s while the children shrink over 15 s. A DOKill from Update or
        // ResetAndClearLine stops the rise.
        group.transform.DOLocalMoveY(_childGroupStartPos.y + 1f, 20f);

        foreach (Transform tr in group.transform)
        {
            tr.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 15f);
        }
    }

    /// <summary>
    /// returns the string by adding newline to the string if the string passed is over a certain amount of characters
    /// </summary>
    /// <param name="sentence"></param>
    /// <returns></returns>
    private string ReturnSentenceWithNewLines(string sentence)
    {
        if(sentence.Length > MAX_CHARACTERS_PER_LINE)
        {
            // Example: a 60-character sentence starts at index 30 and walks back to the nearest
            // space, say 27. The "|" goes in before that space, so line one has 27 characters and
            // the space begins line two.
            int index = sentence.Length / 2;

            while(sentence[index] != ' ')
            {
                index--;
            }

            return sentence.Insert(index, "|");
        }      

        return sentence;
    }

    /// <summary>
    /// Occurs after the last (if the wait for seconds time out hasn't been interuptted) letter has been placed on screen and animated
    /// </summary>
    private void CallFinishedEvent()
    {
        // Reached only through Invoke by its name string, which PlayText and StopAllTextCoroutines
        // also cancel by name. Renaming it means changing all three strings.
        EventTextFinishedAnimating();
    }
   
}
