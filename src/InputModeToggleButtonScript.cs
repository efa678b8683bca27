/*
 * Keeps an on-screen toggle between keyboard and touch input in step with the game manager. Start
 * finds the object tagged GameManager and this button's child named Label. It reads the manager's
 * current mode and passes it to setStartInputMode, which sets the label sprite and writes the same
 * mode back. Each press then flips the local inputMode between the two GameManagerScript
 * constants, swaps the sprite and pushes the new mode to the manager, so the local field and the
 * manager's setting change together.
 */
using UnityEngine;

public class InputModeToggleButtonScript : ButtonScript {	

	//gameobject refrences
	private GameObject gameManager;
	private SpriteRenderer buttonLabel;
	
	//Flags
	private int inputMode = GameManagerScript.INPUT_KEYBOARD;

    public Sprite keyboardSprite;
    public Sprite touchSprite;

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
			Debug.LogError("InputModeToggleButton:: Cannot find Game Manager!");
		}
		
		//setup button renderer for label
		buttonLabel = gameObject.transform.FindChild("Label").GetComponent<SpriteRenderer>();
		if(!buttonLabel)
		{
			Debug.LogError("InputModeToggleButton:: Cannot find Child sprite renderer for label!");
		}

        //setup the start input mode
        setStartInputMode(gameManager.GetComponent<GameManagerScript>().getInputMode());
    }

    public override void Update()
    {
		base.Update();
    }
    
    public override void pressButton()
    {
		base.pressButton();
        // If inputMode matches neither constant, neither branch runs and the press changes
        // nothing.
        if (inputMode == GameManagerScript.INPUT_KEYBOARD)
        {
            inputMode = GameManagerScript.INPUT_TOUCH;
            buttonLabel.sprite = touchSprite;
            gameManager.GetComponent<GameManagerScript>().setInputMode(GameManagerScript.INPUT_TOUCH);

        }
        else if (inputMode == GameManagerScript.INPUT_TOUCH)
        {
            inputMode = GameManagerScript.INPUT_KEYBOARD;
            buttonLabel.sprite = keyboardSprite;
            gameManager.GetComponent<GameManagerScript>().setInputMode(GameManagerScript.INPUT_KEYBOARD);
        }
    }
    
    /// <summary>
    /// The mode is written back to the manager even though Start has just read it from there, so
    /// both sides agree. An unrecognised value is stored but leaves the sprite and the manager
    /// untouched.
    /// </summary>
    public void setStartInputMode(int startInputMode)
    {
        inputMode = startInputMode;
        if (inputMode == GameManagerScript.INPUT_KEYBOARD)
        {
            inputMode = GameManagerScript.INPUT_KEYBOARD;
            buttonLabel.sprite = keyboardSprite;
            gameManager.GetComponent<GameManagerScript>().setInputMode(GameManagerScript.INPUT_KEYBOARD);

        }
        else if (inputMode == GameManagerScript.INPUT_TOUCH)
        {
            inputMode = GameManagerScript.INPUT_TOUCH;
            buttonLabel.sprite = touchSprite;
            gameManager.GetComponent<GameManagerScript>().setInputMode(GameManagerScript.INPUT_TOUCH);
        }
    }

}
