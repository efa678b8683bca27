using UnityEngine;

/// <summary>
/// In touch input mode, a touch on the left third of the screen holds T_Left, on the right third
/// T_Right, and in the middle T_Launch. In keyboard mode nothing reads as touched.
/// </summary>
public class TouchControlScript : MonoBehaviour {

	public readonly static int T_Left   = 0;
	public readonly static int T_Right  = 1;
	public readonly static int T_Launch = 2;

	private GameObject gameManager;

	void Awake()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(!gameManager)
		{
			Debug.LogError("TouchControl:: Cannot find Game Manager!");
		}
	}

	// true in the frame a touch on the button's part of the screen begins
	public bool isButtonPressed(int button)
	{
		return isTouched(button, true);
	}

	// true while a touch is on the button's part of the screen
	public bool isButtonDown(int button)
	{
		return isTouched(button, false);
	}

	private bool isTouched(int button, bool onlyNewTouches)
	{
		if(!gameManager || gameManager.GetComponent<GameManagerScript>().getInputMode() != GameManagerScript.INPUT_TOUCH)
		{
			return false;
		}
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if((!onlyNewTouches || touch.phase == TouchPhase.Began) && getButtonAt(touch.position.x) == button)
			{
				return true;
			}
		}
		return false;
	}

	public static int getButtonAt(float screenX)
	{
		if(screenX < Screen.width / 3.0f)
		{
			return T_Left;
		}
		if(screenX >= Screen.width * 2.0f / 3.0f)
		{
			return T_Right;
		}
		return T_Launch;
	}
}
