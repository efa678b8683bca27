/*
 * Keeps one manager alive from scene to scene, carrying the options, the high-score tables and the
 * game in progress, and stores all three in PlayerPrefs. Each time the "gameplay" scene loads, it
 * finds that scene's paddle, mason and labels by tag. It then starts a new game or rebuilds the
 * saved one. A level is built and shown, started by startThisLevel (which starts the clock and
 * saves), and ended by completeThisLevel, which adds the bonus and builds the next level. The
 * saved game is a set of "SG_" keys that saveGame writes at level start, on lost or gained lives,
 * on pause and on quit, and that resumeSavedGame reads back.
 */
using UnityEngine;

/// <summary>
/// Lives across scenes. It keeps the options and the high-score tables in PlayerPrefs, starts a
/// new or a saved game when "gameplay" loads, builds each level, keeps the score and the level
/// clock, and saves the game in progress.
/// </summary>
public class GameManagerScript : MonoBehaviour {

	// input modes
	public readonly static int INPUT_KEYBOARD = 0;
	/// <summary>
	/// Only this mode makes screen touches count for the touch controls, which compare it with
	/// getInputMode().
	/// </summary>
	public readonly static int INPUT_TOUCH = 1;
	// game modes
	public readonly static int GAMEMODE_CLASSIC = 0;
	/// <summary>
	/// Any mode other than classic builds random levels in buildLevel and does not advance the
	/// classic index.
	/// </summary>
	public readonly static int GAMEMODE_INFINITE = 1;

	// option bounds
	public readonly static int minVolume = 0;
	public readonly static int maxVolume = 10;
	/// <summary>
	/// Paddle speed runs from -1 to 3, with 0 as the default from loadOptions; changePaddleSpeedBy
	/// keeps it in this range.
	/// </summary>
	public readonly static int minPaddleSpeed = -1;
	public readonly static int maxPaddleSpeed = 3;
	/// <summary>
	/// Places per mode table; when a table is full, a new entry pushes the tenth one out.
	/// </summary>
	public readonly static int highScoreCount = 10;

	// score rules
	public readonly static int pointsPerLifeLeft = 100;
	/// <summary>
	/// The full time bonus, kept only when a level takes under one second; each whole second costs
	/// one point.
	/// </summary>
	public readonly static int timeBonus = 300;

	// the hand-made levels of classic mode, in Resources/LevelData
	public string[] classicLevels = {"level1", "level2", "level3", "level4", "level5"};
	/// <summary>
	/// Prefab used to recreate the falling powerups of a saved game.
	/// </summary>
	public GameObject powerup;

	// options
	private int inputMode;
	private bool muted;
	private int volumeLevel;
	private int paddleSpeedLevel;
	private bool vibration;
	private string playerName;

	// the game
	private int gameMode;
	/// <summary>
	/// Set before gameplay loads, read once in OnLevelWasLoaded and cleared by startNewGame.
	/// </summary>
	private bool startNewGameFlag;
	/// <summary>
	/// Gates saveGame: false until a game starts or resumes, and false again when the game ends or
	/// its save is cleared.
	/// </summary>
	private bool gameInProgress;
	private int currentLevel;
	private int score;
	private int classicPlaythroughCount;
	private int classicLevelIndex;
	/// <summary>
	/// Seconds spent in the current level, kept across lost lives and reset only when a level is
	/// built.
	/// </summary>
	private float levelClock;
	private bool levelClockRunning;

	// scene objects of "gameplay"
	private GameObject paddle;
	private GameObject mason;
	private GameObject theGUIManager;
	private GameObject livesGUI;
	private GameObject bulletGUI;
	private GameObject levelScoreGUI;

	void Awake()
	{
		// The scene objects below are looked up again on each load, while this object and its
		// state persist.
		DontDestroyOnLoad(gameObject);
		// applyVolume inside makes the listener volume match the stored options from the start.
		loadOptions();
	}

	void Update()
	{
		if(levelClockRunning)
		{
			// Time.deltaTime is scaled by Time.timeScale, so the clock stands still while
			// timeScale is 0.
			levelClock += Time.deltaTime;
		}
	}

