/*
 * Starts a classic game. On a press it gives the game manager the mode, sets its start-new-game
 * flag and loads the gameplay scene.
 */
using UnityEngine;

public class SelectClassicGameModeButtonScript : ButtonScript {

    GameObject gameManager;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();

        //get the game manager for calls...
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        if (!gameManager)
        {
            Debug.LogError("SelectClassicGameModeButton:: ERROR! Can't find Game Manager!");
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override void pressButton()
    {
        base.pressButton();

        //Start a classic new game!
        gameManager.GetComponent<GameManagerScript>().setNewGameMode(GameManagerScript.GAMEMODE_CLASSIC);
        // The mode and the flag are stored on the manager before LoadLevel begins the scene
        // switch.
        gameManager.GetComponent<GameManagerScript>().setStartNewGameFlag();
        Application.LoadLevel("gameplay");

    }

}
