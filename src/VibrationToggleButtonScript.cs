/*
 * Shows and applies the vibration setting as a checkbox-style button. Start finds the game manager
 * and the Label child, reads getVibrationState and hands it to setStartVibrationState. That method
 * sets the sprite and sends the same value to setVibrationMode. Each press inverts isChecked,
 * swaps the sprite and passes the new value to the manager.
 */
using UnityEngine;

public class VibrationToggleButtonScript : ButtonScript {

	//gameobject refrences
	private GameObject gameManager;
	private SpriteRenderer buttonLabel;
	public Sprite checkedSprite;
	public Sprite uncheckedSprite;
	
	//Flags
	private bool isChecked;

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
			Debug.LogError("VibrationToggle:: Cannot find Game Manager!");
		}
		
		//setup button renderer for label
		buttonLabel = gameObject.transform.FindChild("Label").GetComponent<SpriteRenderer>();
		if(!buttonLabel)
		{
			Debug.LogError("VibrationToggle:: Cannot find Child sprite renderer for label!");
		}

        //setup the start vibration state
        setStartVibrationState(gameManager.GetComponent<GameManagerScript>().getVibrationState());
    }

    public override void Update()
    {
		base.Update();
    }
    
    public override void pressButton()
    {
		base.pressButton();
		// The flag is flipped before the branch, so an unchecked box becomes checked and sends
		// true on this press.
		isChecked = !isChecked;
		
		if(isChecked)
		{
			buttonLabel.sprite = checkedSprite;
			gameManager.GetComponent<GameManagerScript>().setVibrationMode(true);
		}
		else
		{
			buttonLabel.sprite = uncheckedSprite;
			gameManager.GetComponent<GameManagerScript>().setVibrationMode(false);
		}
    }
    
    /// <summary>
    /// The starting state goes back to the manager as well as to the sprite, so after Start the
    /// manager's vibration setting matches what the checkbox shows.
    /// </summary>
    public void setStartVibrationState(bool checkedState)
    {
        isChecked = checkedState;
        if(isChecked)
		{
			buttonLabel.sprite = checkedSprite;
			gameManager.GetComponent<GameManagerScript>().setVibrationMode(true);
		}
		else
		{
			buttonLabel.sprite = uncheckedSprite;
			gameManager.GetComponent<GameManagerScript>().setVibrationMode(false);
		}
    }

}
