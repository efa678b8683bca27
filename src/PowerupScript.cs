using UnityEngine;

/// <summary>
/// Falling pickup with a random type, a label that fades out, and a reward when a paddle touches
/// it.
/// </summary>
public class PowerupScript : MonoBehaviour {
	
	/**********  CONSTANTS  **********/
	public readonly static int powerupCount = 10;
	/// <summary>
	/// These indices must match the order of powerupNames and the labelSprites slots filled in
	/// Awake.
	/// </summary>
	public readonly static int P_Bomb  = 0;
	public readonly static int P_Catch = 1;
	public readonly static int P_Flip  = 2;
	public readonly static int P_Gun   = 3;
	public readonly static int P_Laser = 4;
	public readonly static int P_Life  = 5;
	public readonly static int P_Long  = 6;
	public readonly static int P_Multi = 7;
	public readonly static int P_Slow  = 8;
	public readonly static int P_Wrap  = 9;
	public readonly static string[] powerupNames = {"Bomb", "Catch", "Flip", "Gun", "Laser", "Life", "Long", "Multi", "Slow", "Wrap"};
	
	public Sprite spriteLabelBomb;
	public Sprite spriteLabelCatch;
	public Sprite spriteLabelFlip;
	public Sprite spriteLabelGun;
	public Sprite spriteLabelLaser;
	public Sprite spriteLabelLife;
	public Sprite spriteLabelLong;
	public Sprite spriteLabelMulti;
	public Sprite spriteLabelSlow;
	public Sprite spriteLabelWrap;
	
	/**********  VARIABLES  **********/
	
	// 0=bomb, 1=catch, 2=flip, 3=gun, 4=laser, 5=life, 6=long, 7=multi, 8=slow, 9=wrap
	private int myPowerupType = 0;
	
	private Sprite[] labelSprites;
	private SpriteRenderer powerupLabel;
	private GameObject gameManager;
	
	private readonly float defaultTimeLeftToHide = 1.75f;
	private float timeLeftToHideLabel = 1.75f;
	private float powerupFallSpeed = -1.1f;
	private bool powerupAlive = true;
	
	private float powerupHardDeck = -8f;
	
	// Use this for initialization
	void Awake () {
		
		// Create a reference to our powerup label
		powerupLabel = gameObject.transform.FindChild("Label").GetComponent<SpriteRenderer>();
		if (!powerupLabel) {
			Debug.LogError("Powerup:: Cannot find Child sprite renderer for label!");
		}
		
		// Create a reference to the gameManager
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if (!gameManager) {
			Debug.LogError("Powerup:: Cannot find Game Manager!");
		}
		
		// Assign a type to this powerup and assign the correct label
		myPowerupType = Random.Range(0, powerupCount);
		labelSprites = new Sprite[powerupCount];
		labelSprites[P_Bomb]  = spriteLabelBomb;
		labelSprites[P_Catch] = spriteLabelCatch;
		labelSprites[P_Flip]  = spriteLabelFlip;
		labelSprites[P_Gun]   = spriteLabelGun;
		labelSprites[P_Laser] = spriteLabelLaser;
		labelSprites[P_Life]  = spriteLabelLife;
		labelSprites[P_Long]  = spriteLabelLong;
		labelSprites[P_Multi] = spriteLabelMulti;
		labelSprites[P_Slow]  = spriteLabelSlow;
		labelSprites[P_Wrap]  = spriteLabelWrap;
		
		// Set the label
		if ( timeLeftToHideLabel > 0 ) {
			powerupLabel.sprite = labelSprites[myPowerupType];
		}
		else {
			powerupLabel.enabled = false;
		}
	} // End of awake()
	
	
	// Use this for initialization
	void Start () {
		// Give the blob an initial velocity, continuing to "fall"
		transform.rigidbody2D.velocity = new Vector2(0, powerupFallSpeed);
		
		// For powerups destined to be on the right side of the screen, move the label.
		if ( transform.position.x >= 5 ) {
			Vector3 tempLabelPosition = gameObject.transform.FindChild("Label").transform.position;
			tempLabelPosition.x -= 3;
			gameObject.transform.FindChild("Label").transform.position = tempLabelPosition;
		}
		
	} // End of start()
	
	
	// Update is called once per frame
	void Update () {
		
		if ( powerupAlive ) {
			// Only counts down while alive; once at or below zero the label stays disabled.
			timeLeftToHideLabel -= Time.deltaTime;
			
			// Make the label visible while it is still time
			if ( timeLeftToHideLabel > 0 ) {
				powerupLabel.sprite = labelSprites[myPowerupType];
				Color tempColor = powerupLabel.material.color;
				// Alpha fades linearly with the remaining time, e.g. 0.875 of 1.75 gives 0.5.
				tempColor.a = timeLeftToHideLabel/defaultTimeLeftToHide;
				powerupLabel.material.color = tempColor;
			}
			// Hide it when the time expires
			else {
				powerupLabel.enabled = false;
			}
		}
		
		// If we fall too low, destroy labels & self
		if ( gameObject.transform.position.y < powerupHardDeck ) {
			powerupAlive = false;
			Destroy(powerupLabel);
			Destroy(this.gameObject);
		}
		
	} // End of update()
	
	void OnTriggerEnter2D(Collider2D other) {
		// The paddle collider is a child; the powerup is handed to its parent's
		// PaddleParentScript.
		if (other.gameObject.CompareTag("RegularPaddle") || other.gameObject.CompareTag("LongPaddle")) {
			// Give a reward for picking up a powerup
			gameManager.GetComponent<GameManagerScript>().incrementScoreBy(50);
			other.gameObject.transform.parent.GetComponent<PaddleParentScript>().addPowerup(myPowerupType);
			Destroy(this.gameObject);
		}
	}
	
	/**************************
	*
	* 	SETTERS AND GETTERS
	*
	**************************/
	
	public void setPowerupData(int powerupType, float timeLeft) {
		// Expects powerupType in 0..9 and Awake to have run, since labelSprites and powerupLabel
		// come from there.
		myPowerupType = powerupType;
		timeLeftToHideLabel = timeLeft;
		powerupLabel.sprite = labelSprites[myPowerupType];
	}
	
	public float getTimeLeftToHideLabel() {
		return timeLeftToHideLabel;
	}
	
	public int getPowerupType() {
		return myPowerupType;
	}
	
} // End of powerupscript
