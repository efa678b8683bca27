/*
 * Confirms a high score reset: a press has the game manager reset the high scores, then has the
 * GUI manager return to the player options menu. Both managers are found by tag in Start and kept
 * in fields for the press handler.
 */
using UnityEngine;

public class YesResetHighScoreButtonScript : ButtonScript
{
    private GameObject gameManager;
    private GameObject theCustomGUIManager;

    // Use this for initialization
    public override void Awake()
    {
        base.Awake(); 
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();

        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        if (!gameManager)
        {
            Debug.LogError("YesResetHighScoreButton:: Error! Cannot find Game Manager!");
        }

        theCustomGUIManager = GameObject.FindGameObjectWithTag("GUIManager"); 
        if (!theCustomGUIManager)
        {
            Debug.LogError("YesResetHighScoreButton:: Error! Cannot find GUI Manager!"); 
        }
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update(); 
    }

    public override void pressButton()
    {
        base.pressButton(); 

        gameManager.GetComponent<GameManagerScript>().resetHighScores(); 

        // The menu switch follows the reset, so the scores are already reset when the options menu
        // is shown.
        theCustomGUIManager.GetComponent<CustomGUIManagerScript>().goToPlayerOptionsMenu(); 
    }

}
