using UnityEngine;

public class ThrowawayThisCode : MonoBehaviour {
	
	/***************************************
	* 
	* This code is the basic movement
	* logic in PaddleParentScript.cs. 
	* I'm keeping it around so I can
	* just copy-paste it as fast as possible.
	* 
	***************************************/
	
	private GameObject gamePadManager;
	
	/// <summary>
	/// Movement is a fixed step per frame, not scaled by Time.deltaTime, so speed depends on frame
	/// rate.
	/// </summary>
	private float stepSize = 0.2f;
	
	
	// Use this for initialization
	void Start () {
	    
		// Create a reference to our gamepad manager
		gamePadManager = GameObject.FindGameObjectWithTag("GamepadManager");
		// The log does not stop execution; Update will throw on every frame without the manager.
		if (!gamePadManager) {
			Debug.LogError("PaddleParent:: Cannot find GamepadManager!");
		}
		
	} // End of start
	
	
	
	/******************************
	 * 
	 * 	UPDATE is the core method
	 * 	for controlling the paddle.
	 * 
	 * 	The paddle will only move
	 * 	the amount of movement allowed.
	 * 
	 *****************************/
	// Update is called once per frame
	void Update () {
	    
		/**************************
		 *
		 * INCREMENTAL PADDLE CONTROL
		 *
		 ***************************/
		// Move the paddle left
		if ( Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.Q) || gamePadManager.GetComponent<GamepadManagerScript>().isButtonPressed(GamepadManagerScript.B_Left) ) {
			// Translate uses local space, so a rotated or scaled paddle moves along its own axis.
			transform.Translate( new Vector2( -stepSize, 0f ) );
		}
		
		// Move the paddle right
		if ( Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.P) || gamePadManager.GetComponent<GamepadManagerScript>().isButtonPressed(GamepadManagerScript.B_Right) ) {
			transform.Translate( new Vector2( stepSize, 0f ) );
		}
		
	} // End of update
}
