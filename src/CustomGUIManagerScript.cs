/*
 * Keeps at most one window alive: openWindow kills and destroys the current one, then instantiates
 * the next from one of the prefab fields and selects its first button. In the gameplay scene,
 * opening any window also pauses the game and sets Time.timeScale to 0, and unpauseTheGame sets it
 * back to 1. Update sends Up and Down to the open window. With no window and no pause in gameplay,
 * Escape or the gamepad pause button opens the pause window instead. The behaviour depends on
 * Application.loadedLevelName being "mainMenu" or "gameplay".
 */
using UnityEngine;

/// <summary>
/// Opens and closes the menu windows (one at a time, made from the prefabs set on it), moves the
/// selection with the Up and Down arrows, and pauses and unpauses the game.
/// </summary>
public class CustomGUIManagerScript : MonoBehaviour {

	// window prefabs
	public GameObject startLevelWindow;
	public GameObject tryAgainWindow;
	public GameObject pauseWindow;
	public GameObject gameOverWindow;
	public GameObject mainMenuWindow;
	public GameObject gameTypeSelectorWindow;
	public GameObject endGameConfirmationWindow;
	public GameObject mainOptionsWindow;
	public GameObject playerOptionsWindow;
	public GameObject resetHighScoreConfirmationWindow;

	private GameObject currentWindow;
	private bool paused;
	private GameObject gameManager;
	private GameObject gamePadManager;

	void Awake()
	{
		// Time.timeScale stays as it is across scene loads, so a scene left while paused at 0
		// would start frozen without this reset.
		Time.timeScale = 1;

		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(!gameManager)
		{
			Debug.LogError("CustomGUIManager:: Cannot find Game Manager!");
		}

		gamePadManager = GameObject.FindGameObjectWithTag("GamepadManager");
		if(!gamePadManager)
		{
			Debug.LogError("CustomGUIManager:: Cannot find GamepadManager!");
		}
	}

	void Start()
	{
		if(Application.loadedLevelName == "mainMenu")
		{
			goToMainMenuWindow();
		}
	}

	void Update()
	{
		// While any window is open, Escape is not checked, so pressing it again does not open
		// another pause window.
		if(currentWindow)
		{
			if(Input.GetKeyDown(KeyCode.UpArrow))
			{
				currentWindow.GetComponent<WindowScript>().selectPreviousButton();
			}
			if(Input.GetKeyDown(KeyCode.DownArrow))
			{
				currentWindow.GetComponent<WindowScript>().selectNextButton();
			}
		}
		else if(!paused && Application.loadedLevelName == "gameplay")
		{
			if(Input.GetKeyDown(KeyCode.Escape) || gamePadManager.GetComponent<GamepadManagerScript>().isButtonPressed(GamepadManagerScript.B_Pause))
			{
				goToPauseWindow();
			}
		}
	}

	// opens a window in place of the current one; in gameplay the game stays paused behind it
	public GameObject openWindow(GameObject windowPrefab)
	{
		// Closing first runs killWindow on the old window, which makes its buttons ignore presses,
		// since ButtonScript.tryPressButton checks isWindowAlive. Destroy only takes effect at the
		// end of the frame.
		closeCurrentWindow();
		if(Application.loadedLevelName == "gameplay")
		{
			pauseTheGameNoGUI();
		}
		currentWindow = Instantiate(windowPrefab, windowPrefab.transform.position, Quaternion.identity) as GameObject;
		currentWindow.GetComponent<WindowScript>().selectFirstButton();
		return currentWindow;
	}

	private void closeCurrentWindow()
	{
		if(currentWindow)
		{
			currentWindow.GetComponent<WindowScript>().killWindow();
			Destroy(currentWindow);
		}
		// The field is cleared at once, even before the Destroy completes, so Update stops routing
		// keys to the old window.
		currentWindow = null;
	}

	public bool isPaused()
	{
		return paused;
	}

	public void pauseTheGameNoGUI()
	{
		paused = true;
		Time.timeScale = 0;
	}

	public void unpauseTheGame(bool closeWindow)
	{
		if(closeWindow)
		{
			closeCurrentWindow();
		}
		// unpauseTheGame(false) resumes time but leaves the current window open.
		paused = false;
		Time.timeScale = 1;
	}

	public void goToStartLevelWindow(int level)
	{
		openWindow(startLevelWindow).GetComponent<StartLevelWindowScript>().setLevelLabelText("Level " + level);
	}

	public void goToTryAgainWindow()
	{
		openWindow(tryAgainWindow);
	}

	public void goToPauseWindow()
	{
		openWindow(pauseWindow);
	}

	public void showGameOverWindow(int highScorePlace)
	{
		GameObject window = openWindow(gameOverWindow);
		window.transform.FindChild("ScoreText").GetComponent<TextMesh>().text = "Score: " + gameManager.GetComponent<GameManagerScript>().getScore();
		// For a place of 0 or less, HighScoreText stays empty. A place of 2 shows "New high score
		// #2".
		if(highScorePlace > 0)
		{
			window.transform.FindChild("HighScoreText").GetComponent<TextMesh>().text = "New high score #" + highScorePlace;
		}
	}

	public void goToMainMenuWindow()
	{
		openWindow(mainMenuWindow);
	}

	public void goToGameTypeSelectorWindow()
	{
		openWindow(gameTypeSelectorWindow);
	}

	public void goToEndGameConfirmationWindow()
	{
		openWindow(endGameConfirmationWindow);
	}

	public void goToMainOptionsMenu()
	{
		openWindow(mainOptionsWindow);
	}

	public void goToPlayerOptionsMenu()
	{
		openWindow(playerOptionsWindow);
	}

	public void goToResetHighScoreConfirmationWindow()
	{
		openWindow(resetHighScoreConfirmationWindow);
	}
}
