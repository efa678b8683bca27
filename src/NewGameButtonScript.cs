using UnityEngine;

public class NewGameButtonScript : ButtonScript {

    GameObject gameManager;
	GameObject theCustomGUIManager;

    public override void Start()
    {
		base.Start();

		//get the game manager for calls...
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(!gameManager)
		{
			Debug.LogError("NewGameButton:: ERROR! Can't find Game Manager!");
		}

		//get a reference to the custom GUI manager
		theCustomGUIManager = GameObject.FindGameObjectWithTag("GUIManager");
		if(!theCustomGUIManager)
		{
			Debug.LogError("NewGameButton:: Error! Cannot find GUI Manager!");
		}
    }

    public override void Update()
    {
		base.Update();
    }
    
    /// <summary>
    /// Asks for confirmation before a saved game would be replaced; with no saved game it goes
    /// straight to picking a game type.
    /// </summary>
    public override void pressButton()
    {
		base.pressButton();
		
		//if theres a saved game...
		if(gameManager.GetComponent<GameManagerScript>().savedGameExists() == true)
		{
			//show the end current game confirmation window
			theCustomGUIManager.GetComponent<CustomGUIManagerScript>().goToEndGameConfirmationWindow();
		}
		//otherwise, just start a new game...
		else
		{
			//go to the new game type select window
			theCustomGUIManager.GetComponent<CustomGUIManagerScript>().goToGameTypeSelectorWindow();
		}
		
		
    }

}
