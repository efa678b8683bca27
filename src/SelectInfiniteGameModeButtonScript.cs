/*
 * Starts an infinite game. A press sets the infinite mode and the start-new-game flag on the game
 * manager, then loads the gameplay scene.
 */
using UnityEngine;

public class SelectInfiniteGameModeButtonScript : ButtonScript {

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
            Debug.LogError("SelectInfiniteGameModeButton:: ERROR! Can't find Game Manager!");
        }
    }

    public override void Update()
    {
        base.Update();
    }

    public override void pressButton()
    {
        base.pressButton();

        //Start an infinite new game!
        gameManager.GetComponent<GameManagerScript>().setNewGameMode(GameManagerScript.GAMEMODE_INFINITE);
        gameManager.GetComponent<GameManagerScript>().setStartNewGameFlag();
        // Both manager calls above run before the load, so the new mode and flag are already set
        // when the scene switch starts.
        Application.LoadLevel("gameplay");

    }

}
