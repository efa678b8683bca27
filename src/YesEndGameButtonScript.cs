/*
 * Confirms ending a game, with the result depending on the loaded scene. In the gameplay scene it
 * clears the saved game data through the game manager and loads the main menu. In the main menu it
 * asks the GUI manager to show the game type selector window. Both managers are found by tag in
 * Start, so presses rely on Start having run.
 */
using UnityEngine;

public class YesEndGameButtonScript : ButtonScript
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
            Debug.LogError("YesEndGameButton:: ERROR! Can't find Game Manager!");
        }

        theCustomGUIManager = GameObject.FindGameObjectWithTag("GUIManager");
        if (!theCustomGUIManager)
        {
            Debug.LogError("YesEndGameButton:: Error! Cannot find GUI Manager!"); 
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

        // A scene with any other name matches neither branch, so the press does nothing beyond the
        // base behaviour.
        if (Application.loadedLevelName == "gameplay")
        {
            gameManager.GetComponent<GameManagerScript>().clearSavedGameData();
            Application.LoadLevel("mainMenu");
        }
        else if (Application.loadedLevelName == "mainMenu")
        {
            theCustomGUIManager.GetComponent<CustomGUIManagerScript>().goToGameTypeSelectorWindow();
        }

    }
}