	void OnLevelWasLoaded(int level)
	{
		// The manager also lives through menu scenes, but only the gameplay scene has the objects
		// needed below.
		if(Application.loadedLevelName != "gameplay")
		{
			return;
		}

		// References from an earlier load point to destroyed objects, so each gameplay load looks
		// them up again; a missing one is logged and left null.
		paddle = findWithTag("Paddle");
		mason = findWithTag("Mason");
		theGUIManager = findWithTag("GUIManager");
		livesGUI = findWithTag("LivesGUI");
		bulletGUI = findWithTag("BulletGUI");
		levelScoreGUI = findWithTag("LevelScoreGUI");

		// A saved game is resumed by default; the flag from setStartNewGameFlag, or the lack of a
		// save, forces a fresh game.
		if(startNewGameFlag || !savedGameExists())
		{
			startNewGame();
		}
		else
		{
			resumeSavedGame();
		}
	}

	private GameObject findWithTag(string objectTag)
	{
		GameObject found = GameObject.FindGameObjectWithTag(objectTag);
		if(!found)
		{
			Debug.LogError("GameManager:: Cannot find " + objectTag + "!");
		}
		return found;
	}

	void OnApplicationQuit()
	{
		// saveGame returns early when no game is in progress, so this explicit Save still flushes
		// other PlayerPrefs changes before exit.
		saveGame();
		PlayerPrefs.Save();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Saves only when the app goes into the background, not when it comes back.
		if(pauseStatus)
		{
			saveGame();
			PlayerPrefs.Save();
		}
	}

	/**************************
	*
	* 	THE PLAY
	*
	**************************/

	public void setNewGameMode(int newGameMode)
	{
		// Takes effect at the next startNewGame; resumeSavedGame overwrites it with the saved
		// mode.
		gameMode = newGameMode;
	}

	public void setStartNewGameFlag()
	{
		startNewGameFlag = true;
	}

	private void startNewGame()
	{
		startNewGameFlag = false;
		gameInProgress = true;
		score = 0;
		currentLevel = 1;
		// Index 0 starts classic mode at its first hand-made level; currentLevel 1 seeds random
		// levels in the other mode.
		classicLevelIndex = 0;
		classicPlaythroughCount = 0;
		buildLevel();
	}

	private void buildLevel()
	{
		// The clock stays stopped until startThisLevel, so time spent on the level-start window
		// costs no bonus.
		levelClock = 0;
		levelClockRunning = false;
		if(gameMode == GAMEMODE_CLASSIC)
		{
			// Classic mode picks the level by its index in classicLevels, not by currentLevel,
			// which keeps counting past the list.
			mason.GetComponent<MasonScript>().loadLevel(classicLevels[classicLevelIndex]);
		}
		else
		{
			mason.GetComponent<MasonScript>().generateRandomLevel(currentLevel);
		}
		paddle.GetComponent<PaddleParentScript>().readyBallForLaunch();
		showLevelStart();
	}

	// sets the paddle speed and the labels, and shows "Level N" with the game paused
	private void showLevelStart()
	{
		PaddleParentScript paddleScript = paddle.GetComponent<PaddleParentScript>();
		paddleScript.adjustPaddleSpeedFromOptions(paddleSpeedLevel);
		livesGUI.GetComponent<LiveGUIScript>().setLivesCount(paddleScript.getLivesLeft());
		bulletGUI.GetComponent<BulletIconGUIScript>().setBulletCount(paddleScript.getAmmoLeft());
		updateLevelScoreLabel();
		theGUIManager.GetComponent<CustomGUIManagerScript>().goToStartLevelWindow(currentLevel);
	}

	private void updateLevelScoreLabel()
	{
		// The null check lets score changes go through when the label was not found in the scene.
		if(levelScoreGUI)
		{
			levelScoreGUI.GetComponent<LevelScoreGUIScript>().setLevelAndScore(currentLevel, score);
		}
	}

