/*
 * Pauses and resumes play by setting Time.timeScale to 0 or 1 and by showing or hiding this
 * object's sprite as the pause overlay. Only togglePause flips the paused flag. pauseTheGame and
 * unpauseTheGame toggle only when the state differs, so repeated calls have no further effect.
 * Update toggles on the T key or the gamepad pause button. Losing focus or the application being
 * paused forces a pause.
 */
using UnityEngine;

public class PauseWindowScript : WindowScript {

	//FLAGS
	private bool paused;

	//OBJECT LINKS
	public GameObject pauseWindow;
	GameObject thePauseWindow;

    GameObject gamePadManager;

    public override void Awake()
    {
        base.Awake();

        //setup reference to gamepad manager
        gamePadManager = GameObject.FindGameObjectWithTag("GamepadManager");
        if (!gamePadManager)
        {
            Debug.LogError("PaddleParent:: Cannot find GamepadManager!");
        }

    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        // Each toggle also captures a screenshot file, whether it pauses or resumes.
        if (Input.GetKeyDown(KeyCode.T) || gamePadManager.GetComponent<GamepadManagerScript>().isButtonPressed(GamepadManagerScript.B_Pause) )
        {
            Application.CaptureScreenshot("saveStateDebug.png");
            togglePause();
        }

    }

    void togglePause()
    {
        paused = !paused;

        if (paused)
        {
            // A time scale of zero stops time-based motion, but Update is still called, which
            // keeps the key check above working while paused.
            Time.timeScale = 0;
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            Time.timeScale = 1;
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    public void pauseTheGame()
    {
        if (!paused)
        {
            togglePause();
        }
    }

    public void unpauseTheGame()
    {
        if (paused)
        {
            togglePause();
        }
    }

    public bool isPaused()
    {
        return paused;
    }

    /// <summary>
    /// Pauses when focus is lost, not when it is gained.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        if (!focusStatus)
        {
            pauseTheGame();
        }
    }

    /// <summary>
    /// This parameter shadows the paused field. The check reads the system's flag, while
    /// pauseTheGame reads the field.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            pauseTheGame();
        }
    }
}
