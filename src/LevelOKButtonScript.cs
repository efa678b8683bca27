/*
 * Closes the level dialog. A press destroys every object tagged LevelDialog or LevelDialogText,
 * then asks the GUIManager-tagged object, if there is one, to unpause with false.
 */
using UnityEngine;

public class LevelOKButtonScript : ButtonScript {

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	public override void pressButton()
	{
		base.pressButton();

        GameObject[] levelDialogs = GameObject.FindGameObjectsWithTag("LevelDialog");
        foreach(GameObject i in levelDialogs)
        {
            GameObject.Destroy(i);
        }

        GameObject[] levelDialogTexts = GameObject.FindGameObjectsWithTag("LevelDialogText");
        foreach(GameObject i in levelDialogTexts)
        {
            GameObject.Destroy(i);
        }

        // A missing GUI manager is tolerated here: the dialogs are still removed and only the
        // unpause is skipped.
        GameObject customGUIManager = GameObject.FindGameObjectWithTag("GUIManager");
        if(customGUIManager)
        {
            customGUIManager.GetComponent<CustomGUIManagerScript>().unpauseTheGame(false);
        }
	}
}
