using UnityEngine; 

public class PaddleParentScript : MonoBehaviour 
{
	// paddle controls/movement global values
	public static readonly float paddleYPosition = -6.760152f;
	private float movementCountdown;
	private float stepSize = 0.1f;
	private readonly float defaultStepSize = 0.1f;
	private float movementInterval = 0.0025f;
	private bool canMove = true;
	private float paddleSpeedAdjustment;
	private float paddleSpeedAdjustmentIncrement = 0.05f;
	// paddle non-powerup size boundaries, center-aligned
	private float minXPosition;
	private float maxXPosition;
	private float minXPositionRegular = -5;
	private float maxXPositionRegular = 5;
	private float minXPositionLong = -4.4f;
	private float maxXPositionLong  =  4.4f;
	// larger wrap-mode wrap boundaries
	private float minWrapXPosition;
	private float maxWrapXPosition;
	private float minWrapXPositionRegular = -8.0f;
	private float maxWrapXPositionRegular =  8.0f;
	private float minWrapXPositionLong  = -8.6f;
	private float maxWrapXPositionLong  =  8.6f;
	// paddle objects
	private GameObject regularPaddle;
	private GameObject longPaddle;
	// launch direction control variables
	public  GameObject launchArrow;
	private GameObject myLaunchArrow;
	private readonly float launchArrowYPosition = -6.21f;
	private int currentLaunchAngleIndex;
	private float launchDirection;
	private int minLaunchAngleIndex;
	private int defaultLaunchDirectionIndex = 4;
	private float[] launchAngles = new float[] {45.0f, 38.0f, 30.0f, 15.0f, -15.0f, -30.0f, -38.0f, -45.0f};
	private int maxLaunchAngleIndex = 7;
	// ball launch control data
	private bool hasBall = true;
	public  GameObject ball;
	private GameObject currentBall;
	private Vector3 ballLaunchOffset = Vector2.zero;
	private float ballLaunchYOffset = 0.55f;
	// ball monitoring data
	private int aliveBallCount;
	private int brickCount;
	// lives left data
	private int livesLeft = 3;
	// saved level stuffs
	private Vector3 homePosition;
	private int ammo = 0;
	// laser control variables
	private Vector3[] laserHardpointPositions;
	private Vector3 gunHardpoint;
	private float laserShotCounter;
	private float laserShotInterval = 0.5f; // wait half sec before laser can hit
	// powerup control variables
	private int[] powerups;
	public  GameObject laserBeam;
	public  GameObject bullet;
	public  GameObject powerupGetEffect;
	// ball catch powerup information
	private float maxCatchDistanceFromCenterOfPaddle = 1.3f;
	// misc object data
	private GameObject gameManager;
	private GameObject thePauseWindow;
	public  GameObject gameOverDialog;
	private GameObject gamePadManager;
	private GameObject touchInputHandler;
	private GameObject theGUIManager;
	private GameObject bulletGUI;
	private GameObject livesGUI;
	private GameObject paddleHardpoints;
	// hardpoint sprites
	public Sprite bulletHardpointSprite;
	public Sprite laserHardpointSprite;
	
	// brick descent values
	private int speedChangeHitCount;
	private int speedChangeHitTriggerAmount = 50;
	private int brickOffsetSteps;
	private int maxBrickOffsetSteps = 16;
	
	// fast or normal speed of balls/bullets
	private bool fastMode;
	private bool previousFastMode;

	// sounds
	public AudioClip paddleCatchBall;
	public AudioClip [] paddleShootLaserSounds;
	public AudioClip paddleShootMissile;
	public AudioClip gameOverSound;
	public AudioClip lifeLostSound;
	public AudioClip powerupSound;
	public AudioClip levelCompleteSound;
	
	void Awake()
	{
		regularPaddle = GameObject.FindGameObjectWithTag("RegularPaddle");
		longPaddle = GameObject.FindGameObjectWithTag("LongPaddle");
		paddleHardpoints = GameObject.FindGameObjectWithTag("PaddleHardpoints");
		if(paddleHardpoints)
		{
			if(!paddleHardpoints.GetComponent<SpriteRenderer>())
			{
				Debug.LogError("PaddleParent:: PaddleHardpoints doesn't have a SpriteRenderer!");
			}
		}
		
		if((!regularPaddle) || (!longPaddle) || (!paddleHardpoints))
		{
			Debug.LogError("PaddleParent:: ERROR! One of the child regular/long paddle or PaddleHardpoints objects cannot be found!");
		}
		
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(!gameManager)
		{
			Debug.LogError("PaddleParent:: ERROR! Can't find Game Manager!");
		}
		
		gamePadManager = GameObject.FindGameObjectWithTag("GamepadManager");
		if(!gamePadManager)
		{
			Debug.LogError("PaddleParent:: Cannot find GamepadManager!");
		}
		
		touchInputHandler =  GameObject.FindGameObjectWithTag("TouchControlHandler");
		if(!touchInputHandler)
		{
			Debug.LogError("PaddleParent:: Cannot find TouchControlHandler!");
		}
		
		theGUIManager = GameObject.FindGameObjectWithTag("GUIManager");
		if(!theGUIManager)
		{
			Debug.LogError("PaddleParent:: Cannot find GUI Manager!");
		}
		
		bulletGUI = GameObject.FindGameObjectWithTag("BulletGUI");
		if(!bulletGUI)
		{
			Debug.LogError("PaddleParent:: Cannot find Bullet GUI!");
		}
		
		livesGUI = GameObject.FindGameObjectWithTag("LivesGUI");
		if(!livesGUI)
		{
			Debug.LogError("PaddleParent:: Cannot find Lives GUI!");
		}
		
		// set the ball launch data
		ballLaunchOffset = new Vector3(0.0f, ballLaunchYOffset, 0.0f);
		
		// set laser hardpoint positions
		laserHardpointPositions = new Vector3[2];
		// Each laser hardpoint is 0.7 to the side of the paddle; only the y is used as an absolute
		// position when firing.
		laserHardpointPositions[0] = new Vector3(transform.position.x - 0.7f, transform.position.y, 0.0f);
		laserHardpointPositions[1] = new Vector3(transform.position.x + 0.7f, transform.position.y, 0.0f);
		gunHardpoint = new Vector3(transform.position.x, transform.position.y + 1.0f, 0.0f);
		
		// record home position
		homePosition = new Vector3 (0.0f, paddleYPosition, 0.0f);
		
		// create powerup array
		powerups = new int[PowerupScript.powerupCount];
		
		currentLaunchAngleIndex = defaultLaunchDirectionIndex;	
		launchDirection = launchAngles[currentLaunchAngleIndex];	
		myLaunchArrow = Instantiate(launchArrow, new Vector3(transform.position.x, launchArrowYPosition, transform.position.z), transform.rotation) as GameObject;
		
		// set paddle boundarys
		minXPosition = minXPositionRegular;
		maxXPosition = maxXPositionRegular;
		// set paddle wrap boundarys
		minWrapXPosition = minWrapXPositionRegular;
		maxWrapXPosition = maxWrapXPositionRegular;
	}
	
