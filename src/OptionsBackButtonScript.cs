/*
 * Returns from the options screen to the window that fits the loaded scene: the pause window
 * during gameplay, the main menu window in the main menu. Start only looks up the
 * GUIManager-tagged object.
 */
using UnityEngine;

public class OptionsBackButtonScript : ButtonScript {

	GameObject theCustomGUIManager;

	public override void Awake()
	{
		base.Awake();
	}

    public override void Start()
    {
		base.Start();

		//get a reference to the custom GUI manager
		theCustomGUIManager = GameObject.FindGameObjectWithTag("GUIManager");
		if(!theCustomGUIManager)
		{
			Debug.LogError("EndGameButton:: Error! Cannot find GUI Manager!");
		}
    }

    public override void Update()
    {
		base.Update();
    }
    
    public override void pressButton()
    {
		base.pressButton();
		
		// Scenes other than these two match neither branch, so the press runs only the base
		// behaviour.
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
