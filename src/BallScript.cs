using UnityEngine;

/// <summary>
/// Rests until launched, then travels along its own up direction, taken from the travel
/// transform at launch. It bounces off barriers and bricks, damages or bombs the bricks it hits,
/// leaves the paddle at an angle set by where it struck, and is lost below the paddle.
/// </summary>
public class BallScript : MonoBehaviour {

	public float normalSpeed = 6.0f;
	public float fastSpeed = 9.0f;
	// at the paddle's ends the ball leaves this many degrees aside of straight up
	public readonly static float maxBounceAngle = 60.0f;
	private readonly float lostBelowY = -8.0f;

	public Sprite normalSprite;
	public Sprite bombSprite;

	private Transform travelTransform;
	private bool moving;
	private bool alive = true;
	private bool fast;
	private bool bomb;
	private GameObject paddle;
	private GameObject mason;

	void Awake()
	{
		paddle = GameObject.FindGameObjectWithTag("Paddle");
		if(!paddle)
		{
			Debug.LogError("Ball:: Cannot find Paddle!");
		}
		mason = GameObject.FindGameObjectWithTag("Mason");
		if(!mason)
		{
			Debug.LogError("Ball:: Cannot find Mason!");
		}
	}

	void Update()
	{
		if(moving && alive)
		{
			float speed = fast ? fastSpeed : normalSpeed;
			transform.position = transform.position + transform.up * (speed * Time.deltaTime);
			if(transform.position.y < lostBelowY)
			{
				killBall();
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(!moving || !alive)
		{
			return;
		}
		if(other.gameObject.CompareTag("Barrier"))
		{
			bounceOff(other);
		}
		else if(other.gameObject.CompareTag("Brick"))
		{
			bounceOff(other);
			BrickScript brick = other.gameObject.GetComponent<BrickScript>();
			if(bomb)
			{
				GameObject[] adjacent = mason.GetComponent<MasonScript>().getAdjacentBricks(brick.getXCoord(), brick.getYCoord());
				brick.doDamage(BrickScript.D_Bomb);
				foreach(GameObject neighbour in adjacent)
				{
					if(neighbour)
					{
						neighbour.GetComponent<BrickScript>().doDamage(BrickScript.D_Bomb);
					}
				}
			}
			else
			{
				brick.doDamage(BrickScript.D_Ball);
			}
			PaddleParentScript paddleScript = paddle.GetComponent<PaddleParentScript>();
			paddleScript.incrementSpeedChangeHitCount();
			setFastSpeed(paddleScript.inFastMode());
		}
		else if((other.gameObject.CompareTag("RegularPaddle") || other.gameObject.CompareTag("LongPaddle")) && transform.up.y < 0)
		{
			PaddleParentScript paddleScript = other.transform.parent.GetComponent<PaddleParentScript>();
			if(paddleScript.canCatchBall())
			{
				paddleScript.catchBall(transform.position);
			}
			else
			{
				float halfWidth = ((BoxCollider2D)other).bounds.extents.x;
				transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, getPaddleBounceAngle(transform.position.x - other.transform.position.x, halfWidth)));
			}
		}
	}

	// still touching a barrier it bounced off, the paddle may have turned it back toward it
	void OnTriggerStay2D(Collider2D other)
	{
		if(moving && alive && other.gameObject.CompareTag("Barrier"))
		{
			bounceOff(other);
		}
	}

	/// <summary>
	/// Straight up at the paddle's centre, turning up to maxBounceAngle toward the struck end.
	/// The result is a rotation about z, so a positive angle leans left.
	/// </summary>
	public static float getPaddleBounceAngle(float offsetFromCentre, float halfWidth)
	{
		return -Mathf.Clamp(offsetFromCentre / halfWidth, -1.0f, 1.0f) * maxBounceAngle;
	}

	// off a side x turns, off a top or bottom y turns, always away from what was struck
	private void bounceOff(Collider2D other)
	{
		Bounds theirs = ((BoxCollider2D)other).bounds;
		Bounds mine = gameObject.GetComponent<BoxCollider2D>().bounds;
		float overlapX = Mathf.Clamp(mine.max.x, theirs.min.x, theirs.max.x) - Mathf.Clamp(mine.min.x, theirs.min.x, theirs.max.x);
		float overlapY = Mathf.Clamp(mine.max.y, theirs.min.y, theirs.max.y) - Mathf.Clamp(mine.min.y, theirs.min.y, theirs.max.y);
		Vector3 direction = transform.up;
		if(overlapX < overlapY)
		{
			direction.x = Mathf.Abs(direction.x) * (transform.position.x < theirs.center.x ? -1.0f : 1.0f);
		}
		else
		{
			direction.y = Mathf.Abs(direction.y) * (transform.position.y < theirs.center.y ? -1.0f : 1.0f);
		}
		setDirection(direction.x, direction.y);
	}

	private void setDirection(float x, float y)
	{
		transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, Mathf.Atan2(-x, y) * Mathf.Rad2Deg));
	}

	public void launch()
	{
		if(travelTransform)
		{
			transform.rotation = travelTransform.rotation;
		}
		moving = true;
	}

	public void setTravelTransform(Transform newTravelTransform)
	{
		travelTransform = newTravelTransform;
	}

	public void killBall()
	{
		alive = false;
		// no longer found by tag from now on, as the end-of-frame Destroy comes too late for that
		gameObject.tag = "Untagged";
		Destroy(gameObject);
	}

	public bool isAlive()
	{
		return alive;
	}

	public void setFastSpeed(bool isFastSpeed)
	{
		fast = isFastSpeed;
	}

	public bool isFast()
	{
		return fast;
	}

	public void makeBomb()
	{
		bomb = true;
		gameObject.GetComponent<SpriteRenderer>().sprite = bombSprite;
	}

	public void makeNormal()
	{
		bomb = false;
		gameObject.GetComponent<SpriteRenderer>().sprite = normalSprite;
	}
}
