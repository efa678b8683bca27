using UnityEngine;

/// <summary>
/// Cancels ending the game and returns to whichever window fits the loaded scene.
/// </summary>
public class NoEndGameButtonScript : ButtonScript {

    GameObject gameManager;
	GameObject theCustomGUIManager;

	public override void Awake()
	{
		base.Awake();
	}

    public override void Start()
    {
		base.Start();

		//get the game manager for calls...
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(!gameManager)
		{
			Debug.LogError("YesEndGameButton:: ERROR! Can't find Game Manager!");
		}

		//get a reference to the custom GUI manager
		theCustomGUIManager = GameObject.FindGameObjectWithTag("GUIManager");
		if(!theCustomGUIManager)
		{
			Debug.LogError("YesEndGameButton:: Error! Cannot find GUI Manager!");
		}
    }

    public override void Update()
    {
		base.Update();
    }
    
    public override void pressButton()
    {
		base.pressButton();
		
		// Scene names must match exactly; in any other scene the press does nothing.
		if(Application.loadedLevelName == "gameplay")
		{
			//goto the pause window
			theCustomGUIManager.GetComponent<CustomGUIManagerScript>().goToPauseWindow();
		}
		else if(Application.loadedLevelName == "mainMenu")
		{
			//goto the main menu
			theCustomGUIManager.GetComponent<CustomGUIManagerScript>().goToMainMenuWindow();
		}
    }

}
