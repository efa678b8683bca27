using UnityEngine;

/// <summary>
/// Opens the window prefab set on it, through the GUI manager.
/// </summary>
public class OpenWindowButtonScript : ButtonScript {

	public GameObject windowToOpen;
	GameObject theCustomGUIManager;

	public override void Start()
	{
		base.Start();

		//get a reference to the custom GUI manager
		theCustomGUIManager = GameObject.FindGameObjectWithTag("GUIManager");
		if(!theCustomGUIManager)
		{
			Debug.LogError("OpenWindowButton:: Error! Cannot find GUI Manager!");
		}
	}

	public override void pressButton()
	{
		base.pressButton();
		theCustomGUIManager.GetComponent<CustomGUIManagerScript>().openWindow(windowToOpen);
	}
}
