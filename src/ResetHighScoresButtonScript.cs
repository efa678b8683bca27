using UnityEngine;

public class ResetHighScoresButtonScript : ButtonScript {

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
			Debug.LogError("ResetHighScoresButton:: Error! Cannot find GUI Manager!");
		}
    }

    public override void Update()
    {
		base.Update();
    }
    
    /// <summary>
    /// Only opens the confirmation window; no scores are reset here.
    /// </summary>
    public override void pressButton()
    {
		base.pressButton();
		
		//goto the reset high score confirmation window
		theCustomGUIManager.GetComponent<CustomGUIManagerScript>().goToResetHighScoreConfirmationWindow();
    }

}