	public void startThisLevel()
	{
		// Calls made while the clock runs do nothing, so only the first launch of a level, or the
		// first after a lost life, saves.
		if(!levelClockRunning)
		{
			levelClockRunning = true;
			saveGame();
		}
	}

	public void completeThisLevel(int livesLeft)
	{
		levelClockRunning = false;
		// The clock is stopped before the bonus reads it. Example: 2 lives left after 45.7 seconds
		// gives 200 + (300 - 45) = 455 points.
		score += getLevelCompleteBonus(livesLeft, levelClock);

		PaddleParentScript paddleScript = paddle.GetComponent<PaddleParentScript>();
		paddleScript.clearAllPowerups();
		paddleScript.cleanUpLevelObjects();
		paddleScript.killAllPowerupGetEffects();
		paddleScript.resetPaddleToHomePosition();

		currentLevel++;
		if(gameMode == GAMEMODE_CLASSIC)
		{
			classicLevelIndex++;
			// after the last hand-made level the first comes again, one playthrough on
			if(classicLevelIndex >= classicLevels.Length)
			{
				classicLevelIndex = 0;
				// Example with five levels: completing index 4 sets the index to 0 and the
				// playthrough count to 1, while currentLevel goes on from 5 to 6.
				classicPlaythroughCount++;
			}
		}
		buildLevel();
	}

	/// <summary>
	/// 100 for each life left, plus 300 less the whole seconds the level took, not below 0.
	/// </summary>
	public static int getLevelCompleteBonus(int livesLeft, float secondsTaken)
	{
		// The cast drops the fraction, so 75.9 seconds counts as 75 and gives a time part of 225;
		// at 300 seconds or more the clamp makes it 0.
		return pointsPerLifeLeft * livesLeft + Mathf.Clamp(timeBonus - (int)secondsTaken, 0, timeBonus);
	}

	public void paddleLostLife()
	{
		// The clock waits for the next startThisLevel, so the time between losing a ball and
		// launching again is not counted; the save records the stopped clock.
		levelClockRunning = false;
		saveGame();
	}

	public void paddleGainedLife()
	{
		saveGame();
	}

	public int getClassicPlaythroughCount()
	{
		return classicPlaythroughCount;
	}

	public void incrementScoreBy(int points)
	{
		score += points;
		updateLevelScoreLabel();
	}

	public int getScore()
	{
		return score;
	}

	public void doVibration()
	{
		if(vibration)
		{
			Handheld.Vibrate();
		}
	}

	/**************************
	*
	* 	HIGH SCORES
	*
	**************************/

	/// <summary>
	/// Puts this game into its mode's table of the ten best and returns its place, 1 to 10, or 0
	/// when it did not make the table. A score equal to one already there goes below it.
	/// </summary>
	public int checkForAndSaveNewHighScore()
	{
		// The game ends here whether or not it makes the table, so later saves are skipped.
		gameInProgress = false;
		// Each mode has its own keys; for example, HighScores0_Score3 is the fourth classic score.
		string table = "HighScores" + gameMode + "_";
		int count = PlayerPrefs.GetInt(table + "Count", 0);
		int place = count;
		// Walking from the bottom up, place ends at the highest entry this score beats, or stays
		// at count if it beats none. Example: with scores 500, 300, 200, a score of 300 gets place
		// 2, below the equal 300.
		for(int i = count - 1; i >= 0; i--)
		{
			if(score > PlayerPrefs.GetInt(table + "Score" + i))
			{
				place = i;
			}
		}
		// A full table whose entries the score does not beat gives place 10, which is off the
		// table.
		if(place >= highScoreCount)
		{
			return 0;
		}
		// The shift starts at the next free slot, or at slot 9 when the table is full, so the old
		// tenth entry is overwritten. Continuing the example: count 3 gives last 3, slot 2 moves
		// to 3, the new entry goes into 2 and count becomes 4.
		int last = Mathf.Clamp(count, 0, highScoreCount - 1);
		for(int i = last; i > place; i--)
		{
			PlayerPrefs.SetString(table + "Name" + i, PlayerPrefs.GetString(table + "Name" + (i - 1)));
			PlayerPrefs.SetInt(table + "Level" + i, PlayerPrefs.GetInt(table + "Level" + (i - 1)));
			PlayerPrefs.SetInt(table + "Score" + i, PlayerPrefs.GetInt(table + "Score" + (i - 1)));
		}
		PlayerPrefs.SetString(table + "Name" + place, playerName);
		PlayerPrefs.SetInt(table + "Level" + place, currentLevel);
		PlayerPrefs.SetInt(table + "Score" + place, score);
		PlayerPrefs.SetInt(table + "Count", last + 1);
		PlayerPrefs.Save();
		return place + 1;
	}

