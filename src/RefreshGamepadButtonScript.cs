/*
 * This button asks the object tagged GamepadManager to refresh its gamepads when pressed. Start
 * does the lookup and logs an error if the object is missing.
 */
using UnityEngine;

public class RefreshGamepadButtonScript : ButtonScript {

	private GameObject gamepadManager;
	
	public override void Awake()
	{
		base.Awake();
	}

    public override void Start()
    {
		base.Start();

		gamepadManager = GameObject.FindGameObjectWithTag("GamepadManager");
		if(!gamepadManager)
		{
			Debug.LogError("RefreshGamepadButton:: Error! Cannot find Gamepad Manager!");
		}
    }

    public override void Update()
    {
		base.Update();
    }
    
    public override void pressButton()
    {
		base.pressButton();
		gamepadManager.GetComponent<GamepadManagerScript>().refreshGamepads();
    }

}
