using UnityEngine;

/// <summary>
/// A brick of the Mason's grid: each ball, laser or bullet hit takes one level off (L4 down to
/// L1, then broken), a bomb breaks it at once, and metal takes no damage. A brick given a
/// powerup drops one where it breaks.
/// </summary>
public class BrickScript : MonoBehaviour {

	public enum eBrickType { BrickL1, BrickL2, BrickL3, BrickL4, MetalBrick }

	public const eBrickType K_Unbreakable = eBrickType.MetalBrick;

	// damage kinds
	public readonly static int D_Ball = 0;
	public readonly static int D_LaserBeam = 1;
	public readonly static int D_Bomb = 2;

	// how far one descent step moves a brick down
	public readonly static float brickOffsetStep = 0.25f;

	public readonly static int pointsPerLevel = 10;

	public eBrickType brickType;
	// sprites for L1 to L4, plain and with a powerup
	public Sprite[] levelSprites;
	public Sprite[] powerupLevelSprites;
	public GameObject powerup;

	private bool hasPowerup;
	private bool broken;
	private int xCoord;
	private int yCoord;
	private GameObject gameManager;

	void Awake()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager");
		if(!gameManager)
		{
			Debug.LogError("Brick:: Cannot find Game Manager!");
		}
	}

	public void doDamage(int damageType)
	{
		if(broken || brickType == K_Unbreakable)
		{
			return;
		}

		int levelsTaken = 1;
		if(damageType == D_Bomb)
		{
			levelsTaken = (int)brickType + 1;
		}
		gameManager.GetComponent<GameManagerScript>().incrementScoreBy(pointsPerLevel * levelsTaken);

		if(levelsTaken > (int)brickType)
		{
			breakBrick();
		}
		else
		{
			brickType = brickType - 1;
			updateSprite();
		}
	}

	private void breakBrick()
	{
		broken = true;
		if(hasPowerup && powerup)
		{
			Instantiate(powerup, transform.position, Quaternion.identity);
		}
		Destroy(gameObject);
	}

	private void updateSprite()
	{
		Sprite[] sprites = hasPowerup ? powerupLevelSprites : levelSprites;
		int level = (int)brickType;
		if(sprites != null && level < sprites.Length)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = sprites[level];
		}
	}

	public void setCoords(int x, int y)
	{
		xCoord = x;
		yCoord = y;
	}

	public int getXCoord()
	{
		return xCoord;
	}

	public int getYCoord()
	{
		return yCoord;
	}

	public void givePowerup()
	{
		hasPowerup = true;
		updateSprite();
	}

	public bool brickHasPowerup()
	{
		return hasPowerup;
	}

	public eBrickType getBrickType()
	{
		return brickType;
	}
}
