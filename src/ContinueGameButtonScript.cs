using UnityEngine;

/// <summary>
/// Resumes the saved game; it is enabled only while one exists.
/// </summary>
public class ContinueGameButtonScript : ButtonScript {

	GameObject gameManager;

	public override void Awake()
	{
		base.Awake();

		//get the game manager for calls...
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(!gameManager)
		{
			Debug.LogError("ContinueGameButton:: ERROR! Can't find Game Manager!");
		}
		setButtonEnabled(gameManager.GetComponent<GameManagerScript>().savedGameExists());
	}

	public override void pressButton()
	{
		base.pressButton();

		// loaded without the new game flag, gameplay resumes the saved game
		Application.LoadLevel("gameplay");
	}
}
