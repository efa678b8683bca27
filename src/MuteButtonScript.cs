/*
 * Shows and applies the sound mute state as a toggle button. Start finds the game manager and the
 * Label child, then reads getMuteState. setStartMuteState sets the sprite and calls muteSound or
 * unMuteSound to match. Each press inverts isMuted, then swaps the sprite and calls the matching
 * manager method.
 */
using UnityEngine;

public class MuteButtonScript : ButtonScript {

	//gameobject refrences
	private GameObject gameManager;
	private SpriteRenderer buttonLabel;
	public Sprite mutedSprite;
	public Sprite unMutedSprite;
	
	//Flags
	private bool isMuted;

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
			Debug.LogError("MuteButton:: Cannot find Game Manager!");
		}
		
		//setup button renderer for label
		buttonLabel = gameObject.transform.FindChild("Label").GetComponent<SpriteRenderer>();
		if(!buttonLabel)
		{
			Debug.LogError("MuteButton:: Cannot find Child sprite renderer for label!");
		}

        //setup the start mute state
        setStartMuteState(gameManager.GetComponent<GameManagerScript>().getMuteState());
    }

    public override void Update()
    {
		base.Update();
    }
    
    public override void pressButton()
    {
		base.pressButton();
		// The flag is flipped first and the branch reads the new value, so an unmuted button
		// becomes muted on this press.
		isMuted = !isMuted;
		
		if(isMuted)
		{
			buttonLabel.sprite = mutedSprite;
			gameManager.GetComponent<GameManagerScript>().muteSound();
		}
		else
		{
			buttonLabel.sprite = unMutedSprite;
			gameManager.GetComponent<GameManagerScript>().unMuteSound();
		}
    }
    
    /// <summary>
    /// The state is re-applied to the manager rather than only to the sprite, so once Start has run
    /// the manager's sound setting matches the label.
    /// </summary>
    public void setStartMuteState(bool muted)
    {
        isMuted = muted;
        if(isMuted)
		{
			buttonLabel.sprite = mutedSprite;
			gameManager.GetComponent<GameManagerScript>().muteSound();
		}
		else
		{
			buttonLabel.sprite = unMutedSprite;
			gameManager.GetComponent<GameManagerScript>().unMuteSound();
		}
    }

}
