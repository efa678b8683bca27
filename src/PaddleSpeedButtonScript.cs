/*
 * Adjusts the paddle speed held by the game manager by a fixed step on each press.
 */
using UnityEngine;

public class PaddleSpeedButtonScript : ButtonScript {

	/// <summary>
	/// The step is set in the inspector and sent as is to changePaddleSpeedBy on every press.
	/// </summary>
	public int speedChangeAmount;
	GameObject gameManager;
	
	public override void Awake()
	{
		base.Awake();
	}

    public override void Start()
    {
		base.Start();

		//setup reference to game manager
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(!gameManager)
		{
			Debug.LogError("PaddleSpeedButton:: Cannot find Game Manager!");
		}

        // A step of zero runs the manager's speed-change path once at startup without applying a
        // change.
        gameManager.GetComponent<GameManagerScript>().changePaddleSpeedBy(0);
    }

    public override void Update()
    {
		base.Update();
    }
    
    public override void pressButton()
    {
		base.pressButton();
		gameManager.GetComponent<GameManagerScript>().changePaddleSpeedBy(speedChangeAmount);
    }

}
