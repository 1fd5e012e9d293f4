/*
 * Runs a two-option pause menu (Resume, Quit) that works only while the GameManager is in the Game
 * state. The Pause button toggles it: pausing freezes time and shows the canvas, and unpausing
 * restores time and hides it. While paused, Up/Down move a wrapping selection index and Enter acts
 * on it. Highlight colours come from the QuestionGenerator.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public bool Paused;
    //from the game object this script is on, gets the pause menu and sets it active or not
    private GameObject _pauseMenu;
    private QuestionGenerator _questionGenerator;
    private int _selectedIndex;
    private Text _resumeText, _quitText;
    private int _lastSelectedIndex;
    private GameManager _gameManager;

    void Awake()
    {
        _questionGenerator = FindObjectOfType<QuestionGenerator>();
        // Needs a child named "PauseCanvas" holding "Resume" and "Quit" Text objects. The canvas
        // is hidden until the first pause.
        _pauseMenu = transform.Find("PauseCanvas").gameObject;

        _resumeText = _pauseMenu.transform.Find("Resume").GetComponent<Text>();
        _quitText = _pauseMenu.transform.Find("Quit").GetComponent<Text>();
        _gameManager = FindObjectOfType<GameManager>();

        _pauseMenu.SetActive(false);
    }

    public void PauseGame()
    {
        Time.timeScale = 0;

        Paused = true;

        _pauseMenu.SetActive(true);
        // Each pause reopens on Resume, so the index and the last-drawn index start equal at 0.
        _selectedIndex = 0;
        _lastSelectedIndex = 0;
        _resumeText.color = _questionGenerator.SelectedColor;
    }

    void Update()
    {
        if (_gameManager.GameState == GameManager.GameStates.Game)
        {
            // Outside the Game state, neither the Pause button nor the menu inputs are read.
            CheckForPause();

            if (Paused)
            {
                CheckInputsToCycleOptions();
                CheckInputsToConfirmOption();
            }
        }
    }


    void CheckForPause()
    {
        if (Input.GetButtonDown("Pause"))
        {
            if (Paused == false)
                PauseGame();
            else
                UnPauseGame();
        }
    }
    
    void SetUnpaused()
    {
        Paused = false;
    }


    void UnPauseGame()
    {
        // Resume is recoloured on the next pause, so only Quit needs resetting here.
        _quitText.color = _questionGenerator.DefaultColor;
        // Time is restored before calling Invoke, because Invoke runs on scaled time and would not
        // fire while timeScale is 0.
        Time.timeScale = 1;
        // Paused stays true for 0.05 s after the menu closes.
        Invoke("SetUnpaused", 0.05f);
        _pauseMenu.SetActive(false);
    }

    private void CheckInputsToConfirmOption()
    {
        if (Input.GetButtonDown("Enter"))
        {
            if (_selectedIndex == 0)
            {
                UnPauseGame();
            }
            else
            {
                // The index is only ever 0 or 1, so this branch means Quit.
                Application.Quit();
            }
        }
    }
    
    private void CheckInputsToCycleOptions()
    {
        if (Input.GetButtonDown("Down"))
        {
            // With two options, Down from 1 wraps to 0.
            if (_selectedIndex < 1)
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
                    // Up from 0 wraps to the last option, 1.
                    _selectedIndex = 1;
                }
            }
        }

        // Colours are rewritten only when the selection actually changes.
        if (_selectedIndex != _lastSelectedIndex)
        {
            if (_selectedIndex == 0)
            {
                _resumeText.color = _questionGenerator.SelectedColor;
                _quitText.color = _questionGenerator.DefaultColor;
            }
            else
            {
                _quitText.color = _questionGenerator.SelectedColor;
                _resumeText.color = _questionGenerator.DefaultColor;
            }

            _lastSelectedIndex = _selectedIndex;
        }

    }
}