	public void resetHighScores()
	{
		// Covers both mode tables, 0 and 1.
		for(int mode = GAMEMODE_CLASSIC; mode <= GAMEMODE_INFINITE; mode++)
		{
			string table = "HighScores" + mode + "_";
			// All ten slots are deleted, whatever the stored count.
			for(int i = 0; i < highScoreCount; i++)
			{
				PlayerPrefs.DeleteKey(table + "Name" + i);
				PlayerPrefs.DeleteKey(table + "Level" + i);
				PlayerPrefs.DeleteKey(table + "Score" + i);
			}
			PlayerPrefs.DeleteKey(table + "Count");
		}
		PlayerPrefs.Save();
	}

	public string getHighScoresNamesAsString(int mode)
	{
		return getHighScoresColumn(mode, "Name");
	}

	public string getHighScoresLevelsAsString(int mode)
	{
		return getHighScoresColumn(mode, "Level");
	}

	public string getHighScoresValuesAsString(int mode)
	{
		return getHighScoresColumn(mode, "Score");
	}

	// one entry a line, best first
	private string getHighScoresColumn(int mode, string column)
	{
		string table = "HighScores" + mode + "_";
		string lines = string.Empty;
		int count = PlayerPrefs.GetInt(table + "Count", 0);
		// With no table yet, count is 0 and the result is an empty string.
		for(int i = 0; i < count; i++)
		{
			if(i > 0)
			{
				lines += "\n";
			}
			// Names are stored as strings; levels and scores are ints and are read with GetInt.
			if(column == "Name")
			{
				lines += PlayerPrefs.GetString(table + column + i);
			}
			else
			{
				lines += PlayerPrefs.GetInt(table + column + i);
			}
		}
		return lines;
	}

	/**************************
	*
	* 	OPTIONS
	*
	**************************/

	private void loadOptions()
	{
		// Defaults on first run: keyboard input, sound on at full volume, paddle speed 0,
		// vibration on, and the name Player.
		inputMode = PlayerPrefs.GetInt("InputMode", INPUT_KEYBOARD);
		muted = PlayerPrefs.GetInt("Muted", 0) == 1;
		volumeLevel = PlayerPrefs.GetInt("Volume", maxVolume);
		paddleSpeedLevel = PlayerPrefs.GetInt("PaddleSpeed", 0);
		vibration = PlayerPrefs.GetInt("Vibration", 1) == 1;
		playerName = PlayerPrefs.GetString("PlayerName", "Player");
		applyVolume();
	}

	public void saveOptions()
	{
		// The setters and change methods only change fields; options reach PlayerPrefs only when
		// this method runs.
		PlayerPrefs.SetInt("InputMode", inputMode);
		PlayerPrefs.SetInt("Muted", muted ? 1 : 0);
		PlayerPrefs.SetInt("Volume", volumeLevel);
		PlayerPrefs.SetInt("PaddleSpeed", paddleSpeedLevel);
		PlayerPrefs.SetInt("Vibration", vibration ? 1 : 0);
		PlayerPrefs.SetString("PlayerName", playerName);
		PlayerPrefs.Save();
	}

	public int getInputMode()
	{
		return inputMode;
	}

	public void setInputMode(int newInputMode)
	{
		inputMode = newInputMode;
	}

	public bool getMuteState()
	{
		return muted;
	}

