/*
 * Switches the high score screen between classic and infinite results. Start links the game
 * manager and four tagged TextMesh objects: the mode heading, names, levels and values. It then
 * fills them with classic data. Each press flips currentScoreMode and refills all four from the
 * manager's string getters for the other game mode. The button's own Label child shows the sprite
 * for the mode the next press will switch to, not the mode on screen.
 */
using UnityEngine;

public class SwitchScoreModeButtonScript : ButtonScript {

	//gameobject refrences
	GameObject gameManager;
	GameObject highScoresModeLabel;
	GameObject highScoresNamesList;
    GameObject highScoresLevelsList;
	GameObject highScoresValuesList;
    public Sprite classicModeLabelSprite;
    public Sprite infiniteModeLabelSprite;
	
	//flags/counters
	private readonly int SM_CLASSIC = 0;
	private readonly int SM_INFINITE = 1;
	/// <summary>
	/// Only SM_CLASSIC or SM_INFINITE is ever assigned, and pressButton picks the next mode from
	/// this value.
	/// </summary>
	private int currentScoreMode;
	
	//high score mode labels
	private string modeLabelClassic = "- Classic Mode -";
    private string modeLabelInfinite = "- Infinite Mode -";
	
    public override void Awake()
    {
		base.Awake();
    }

    public override void Start()
    {

        base.Start();

		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(!gameManager)
		{
			Debug.LogError("SwitchScoreModeButton:: Error! Cannot find Game Manager!");
		}

        //link to the high scores mode label object
        highScoresModeLabel = GameObject.FindGameObjectWithTag("HighScoresModeLabel");
		if(!highScoresModeLabel)
		{
			Debug.LogError("SwitchScoreModeButton:: Error! Cannot find High Scores Mode Label!");
		}

		//link to the high scores names sub menu
		highScoresNamesList = GameObject.FindGameObjectWithTag("HighScoresNamesList");
		if(!highScoresNamesList)
		{
			Debug.LogError("SwitchScoreModeButton:: Error! Cannot find HighScoresNamesList!");
		}

        //link to the high scores levels sub menu
        highScoresLevelsList = GameObject.FindGameObjectWithTag("HighScoresLevelsList");
        if (!highScoresLevelsList)
        {
            Debug.LogError("SwitchScoreModeButton:: Error! Cannot find highScoresLevelsList!");
        }


		//link to the high scores values sub menu
		highScoresValuesList = GameObject.FindGameObjectWithTag("HighScoresValuesList");
		if(!highScoresValuesList)
		{
			Debug.LogError("SwitchScoreModeButton:: Error! Cannot find HighScoresValuesList!");
		}

		//set the current mode to Classic to start
		currentScoreMode = SM_CLASSIC;
        gameObject.transform.FindChild("Label").GetComponent<SpriteRenderer>().sprite = infiniteModeLabelSprite;
		highScoresModeLabel.GetComponent<TextMesh>().text = modeLabelClassic;
		// Names, levels and values are three separate TextMesh objects, each filled from its own
		// string, so their rows match only by order.
		highScoresNamesList.GetComponent<TextMesh>().text = gameManager.GetComponent<GameManagerScript>().getHighScoresNamesAsString(GameManagerScript.GAMEMODE_CLASSIC);
        highScoresLevelsList.GetComponent<TextMesh>().text = gameManager.GetComponent<GameManagerScript>().getHighScoresLevelsAsString(GameManagerScript.GAMEMODE_CLASSIC);
        highScoresValuesList.GetComponent<TextMesh>().text = gameManager.GetComponent<GameManagerScript>().getHighScoresValuesAsString(GameManagerScript.GAMEMODE_CLASSIC);
	
    }

    public override void Update()
    {
		base.Update();
    }
    
    public override void pressButton()
    {
		base.pressButton();
		
		// Trace: after Start the mode is 0, so the first press shows infinite scores and sets the
		// classic sprite, and the second press returns to the view Start built.
		if(currentScoreMode == SM_CLASSIC)
		{
			currentScoreMode = SM_INFINITE;
            // The label shows classic because that is the view the next press will bring back.
            gameObject.transform.FindChild("Label").GetComponent<SpriteRenderer>().sprite = classicModeLabelSprite;
            highScoresModeLabel.GetComponent<TextMesh>().text = modeLabelInfinite;
			highScoresNamesList.GetComponent<TextMesh>().text = gameManager.GetComponent<GameManagerScript>().getHighScoresNamesAsString(GameManagerScript.GAMEMODE_INFINITE);
            highScoresLevelsList.GetComponent<TextMesh>().text = gameManager.GetComponent<GameManagerScript>().getHighScoresLevelsAsString(GameManagerScript.GAMEMODE_INFINITE);
            highScoresValuesList.GetComponent<TextMesh>().text = gameManager.GetComponent<GameManagerScript>().getHighScoresValuesAsString(GameManagerScript.GAMEMODE_INFINITE);
		}
		else if(currentScoreMode == SM_INFINITE)
		{
			currentScoreMode = SM_CLASSIC;
            gameObject.transform.FindChild("Label").GetComponent<SpriteRenderer>().sprite = infiniteModeLabelSprite;
            highScoresModeLabel.GetComponent<TextMesh>().text = modeLabelClassic;
			highScoresNamesList.GetComponent<TextMesh>().text = gameManager.GetComponent<GameManagerScript>().getHighScoresNamesAsString(GameManagerScript.GAMEMODE_CLASSIC);
            highScoresLevelsList.GetComponent<TextMesh>().text = gameManager.GetComponent<GameManagerScript>().getHighScoresLevelsAsString(GameManagerScript.GAMEMODE_CLASSIC);
            highScoresValuesList.GetComponent<TextMesh>().text = gameManager.GetComponent<GameManagerScript>().getHighScoresValuesAsString(GameManagerScript.GAMEMODE_CLASSIC);
		}
    }
}
