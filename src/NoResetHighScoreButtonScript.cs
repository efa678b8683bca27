using UnityEngine;

/// <summary>
/// Cancels the high score reset and returns to the player options menu.
/// </summary>
public class NoResetHighScoreButtonScript : ButtonScript {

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
			Debug.LogError("NoResetHighScoreButton:: Error! Cannot find GUI Manager!");
		}
    }

    public override void Update()
    {
		base.Update();
    }
    
    public override void pressButton()
    {
		base.pressButton();
		
		//go back to the options menu
		theCustomGUIManager.GetComponent<CustomGUIManagerScript>().goToPlayerOptionsMenu();
    }

}