	public void muteSound()
	{
		muted = true;
		applyVolume();
	}

	public void unMuteSound()
	{
		muted = false;
		applyVolume();
	}

	// a change of 0 only applies the volume
	public void changeVolumeBy(int change)
	{
		// Example: volume 9 changed by +3 is clamped to 10, and 2 changed by -5 is clamped to 0.
		volumeLevel = Mathf.Clamp(volumeLevel + change, minVolume, maxVolume);
		applyVolume();
	}

	private void applyVolume()
	{
		// Level 7 of 10 gives 0.7. Muting sets the volume to 0 but keeps volumeLevel, so unmuting
		// restores it.
		AudioListener.volume = muted ? 0.0f : volumeLevel / (float)maxVolume;
	}

	public void changePaddleSpeedBy(int change)
	{
		paddleSpeedLevel = Mathf.Clamp(paddleSpeedLevel + change, minPaddleSpeed, maxPaddleSpeed);
		// Outside gameplay no paddle is found and only the level changes; showLevelStart applies
		// it when a level is shown.
		GameObject thePaddle = GameObject.FindGameObjectWithTag("Paddle");
		if(thePaddle)
		{
			thePaddle.GetComponent<PaddleParentScript>().adjustPaddleSpeedFromOptions(paddleSpeedLevel);
		}
	}

	public bool getVibrationState()
	{
		return vibration;
	}

	public void setVibrationMode(bool vibrationOn)
	{
		vibration = vibrationOn;
	}

	public string getPlayerName()
	{
		return playerName;
	}

	public void setPlayerName(string newPlayerName)
	{
		playerName = newPlayerName;
	}

	/**************************
	*
	* 	THE SAVED GAME
	*
	**************************/

	public bool savedGameExists()
	{
		// saveGame writes this flag after all other keys, and clearSavedGameData deletes it.
		return PlayerPrefs.GetInt("SavedGame", 0) == 1;
	}

	public void clearSavedGameData()
	{
		// Clearing also ends the game in progress, so pause or quit will not write the save back.
		gameInProgress = false;
		// The count is read before its key is deleted below, so the indexed powerup keys can still
		// be found.
		int fallingPowerups = PlayerPrefs.GetInt("SG_FallingPowerups", 0);
		for(int i = 0; i < fallingPowerups; i++)
		{
			PlayerPrefs.DeleteKey("SG_Powerup" + i + "Type");
			PlayerPrefs.DeleteKey("SG_Powerup" + i + "X");
			PlayerPrefs.DeleteKey("SG_Powerup" + i + "Y");
			PlayerPrefs.DeleteKey("SG_Powerup" + i + "Time");
		}
		string[] keys = {"SavedGame", "SG_Mode", "SG_Level", "SG_ClassicIndex", "SG_Score", "SG_Playthrough", "SG_Clock",
			"SG_Bricks", "SG_BrickOffsetSteps", "SG_Lives", "SG_Ammo", "SG_Powerups", "SG_LaunchDirection", "SG_HasBall",
			"SG_BallX", "SG_BallY", "SG_BallRotZ", "SG_BallRotW", "SG_SpeedChangeHitCount", "SG_FastMode", "SG_PaddleX",
			"SG_FallingPowerups"};
		foreach(string key in keys)
		{
			PlayerPrefs.DeleteKey(key);
		}
		PlayerPrefs.Save();
	}

