using UnityEngine;

public class UnpauseButtonScript : ButtonScript {

	//object refrences
	GameObject customGUIManager;

    // Use this for initialization
    public override void Start ()
    {
		base.Start();
		
		customGUIManager = GameObject.FindGameObjectWithTag("GUIManager");
		if(!customGUIManager)
		{
			Debug.LogError("UnpauseButton:: Cannot find GUIManager!");
		}
    }
    
    // Update is called once per frame
    public override void Update ()
    {
		base.Update();
	}
	
	public override void pressButton()
	{
		// Does not call base.pressButton, unlike the other buttons; passes true to the GUI
		// manager.
		customGUIManager.GetComponent<CustomGUIManagerScript>().unpauseTheGame(true);
	}
}