	// Use this for initialization
	void Start () 
	{
		movementCountdown = movementInterval;
		laserShotCounter  = laserShotInterval;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// All play logic stops while the GUI reports a pause, including the laser cooldown and the
		// checks for lost balls and cleared levels.
		if(!theGUIManager.GetComponent<CustomGUIManagerScript>().isPaused())
		{
			// The laser cooldown only counts down while Laser is active, and firing resets it to
			// 0.5 s.
			if(powerups[PowerupScript.P_Laser] == 1)
				laserShotCounter -= Time.deltaTime;
			
			// if paddle has ball
			if(hasBall)
			{
				// for touch device, look for direction button touch state reference button end UI!
				if((Input.GetKeyDown(KeyCode.RightArrow)) || 
					(Input.GetKeyDown(KeyCode.P)) || 
					(gamePadManager.GetComponent<GamepadManagerScript>().isButtonPressed(GamepadManagerScript.B_Right)) ||
					(touchInputHandler.GetComponent<TouchControlScript>().isButtonPressed(TouchControlScript.T_Right)))					
				{
					// The index is clamped to 0..7 of launchAngles. Pressing right raises the
					// index, which moves the angle from 45 down to -45.
					if(currentLaunchAngleIndex < maxLaunchAngleIndex)
					{
						currentLaunchAngleIndex++;
						launchDirection = launchAngles[currentLaunchAngleIndex];
					}
				}
				// for touch device, look for direction button touch state reference button end UI!
				if((Input.GetKeyDown(KeyCode.LeftArrow)) || 
					(Input.GetKeyDown(KeyCode.Q)) || 
					(gamePadManager.GetComponent<GamepadManagerScript>().isButtonPressed(GamepadManagerScript.B_Left)) ||
					(touchInputHandler.GetComponent<TouchControlScript>().isButtonPressed(TouchControlScript.T_Left)))					
				{					
					if(currentLaunchAngleIndex > minLaunchAngleIndex)
					{
						currentLaunchAngleIndex--;
						launchDirection = launchAngles[currentLaunchAngleIndex];
					}
				}
				// for touch device, look for launch button touch state reference button end UI!
				if((Input.GetKeyDown(KeyCode.Space)) || 
					(gamePadManager.GetComponent<GamepadManagerScript>().isButtonDown(GamepadManagerScript.B_Shoot0)) ||
					(gamePadManager.GetComponent<GamepadManagerScript>().isButtonDown(GamepadManagerScript.B_Shoot1)) ||
					(gamePadManager.GetComponent<GamepadManagerScript>().isButtonDown(GamepadManagerScript.B_Shoot2)) ||
					(gamePadManager.GetComponent<GamepadManagerScript>().isButtonDown(GamepadManagerScript.B_Shoot3)) ||
					(touchInputHandler.GetComponent<TouchControlScript>().isButtonDown(TouchControlScript.T_Launch)))
				{					
					// The launch and the arrow are handled before the arrow rotation below, so on
					// the launch frame the ball's travel transform is still set from the arrow.
					currentBall.GetComponent<BallScript>().launch();
					hasBall = false;
					myLaunchArrow.renderer.enabled = false;
					// signal the game manager that the game can begin levels (if it was stopped); timer/penalty info
					gameManager.GetComponent<GameManagerScript>().startThisLevel();
				}
				
				// While the paddle holds the ball, the ball's travel transform follows the arrow
				// every frame, so later angle changes take effect.
				myLaunchArrow.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, launchDirection));
				currentBall.GetComponent<BallScript>().setTravelTransform(myLaunchArrow.transform);
			}
			// else if paddle doesn't have ball
			else
			{
				// reset can move timer
				if(canMove)
				{
					// for touch device, look for direction button touch state reference button end UI!
					if((Input.GetKey(KeyCode.RightArrow)) || 
					(Input.GetKey(KeyCode.P)) || 
					(gamePadManager.GetComponent<GamepadManagerScript>().isButtonDown(GamepadManagerScript.B_Right)) ||
					(touchInputHandler.GetComponent<TouchControlScript>().isButtonDown(TouchControlScript.T_Right)))					
					{
						// if flip
						if(powerups[PowerupScript.P_Flip] == 1)
						{
							// and wrap
							if(powerups[PowerupScript.P_Wrap] == 1)
							{
								// do inverted wrap
								transform.Translate(new Vector2(-stepSize, 0.0f));
								wrapPaddle();
							}
							// and no wrap
							else
							{	
								// do inverted non wrap
								if(transform.position.x - stepSize > minXPosition)
								{
									transform.Translate(new Vector2(-stepSize, 0.0f));
								}
								else
								{
									Vector3 tempPos = transform.position;
									tempPos.x = minXPosition;
									transform.position = tempPos;
								}
							}
						}
						// else no flip
						else
						{
							// and wrap
							if(powerups[PowerupScript.P_Wrap] == 1)
							{	
								// do normal wrap
								transform.Translate(new Vector2(stepSize, 0.0f));
								wrapPaddle();
							}
							// and no wrap
							else
							{
								// do normal non wrap
								if(transform.position.x + stepSize < maxXPosition)
								{
									transform.Translate(new Vector2(stepSize, 0.0f));
								}
								else
								{
									Vector3 tempPos = transform.position;
									tempPos.x = maxXPosition;
									transform.position = tempPos;
								}
							}
						}
				}
				// for touch device, look for direction button touch state reference button end UI!
				if((Input.GetKey(KeyCode.LeftArrow)) || 
					(Input.GetKey(KeyCode.Q)) || 
					(gamePadManager.GetComponent<GamepadManagerScript>().isButtonDown(GamepadManagerScript.B_Left)) ||
					(touchInputHandler.GetComponent<TouchControlScript>().isButtonDown(TouchControlScript.T_Left)))					
				{
						// if flip
						if(powerups[PowerupScript.P_Flip] == 1)
						{
							// and wrap
							if(powerups[PowerupScript.P_Wrap] == 1)
							{
								// do inverted wrap
								transform.Translate(new Vector2(stepSize, 0.0f));
								wrapPaddle();
							}
							// and no wrap
							else
							{
								// do inverted non wrap
								if(transform.position.x + stepSize < maxXPosition)
								{
									transform.Translate(new Vector2(stepSize, 0.0f));
								}
								else
								{
									Vector3 tempPos = transform.position;
									tempPos.x = maxXPosition;
									transform.position = tempPos;
								}
							}
						}
						// else no flip
						else
						{
							// and wrap
							if(powerups[PowerupScript.P_Wrap] == 1)
							{	
								// do normal wrap
								transform.Translate(new Vector2(-stepSize, 0.0f));
								wrapPaddle();
							}
							// and no wrap
							else
							{
								// do normal non wrap
								if(transform.position.x - stepSize > minXPosition)
								{
									transform.Translate(new Vector2(-stepSize, 0.0f));
								}
								else
								{
									Vector3 tempPos = transform.position;
									tempPos.x = minXPosition;
									transform.position = tempPos;
								}
							}
						}
					}					
					canMove = false;
				}
				// if can move flag is false
				else
				{
					// update can move timer
					movementCountdown -= Time.deltaTime;
					if(movementCountdown <= 0.0f)
					{
						movementCountdown = movementInterval;
						canMove = true;
					}
				}
			
			// for touch device, look for launch button touch state reference button end UI!
	        if((Input.GetKeyDown(KeyCode.Space)) || 
				(gamePadManager.GetComponent<GamepadManagerScript>().isButtonDown(GamepadManagerScript.B_Shoot0)) ||
				(gamePadManager.GetComponent<GamepadManagerScript>().isButtonDown(GamepadManagerScript.B_Shoot1)) ||
				(gamePadManager.GetComponent<GamepadManagerScript>().isButtonDown(GamepadManagerScript.B_Shoot2)) ||
				(gamePadManager.GetComponent<GamepadManagerScript>().isButtonDown(GamepadManagerScript.B_Shoot3)) ||
				(touchInputHandler.GetComponent<TouchControlScript>().isButtonDown(TouchControlScript.T_Launch)))
	        {		
				// if laser is on, shoot lasers
				if((powerups[PowerupScript.P_Laser] == 1) && (laserShotCounter <= 0.0f))
				{
					bool leftLaserShouldMiss = false;
					bool rightLaserShouldMiss = false;
					// Values 0 and 1 each drop one side, so about 2 shots in 15 come out with a
					// single beam.
					int missRoll = Random.Range(0, 15);
					if(missRoll == 0)
						leftLaserShouldMiss = true;
					else if(missRoll == 1)
						rightLaserShouldMiss = true;
					
					// pick a random laser sound, and presto
					gameObject.GetComponent<AudioSource>().clip = paddleShootLaserSounds[Random.Range(0, paddleShootLaserSounds.Length)];
					gameObject.GetComponent<AudioSource>().Play();
					
					// generate left laser on hardpoint
					if(!leftLaserShouldMiss)
					{
						Vector3 shootLaserAtPos = Vector3.zero;
						// Adds the current x to an offset built from the x in Awake. This only
						// matches the hardpoint if the paddle sat at x = 0 in Awake.
						shootLaserAtPos.x = transform.position.x + laserHardpointPositions[0].x;
						shootLaserAtPos.y = laserHardpointPositions[0].y;
						Instantiate(laserBeam, shootLaserAtPos, Quaternion.identity);
					}
					// generate right laser on hardpoint
					if(!rightLaserShouldMiss)
					{
						Vector3 shootLaserAtPos = Vector3.zero;
						shootLaserAtPos.x = transform.position.x + laserHardpointPositions[1].x;
						shootLaserAtPos.y = laserHardpointPositions[1].y;
						Instantiate(laserBeam, shootLaserAtPos, Quaternion.identity);
					}
					laserShotCounter = laserShotInterval;
				}
				// check gun, if gun is true, fire missiles
				if(powerups[PowerupScript.P_Gun] == 1)
				{
					if(ammo > 0)
					{
						// see if a bullet all ready exists
						GameObject[] theBullets = GameObject.FindGameObjectsWithTag("Bullet");
						// if there isn't one, shoot another one
						if(theBullets.Length == 0)
						{
							// play the missile sound
							gameObject.GetComponent<AudioSource>().clip = paddleShootMissile;
						 	gameObject.GetComponent<AudioSource>().Play();
							Vector3 shootBulletAtPos = Vector3.zero;
							shootBulletAtPos.x = transform.position.x + gunHardpoint.x;
							shootBulletAtPos.y = gunHardpoint.y;
							Instantiate(bullet, shootBulletAtPos, Quaternion.identity);
							// shot off a bullet, so subtract ammo, if ammo count gets to zero, get rid of gun
							ammo--;
							bulletGUI.GetComponent<BulletIconGUIScript>().setBulletCount(ammo);
							// Firing the last shot removes the Gun powerup and hides the
							// hardpoints.
							if(ammo <= 0)
							{
								clearGunPowerup();
							}
						}
					}
				}
			}
			
				// cound alive balls
				aliveBallCount = 0;
				GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
				foreach(GameObject currentBall in balls)
				{
					if(currentBall.GetComponent<BallScript>().isAlive())
					{
						aliveBallCount++;
					}
				}
				// if there are no alive balls, lose life
				if(aliveBallCount == 0)
				{
					loseLife();
				}
				
				// count remaining bricks
				brickCount = 0;
				GameObject[] theBricks = GameObject.FindGameObjectsWithTag("Brick");
				foreach(GameObject theBrick in theBricks)
				{
					// Unbreakable bricks are not counted, so a level is done when only they
					// remain.
					if(theBrick.GetComponent<BrickScript>().getBrickType() != BrickScript.K_Unbreakable)
					{
						brickCount++;
					}
				}
				// if there are no bricks left, level is complete!
				if(brickCount == 0)
				{
					gameObject.GetComponent<AudioSource>().clip = levelCompleteSound;
					gameObject.GetComponent<AudioSource>().Play();
					
					gameManager.GetComponent<GameManagerScript>().completeThisLevel(livesLeft);
					// The descent steps reset with the new level; speedChangeHitCount and fastMode
					// are carried over.
					brickOffsetSteps = 0;
				}
			}
		}
	}
	
	// prepares ball for relaunch, after paddle has lost a life etc.
	public void readyBallForLaunch()
	{
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		foreach(GameObject currentBall in balls)
		{
			currentBall.GetComponent<BallScript>().killBall();
		}
		currentBall = Instantiate(ball, transform.position + ballLaunchOffset, transform.rotation) as GameObject;
		currentBall.GetComponent<BallScript>().setFastSpeed(fastMode);
		// setup launch arrow
		myLaunchArrow.transform.position = currentBall.transform.position;
		myLaunchArrow.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, launchDirection));
		myLaunchArrow.renderer.enabled = true;
		hasBall = true;
	}
	
	// catch ball methods
	public bool canCatchBall()
	{	
		if(powerups[PowerupScript.P_Catch] == 1)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Catching replaces every ball with a fresh one resting on the paddle, at most 1.3 from its
	/// centre. For example, with the paddle at 2 and the ball hitting at 4, the new ball sits at
	/// 3.3. The launch angle goes back to the default index.
	/// </summary>
	public void catchBall(Vector3 ballPosition)
	{ 
		gameObject.GetComponent<AudioSource>().clip = paddleCatchBall;
		gameObject.GetComponent<AudioSource>().Play();
		
		hasBall = true;
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		foreach(GameObject currentBall in balls)
		{
			currentBall.GetComponent<BallScript>().killBall();
		}
		Vector3 newBallPosition = transform.position + ballLaunchOffset;
		
		if(Mathf.Abs(ballPosition.x - transform.position.x) > maxCatchDistanceFromCenterOfPaddle)
		{
			if(ballPosition.x < transform.position.x)
			{
				ballPosition.x = transform.position.x - maxCatchDistanceFromCenterOfPaddle;
			}
			else
			{
				ballPosition.x = transform.position.x + maxCatchDistanceFromCenterOfPaddle;
			}
		}
		newBallPosition.x = ballPosition.x;
		
		currentBall = Instantiate(ball, newBallPosition, Quaternion.identity) as GameObject;
		// The caught ball follows the paddle's transform. Once Update runs with hasBall set, it
		// switches to following the launch arrow.
		currentBall.GetComponent<BallScript>().setTravelTransform(transform);
		currentLaunchAngleIndex = defaultLaunchDirectionIndex;
		launchDirection = launchAngles[currentLaunchAngleIndex];
		// setup launch arrow
		myLaunchArrow.transform.position = currentBall.transform.position;
		myLaunchArrow.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, launchDirection));
		myLaunchArrow.renderer.enabled = true;
	}
	
	// lose a life methods ***********
	public void loseLife()
	{
		livesLeft--;
		livesGUI.GetComponent<LiveGUIScript>().setLivesCount(livesLeft);
		// The lookup only checks that a GameManager exists; the vibration itself is sent through
		// the cached gameManager.
		GameObject theVibrationChecker = GameObject.FindGameObjectWithTag("GameManager");
		if(theVibrationChecker)
		{
			gameManager.GetComponent<GameManagerScript>().doVibration();
		}
		
		if(livesLeft <= 0)
		{
			gameObject.GetComponent<AudioSource>().clip = gameOverSound;
			gameObject.GetComponent<AudioSource>().Play();
			
			int newHighScore = gameManager.GetComponent<GameManagerScript>().checkForAndSaveNewHighScore();
			gameManager.GetComponent<GameManagerScript>().clearSavedGameData();
			
			theGUIManager.GetComponent<CustomGUIManagerScript>().pauseTheGameNoGUI();
			
			GameObject[] explosions = GameObject.FindGameObjectsWithTag("BrickExplosion");
			foreach(GameObject particle in explosions)
			{
				Destroy(particle);
			}
			
			theGUIManager.GetComponent<CustomGUIManagerScript>().showGameOverWindow(newHighScore);
		}
		else
		{
			gameObject.GetComponent<AudioSource>().clip = lifeLostSound;
			gameObject.GetComponent<AudioSource>().Play();
			
			// Clears the powerups before cleanUpLevelObjects destroys the balls, since
			// clearAllPowerups needs a ball present to undo Slow.
			clearAllPowerups();
			cleanUpLevelObjects();
			// ammo is already 0 at this point, because clearAllPowerups went through
			// clearGunPowerup.
			bulletGUI.GetComponent<BulletIconGUIScript>().setBulletCount(ammo);
			resetPaddleToHomePosition();
			readyBallForLaunch();
			theGUIManager.GetComponent<CustomGUIManagerScript>().pauseTheGameNoGUI();
			theGUIManager.GetComponent<CustomGUIManagerScript>().goToTryAgainWindow();
			
			gameManager.GetComponent<GameManagerScript>().paddleLostLife();
		}
	}
	
	public void resetPaddleToHomePosition()
	{
		gameObject.transform.position = homePosition;	
		currentLaunchAngleIndex = defaultLaunchDirectionIndex;
		launchDirection = launchAngles[currentLaunchAngleIndex];
	}
	
	public void cleanUpLevelObjects()
	{
		// kill any powerups
		GameObject[] powerups = GameObject.FindGameObjectsWithTag("Powerup");
		foreach(GameObject currentPowerup in powerups)
		{
			Destroy(currentPowerup);
		}
		
		// laser beams
		GameObject[] laserBeams = GameObject.FindGameObjectsWithTag("LaserBeam");
		foreach(GameObject currentLaserBeam in laserBeams)
		{
			Destroy(currentLaserBeam);
		}
		
		// bullets
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
		foreach(GameObject currentBullet in bullets)
		{
			Destroy(currentBullet);
		}
		
		// balls
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		foreach(GameObject currentBall in balls)
		{
			Destroy(currentBall);
		}
		
		// brick explosions
		GameObject[] explosions = GameObject.FindGameObjectsWithTag("BrickExplosion");
		foreach(GameObject theExplosion in explosions)
		{
			Destroy(theExplosion);
		}
		
		// ball explosions
		GameObject[] hits = GameObject.FindGameObjectsWithTag("BarrierHitEffect");
		foreach(GameObject currentHit in hits)
		{
			Destroy(currentHit);
		}
	}
	
	// powerup methods
	public void addPowerup(int newPU)
	{
		gameObject.GetComponent<AudioSource>().clip = powerupSound;
		gameObject.GetComponent<AudioSource>().Play();
		
		if(newPU == PowerupScript.P_Bomb)
		{
			// Only one ball survives, and it becomes the bomb. This branch does not clear the
			// other powerups.
			powerups[PowerupScript.P_Bomb] = 1;
			destroyAllBallsButOne();
			
			GameObject ball = GameObject.FindGameObjectWithTag("Ball");
			if(ball)
			{
				// this 'on/off' stuff is for this game only, not a general power up approach
				ball.GetComponent<BallScript>().makeBomb();
			}
		}
		else if(newPU == PowerupScript.P_Catch)
		{
			// Catch cancels every other powerup except Wrap, which is put back after the clear.
			if(powerups[PowerupScript.P_Wrap] == 1)
			{
				clearAllPowerups();
				powerups[PowerupScript.P_Wrap] = 1;
			}
			else
			{
				clearAllPowerups();
			}
			powerups[PowerupScript.P_Catch] = 1;
		}
		else if(newPU == PowerupScript.P_Flip)
		{
			powerups[PowerupScript.P_Flip] = 1;
		}
		else if(newPU == PowerupScript.P_Gun)
		{
			clearAllPowerups();
			addGunPowerup();
		}
		else if(newPU == PowerupScript.P_Laser)
		{
			clearAllPowerups();
			powerups[PowerupScript.P_Laser] = 1;
			paddleHardpoints.GetComponent<SpriteRenderer>().sprite = laserHardpointSprite;
			paddleHardpoints.GetComponent<SpriteRenderer>().enabled = true;	
		}
		else if(newPU == PowerupScript.P_Life)
		{
			livesLeft++;
			gameManager.GetComponent<GameManagerScript>().paddleGainedLife();
			// update lives gui
			livesGUI.GetComponent<LiveGUIScript>().setLivesCount(livesLeft);
			clearAllPowerups();
		}
		else if(newPU == PowerupScript.P_Long)
		{
			addLongPowerup();
		}
		else if(newPU == PowerupScript.P_Multi)
		{			
			GameObject existingBall = GameObject.FindGameObjectWithTag("Ball");
			if(existingBall)
			{
				Vector3 newBallPos = existingBall.transform.position;
				GameObject theNewBall = Instantiate(ball, newBallPos, Quaternion.identity) as GameObject;
				// The arrow's rotation is borrowed to hand each new ball a direction. It is left
				// at the last angle, so readyBallForLaunch or catchBall must set it again before
				// the arrow is shown.
				myLaunchArrow.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, Random.Range(100.0f, 115.0f)));
				theNewBall.GetComponent<BallScript>().setTravelTransform(myLaunchArrow.transform);
				theNewBall.GetComponent<BallScript>().setFastSpeed(existingBall.GetComponent<BallScript>().isFast());
				theNewBall.GetComponent<BallScript>().launch();
				
				GameObject theNewBall2 = Instantiate(ball, newBallPos, Quaternion.identity) as GameObject;
				myLaunchArrow.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, Random.Range(120.0f, 135.0f)));
				theNewBall2.GetComponent<BallScript>().setTravelTransform(myLaunchArrow.transform);
				theNewBall2.GetComponent<BallScript>().setFastSpeed(existingBall.GetComponent<BallScript>().isFast());
				theNewBall2.GetComponent<BallScript>().launch();
				
				GameObject theNewBall3 = Instantiate(ball, newBallPos, Quaternion.identity) as GameObject;
				myLaunchArrow.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, Random.Range(245.0f, 260.0f)));
				theNewBall3.GetComponent<BallScript>().setTravelTransform(myLaunchArrow.transform);
				theNewBall3.GetComponent<BallScript>().setFastSpeed(existingBall.GetComponent<BallScript>().isFast());
				theNewBall3.GetComponent<BallScript>().launch();
				
				GameObject theNewBall4 = Instantiate(ball, newBallPos, Quaternion.identity) as GameObject;
				myLaunchArrow.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, Random.Range(225.0f, 240.0f)));
				theNewBall4.GetComponent<BallScript>().setTravelTransform(myLaunchArrow.transform);
				theNewBall4.GetComponent<BallScript>().setFastSpeed(existingBall.GetComponent<BallScript>().isFast());
				theNewBall4.GetComponent<BallScript>().launch();
			}
			// Multi only turns Catch off. It leaves every other powerup running, and the four new
			// balls are added at fixed angle ranges using the launch arrow's transform.
			powerups[PowerupScript.P_Catch] = 0;
		}
		else if(newPU == PowerupScript.P_Slow)
		{
			if(powerups[PowerupScript.P_Slow] == 0)
			{
				previousFastMode = fastMode;
			}
			powerups[PowerupScript.P_Slow] = 1;
			
			// On the first two playthroughs Slow sets the ball speed to normal; from the third on
			// it sets it to fast. The speed in use before the first Slow is kept in previousFastMode
			// so clearAllPowerups can restore it.
			int theClassicCount = gameManager.GetComponent<GameManagerScript>().getClassicPlaythroughCount();
			if(theClassicCount < 2)
			{
				fastMode = false;
			}
			else
			{
				fastMode = true;
			} 
			
			GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
			foreach(GameObject currentBall in balls)
			{
				currentBall.GetComponent<BallScript>().setFastSpeed(fastMode);
			}
		}
		else if(newPU == PowerupScript.P_Wrap)
		{
			powerups[PowerupScript.P_Wrap] = 1;
		}
		
		// shows the powerup label (e.g. bomb ball, catch ball...)
		GameObject peff = Instantiate(powerupGetEffect, Vector3.zero, Quaternion.identity) as GameObject;
		peff.GetComponent<PowerupGetEffectScript>().setPowerupLabel(PowerupScript.powerupNames[newPU]);
	}
	
	/// <summary>
	/// Ends Long and Gun, keeps only the farthest ball and makes it normal. If Slow was on, it
	/// restores the speed saved when Slow was taken, then zeroes every flag. The Slow check must
	/// come before the zeroing loop or the old speed would never return.
	/// </summary>
	public void clearAllPowerups()
	{
		// turn off powerups
		clearLongPowerup();
		clearGunPowerup();
		destroyAllBallsButOne();
		
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		if(ball)
		{
			ball.GetComponent<BallScript>().makeNormal();
			// Only one ball is left by now, so restoring the speed on this single ball covers them
			// all.
			if(powerups[PowerupScript.P_Slow] == 1)
			{
				fastMode = previousFastMode;
				ball.GetComponent<BallScript>().setFastSpeed(fastMode);
			}
		}
		
		for(int i = 0; i < PowerupScript.powerupCount; i++)
		{
			powerups[i] = 0;
		}
		
		// shut off regular hardpoint render, if using powerup then enable accordingly
		paddleHardpoints.GetComponent<SpriteRenderer>().enabled = false;
	}
	
	public void killAllPowerupGetEffects()
	{
		GameObject[] pgEffects = GameObject.FindGameObjectsWithTag("PowerupGetEffect");
		foreach(GameObject pge in pgEffects)
		{
			Destroy(pge);
		}
	}
	
	private void clearGunPowerup()
	{
		powerups[PowerupScript.P_Gun] = 0;
		paddleHardpoints.GetComponent<SpriteRenderer>().enabled = false;	
		
		ammo = 0;
		bulletGUI.GetComponent<BulletIconGUIScript>().setBulletCount(ammo);
	}
	
	private void addGunPowerup()
	{
		powerups[PowerupScript.P_Gun] = 1;
		
		// set ammo
		ammo = 3;
		bulletGUI.GetComponent<BulletIconGUIScript>().setBulletCount(ammo);
		
		paddleHardpoints.GetComponent<SpriteRenderer>().sprite = bulletHardpointSprite;
		paddleHardpoints.GetComponent<SpriteRenderer>().enabled = true;	
	}
	
	private void clearLongPowerup()
	{
		powerups[PowerupScript.P_Long] = 0;
		longPaddle.GetComponent<SpriteRenderer>().enabled = false;
		regularPaddle.GetComponent<SpriteRenderer>().enabled = true;
		
		// set collider types
		regularPaddle.GetComponent<BoxCollider2D>().enabled = true;
		longPaddle.GetComponent<BoxCollider2D>().enabled = false;
		
		// reset boundarys for regualr paddle
		minXPosition = minXPositionRegular;
		maxXPosition = maxXPositionRegular;
		
		// reset wrap boundarys for regualr paddle
		minWrapXPosition = minWrapXPositionRegular;
		maxWrapXPosition = maxWrapXPositionRegular;
	}

	/// <summary>
	/// Clears everything first, which resets the bounds to the regular values, and then installs
	/// the long bounds. The paddle is then clamped, because the long limits of ±4.4 are tighter
	/// than the regular ±5 and the paddle may already be past them.
	/// </summary>
	private void addLongPowerup()
	{   
		clearAllPowerups();
		powerups[PowerupScript.P_Long] = 1;
		regularPaddle.GetComponent<SpriteRenderer>().enabled = false;
		longPaddle.GetComponent<SpriteRenderer>().enabled = true;
		
		// set collider types
		longPaddle.GetComponent<BoxCollider2D>().enabled = true;
		regularPaddle.GetComponent<BoxCollider2D>().enabled = false;
		
		// reset boundarys for larger paddle
		minXPosition = minXPositionLong;
		maxXPosition = maxXPositionLong;

		// reset wrap boundarys for larger paddle
		minWrapXPosition = minWrapXPositionLong;
		maxWrapXPosition = maxWrapXPositionLong;
		
		// gotta check for 'walled' paddle	
		if(transform.position.x < minXPosition)
		{
			// Starts from Vector3.zero, so the z position is reset to 0.
			Vector3 newPos = Vector3.zero;
			newPos.x = minXPosition;
			newPos.y = transform.position.y;
			transform.position = newPos;
		}
		else if(transform.position.x > maxXPosition)
		{
			Vector3 newPos = Vector3.zero;
			newPos.x = maxXPosition;
			newPos.y = transform.position.y;
			transform.position = newPos;
		}
	}
	
	/// <summary>
	/// The wrap limits of ±8 for the regular paddle and ±8.6 for the long one lie outside the
	/// normal ±5 and ±4.4 clamps, so the paddle slides off screen before it reappears on the other
	/// side. The x is set to the opposite limit, not carried over, so any overshoot is dropped.
	/// </summary>
	private void wrapPaddle()
	{
		// if paddle is past the max position, move it to the min
		if(transform.position.x > maxWrapXPosition)
		{
			Vector3 newPos = Vector3.zero;
			newPos.x = minWrapXPosition;
			newPos.y = transform.position.y;
			transform.position = newPos;
		}
		// else if the paddle is past the min position, move it to the max
		else if(transform.position.x < minWrapXPosition)
		{
			Vector3 newPos = Vector3.zero;
			newPos.x = maxWrapXPosition;
			newPos.y = transform.position.y;
			transform.position = newPos;
		}
	}
	
	/// <summary>
	/// Keeps only the balls at the greatest distance from the paddle. Balls tied at that distance
	/// all survive, and with no balls nothing happens.
	/// </summary>
	private void destroyAllBallsButOne()
	{
		float ballFarthestDistance = 0.0f;
		
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		foreach(GameObject currentBall in balls)
		{
			if(Vector3.Distance(transform.position, currentBall.transform.position) > ballFarthestDistance)
			{
				ballFarthestDistance = Vector3.Distance(transform.position, currentBall.transform.position);
			}
		}
		foreach(GameObject currentBall in balls)
		{
			// A strict less-than, so a single ball, or a ball sitting exactly at the paddle
			// position, is never killed.
			if(Vector3.Distance(transform.position, currentBall.transform.position) < ballFarthestDistance)
			{	
				currentBall.GetComponent<BallScript>().killBall();
			}
		}
	}
	
	// savegame methods
	public void setPaddleData(int pLives, int pAmmo)
	{
		livesLeft = pLives;
		ammo = pAmmo;
	}
	
	/// <summary>
	/// Returns the index, 0..7, as a float; setLaunchDirection takes it back as an int.
	/// </summary>
	public float getLaunchDirectionIndex()
	{
		return currentLaunchAngleIndex;			
	}
	
	/// <summary>
	/// An index outside 0..7, as from corrupt save data, falls back to the default index 4 (-15
	/// degrees).
	/// </summary>
	public void setLaunchDirection(int launchDirIndex)
	{ 
		if((launchDirIndex >= minLaunchAngleIndex) && (launchDirIndex <= maxLaunchAngleIndex ))
		{
			currentLaunchAngleIndex = launchDirIndex;
		}
		else
		{
			currentLaunchAngleIndex = defaultLaunchDirectionIndex;
		}
		
		launchDirection = launchAngles[currentLaunchAngleIndex];
		myLaunchArrow.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, launchDirection));
	}
	
	public int doesPaddleHaveBall()
	{
		if(hasBall)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Used when a saved game is resumed with the ball already in flight. The saved ball is then
	/// attached through setCurrentBall.
	/// </summary>
	public void takeAwayBallToResumeSavedGame()
	{
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		foreach(GameObject currentBall in balls)
		{
			currentBall.GetComponent<BallScript>().killBall();
		}
		hasBall = false;
		myLaunchArrow.renderer.enabled = false;	
	}
	
	public void setCurrentBall(GameObject newBall)
	{
		currentBall = newBall;
		currentBall.GetComponent<BallScript>().setTravelTransform(myLaunchArrow.transform);
		myLaunchArrow.transform.position = currentBall.transform.position;
	}
	
	/// <summary>
	/// Returns the live array, not a copy, so changes made by the caller change the paddle state
	/// directly.
	/// </summary>
	public int[] getPowerupState()
	{
		return powerups;
	}
	
	/// <summary>
	/// Starts from no powerups and replays addPowerup for every slot set in the caller's array.
	/// Most of those branches call clearAllPowerups, so a slot that a later clearing powerup
	/// turned off is replayed once more in a second pass. The array must be powerupCount long,
	/// because the clear loop indexes the live array up to that count.
	/// </summary>
	public void setPowerupState(int[] pu)
	{
		// Each replayed addPowerup also plays the pickup sound and spawns a label effect.
		powerups = new int[pu.Length];
		// turn each saved powerup back on; the second pass brings back a powerup that was taken
		// after a clearing one with a higher index
		for(int pass = 0; pass < 2; pass++)
		{
			for(int i = 0; i < pu.Length; i++)
			{
				if(pu[i] == 1 && powerups[i] == 0)
				{
					addPowerup(i);
				}
			}
		}
	}
	
	public int getLivesLeft()
	{
		return livesLeft;
	}
	
	public int getAmmoLeft()
	{
		return ammo;
	}
	
	public int getSpeedChangeHitCount()
	{
		return speedChangeHitCount;
	}
	
	public void setSpeedChangeHitCount(int schc)
	{
		speedChangeHitCount = schc;
	}
	
	/// <summary>
	/// Called per hit. Playthrough 0: hits 50 to 99 are fast and each lowers the bricks one step,
	/// then at 100 the count resets and speed returns to normal. Playthrough 1: hits 1 to 49 are
	/// fast, 50 to 99 normal, at 100 it resets to fast, and every hit lowers the bricks. Later
	/// playthroughs never change speed and lower the bricks on every hit after the 50th.
	/// </summary>
	public void incrementSpeedChangeHitCount()
	{
		int theClassicCount = gameManager.GetComponent<GameManagerScript>().getClassicPlaythroughCount();
		// first time through, do the regular -> fast -> brick descent cycle
		if(theClassicCount == 0)
		{
			speedChangeHitCount++;
			// 50 hits = start fast mode
			if(speedChangeHitCount >= speedChangeHitTriggerAmount)
			{
				fastMode = true;
				// 100 hits = stop fast mode, desc count
				if(speedChangeHitCount >= (speedChangeHitTriggerAmount * 2))
				{
					speedChangeHitCount = 0;
					fastMode = false;	
				}
				// desc count step
				if((fastMode) && (brickOffsetSteps < maxBrickOffsetSteps))
				{
					brickOffsetSteps++;
					moveBricksDown(1);
				}
			}
		}
		// second time through, do the fast -> regular -> brick descent cycle
		else if(theClassicCount == 1)
		{
			speedChangeHitCount++;
			fastMode = true;
			if(speedChangeHitCount >= speedChangeHitTriggerAmount)
			{
				fastMode = false;
				if(speedChangeHitCount >= (speedChangeHitTriggerAmount * 2))
				{
					speedChangeHitCount = 0;
					fastMode = true;	
				}
			}
			// desc count step
			if(brickOffsetSteps < maxBrickOffsetSteps)
			{
				brickOffsetSteps++;
				moveBricksDown(1);
			}
		}
		// 3rd time through on up, do the fast -> brick descent cycle (only step more)
		else
		{
			speedChangeHitCount++;
			// A strict greater-than, so the first descent happens on hit 51, not 50.
			if((speedChangeHitCount > speedChangeHitTriggerAmount) && 
			   (brickOffsetSteps  < maxBrickOffsetSteps))
			{
				brickOffsetSteps++;
				moveBricksDown(1);
			}
		}
	}
	
	public int getBrickOffsetSteps()
	{
		return brickOffsetSteps;
	}
	
	/// <summary>
	/// Sets the count and shifts every brick down by that many steps at once, so call it only on a
	/// freshly built level; calling it on bricks that have already moved lowers them again.
	/// </summary>
	public void setBrickOffsetStepsAndMoveBricks(int bos)
	{
		brickOffsetSteps = bos;
		moveBricksDown(brickOffsetSteps);
	}
	
	public void moveBricksDown(int numberOfSteps)
	{
		GameObject[] bricks = GameObject.FindGameObjectsWithTag("Brick");
		
		foreach(GameObject currentBrick in bricks)
		{
			Vector3 newPos = currentBrick.transform.position;
			newPos.y = newPos.y - (BrickScript.brickOffsetStep * numberOfSteps);
			currentBrick.transform.position = newPos;
		}
	}
	
	/// <summary>
	/// Each level adds 0.05 to the 0.1 step, so level 2 gives 0.2 per move; negative levels slow
	/// the paddle down, and level -2 stops it altogether.
	/// </summary>
	public void adjustPaddleSpeedFromOptions(int adjustmentLevels)
	{
		paddleSpeedAdjustment = paddleSpeedAdjustmentIncrement * adjustmentLevels;
		stepSize = defaultStepSize + paddleSpeedAdjustment;
	}
	
	public bool inFastMode()
	{
		return fastMode;
	}
	
	public void setFastMode(bool newMode)
	{
		fastMode = newMode;
	}
}
