using UnityEngine;

/// <summary>
/// Reads the buttons of a connected gamepad. Each button constant is the number of its joystick
/// button; with no gamepad found at the last refresh, no button reads as pressed or held.
/// </summary>
public class GamepadManagerScript : MonoBehaviour {

	public readonly static int B_Shoot0 = 0;
	public readonly static int B_Shoot1 = 1;
	public readonly static int B_Shoot2 = 2;
	public readonly static int B_Shoot3 = 3;
	public readonly static int B_Left   = 4;
	public readonly static int B_Right  = 5;
	public readonly static int B_Pause  = 7;

	private int connectedGamepads;

	void Start()
	{
		refreshGamepads();
	}

	public void refreshGamepads()
	{
		connectedGamepads = 0;
		foreach(string gamepadName in Input.GetJoystickNames())
		{
			if(!string.IsNullOrEmpty(gamepadName))
			{
				connectedGamepads++;
			}
		}
		Debug.Log("GamepadManager:: " + connectedGamepads + " gamepad(s) connected");
	}

	// true in the frame the button goes down
	public bool isButtonPressed(int button)
	{
		return connectedGamepads > 0 && Input.GetKeyDown(KeyCode.JoystickButton0 + button);
	}

	// true while the button is held
	public bool isButtonDown(int button)
	{
		return connectedGamepads > 0 && Input.GetKey(KeyCode.JoystickButton0 + button);
	}
}