	// saves a game that is in progress in "gameplay"
	private void saveGame()
	{
		// Nothing is saved between games, outside gameplay, or when the paddle was not found.
		if(!gameInProgress || Application.loadedLevelName != "gameplay" || !paddle)
		{
			return;
		}
		PaddleParentScript paddleScript = paddle.GetComponent<PaddleParentScript>();

		PlayerPrefs.SetInt("SG_Mode", gameMode);
		PlayerPrefs.SetInt("SG_Level", currentLevel);
		PlayerPrefs.SetInt("SG_ClassicIndex", classicLevelIndex);
		PlayerPrefs.SetInt("SG_Score", score);
		PlayerPrefs.SetInt("SG_Playthrough", classicPlaythroughCount);
		PlayerPrefs.SetFloat("SG_Clock", levelClock);
		// resumeSavedGame turns each character of this string back into one byte for
		// createLevelFromByteArray.
		PlayerPrefs.SetString("SG_Bricks", string.Join("", mason.GetComponent<MasonScript>().getBrickGrid()));
		PlayerPrefs.SetInt("SG_BrickOffsetSteps", paddleScript.getBrickOffsetSteps());
		PlayerPrefs.SetInt("SG_Lives", paddleScript.getLivesLeft());
		PlayerPrefs.SetInt("SG_Ammo", paddleScript.getAmmoLeft());
		string powerups = string.Empty;
		// States are appended as text, and resumeSavedGame reads one character per powerup, so
		// each state comes back as one digit.
		foreach(int state in paddleScript.getPowerupState())
		{
			powerups += state;
		}
		PlayerPrefs.SetString("SG_Powerups", powerups);
		PlayerPrefs.SetInt("SG_LaunchDirection", (int)paddleScript.getLaunchDirectionIndex());
		PlayerPrefs.SetInt("SG_HasBall", paddleScript.doesPaddleHaveBall());
		// Position and rotation are written for each ball that is alive, so when several are alive
		// the last one found is kept.
		foreach(GameObject ball in GameObject.FindGameObjectsWithTag("Ball"))
		{
			if(ball.GetComponent<BallScript>().isAlive())
			{
				PlayerPrefs.SetFloat("SG_BallX", ball.transform.position.x);
				PlayerPrefs.SetFloat("SG_BallY", ball.transform.position.y);
				// Only z and w of the rotation are kept; resumeSavedGame rebuilds the rotation as
				// a turn about the z axis.
				PlayerPrefs.SetFloat("SG_BallRotZ", ball.transform.rotation.z);
				PlayerPrefs.SetFloat("SG_BallRotW", ball.transform.rotation.w);
			}
		}
		PlayerPrefs.SetInt("SG_SpeedChangeHitCount", paddleScript.getSpeedChangeHitCount());
		PlayerPrefs.SetInt("SG_FastMode", paddleScript.inFastMode() ? 1 : 0);
		PlayerPrefs.SetFloat("SG_PaddleX", paddle.transform.position.x);

		GameObject[] fallingPowerups = GameObject.FindGameObjectsWithTag("Powerup");
		// The count lets resumeSavedGame and clearSavedGameData walk the indexed SG_Powerup keys.
		PlayerPrefs.SetInt("SG_FallingPowerups", fallingPowerups.Length);
		for(int i = 0; i < fallingPowerups.Length; i++)
		{
			PowerupScript powerupScript = fallingPowerups[i].GetComponent<PowerupScript>();
			PlayerPrefs.SetInt("SG_Powerup" + i + "Type", powerupScript.getPowerupType());
			PlayerPrefs.SetFloat("SG_Powerup" + i + "X", fallingPowerups[i].transform.position.x);
			PlayerPrefs.SetFloat("SG_Powerup" + i + "Y", fallingPowerups[i].transform.position.y);
			PlayerPrefs.SetFloat("SG_Powerup" + i + "Time", powerupScript.getTimeLeftToHideLabel());
		}
		// Set after all other keys, then flushed to storage.
		PlayerPrefs.SetInt("SavedGame", 1);
		PlayerPrefs.Save();
	}

	private void resumeSavedGame()
	{
		gameInProgress = true;
		gameMode = PlayerPrefs.GetInt("SG_Mode");
		currentLevel = PlayerPrefs.GetInt("SG_Level");
		classicLevelIndex = PlayerPrefs.GetInt("SG_ClassicIndex");
		score = PlayerPrefs.GetInt("SG_Score");
		classicPlaythroughCount = PlayerPrefs.GetInt("SG_Playthrough");
		levelClock = PlayerPrefs.GetFloat("SG_Clock");
		// A ball in flight means the level had started, so the clock runs again at once; a ball on
		// the paddle waits for startThisLevel.
		levelClockRunning = PlayerPrefs.GetInt("SG_HasBall") != 1;

		string bricks = PlayerPrefs.GetString("SG_Bricks");
		byte[] brickBytes = new byte[bricks.Length];
		for(int i = 0; i < bricks.Length; i++)
		{
			// Each character becomes one byte; the cast keeps only its low eight bits.
			brickBytes[i] = (byte)bricks[i];
		}
		mason.GetComponent<MasonScript>().createLevelFromByteArray(brickBytes);

		PaddleParentScript paddleScript = paddle.GetComponent<PaddleParentScript>();
		// Runs after the bricks exist, so the saved offset moves them.
		paddleScript.setBrickOffsetStepsAndMoveBricks(PlayerPrefs.GetInt("SG_BrickOffsetSteps"));
		Vector3 paddlePosition = paddle.transform.position;
		// Only x is restored; y and z keep the paddle's position from the scene.
		paddlePosition.x = PlayerPrefs.GetFloat("SG_PaddleX");
		paddle.transform.position = paddlePosition;
		paddleScript.setLaunchDirection(PlayerPrefs.GetInt("SG_LaunchDirection"));
		// Read once here because both the relaunched ball and the paddle need it.
		bool fastMode = PlayerPrefs.GetInt("SG_FastMode") == 1;
		if(PlayerPrefs.GetInt("SG_HasBall") == 1)
		{
			paddleScript.readyBallForLaunch();
		}
		else
		{
			// the ball in flight goes on from where it was, the way it was heading
			paddleScript.takeAwayBallToResumeSavedGame();
			Vector3 ballPosition = new Vector3(PlayerPrefs.GetFloat("SG_BallX"), PlayerPrefs.GetFloat("SG_BallY"), 0.0f);
			GameObject ball = Instantiate(paddleScript.ball, ballPosition, new Quaternion(0.0f, 0.0f, PlayerPrefs.GetFloat("SG_BallRotZ"), PlayerPrefs.GetFloat("SG_BallRotW"))) as GameObject;
			paddleScript.setCurrentBall(ball);
			ball.GetComponent<BallScript>().setTravelTransform(ball.transform);
			ball.GetComponent<BallScript>().setFastSpeed(fastMode);
			ball.GetComponent<BallScript>().launch();
		}

		string powerups = PlayerPrefs.GetString("SG_Powerups");
		// Missing characters leave a state at 0 and extra ones are ignored, so a shorter or longer
		// saved string still loads.
		int[] powerupState = new int[PowerupScript.powerupCount];
		for(int i = 0; i < powerups.Length && i < powerupState.Length; i++)
		{
			powerupState[i] = powerups[i] - '0';
		}
		paddleScript.setPowerupState(powerupState);
		paddleScript.setPaddleData(PlayerPrefs.GetInt("SG_Lives"), PlayerPrefs.GetInt("SG_Ammo"));
		paddleScript.setSpeedChangeHitCount(PlayerPrefs.GetInt("SG_SpeedChangeHitCount"));
		paddleScript.setFastMode(fastMode);

		int fallingPowerups = PlayerPrefs.GetInt("SG_FallingPowerups");
		for(int i = 0; i < fallingPowerups; i++)
		{
			Vector3 powerupPosition = new Vector3(PlayerPrefs.GetFloat("SG_Powerup" + i + "X"), PlayerPrefs.GetFloat("SG_Powerup" + i + "Y"), 0.0f);
			// Falling powerups are recreated from the prefab with their saved type and label time.
			GameObject fallingPowerup = Instantiate(powerup, powerupPosition, Quaternion.identity) as GameObject;
			fallingPowerup.GetComponent<PowerupScript>().setPowerupData(PlayerPrefs.GetInt("SG_Powerup" + i + "Type"), PlayerPrefs.GetFloat("SG_Powerup" + i + "Time"));
		}

		// Called last so the lives and ammo labels show the values just restored.
		showLevelStart();
	}
}
