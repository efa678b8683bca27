using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MasonScript : MonoBehaviour 
{

	// the Mason is responsible for building worlds
	// and managing the state of the world. 



	//these could be loaded from a file perhaps in future
	public const int levelRows = 10; // 10
	public const int levelColumns = 7; // 7

	//these will be prefabbed in eventually
	public GameObject metalBrick;
	public GameObject brickL1;
	public GameObject brickL2;
	public GameObject brickL3;
	public GameObject brickL4;

	//this is the array that holds our bricks
	private GameObject[,] brickGrid;


	
	private Vector2 brickGap; //how far apart each brick goes
	
	// the overall difficulty at which there is a 100% chance of getting metal bricks
	// lower this number to increase likelihood of getting metal bricks
	private readonly float levelDifficultyCutoff = 30.0f; 

	// the lower bound for chance of getting any metal bricks (DEFAULT 0.1f)
	private readonly float minMetalChance = 0.10f;
	
	// the upper bound for chance of getting metal bricks
	private readonly float maxMetalChance = 0.75f;

	// determine the lower bound of how "empty" a level will be. Increasing this increases the likelihood that a level
	// will be full (DEFAULT 0.5)
	private readonly float minFillChance = 0.5f; // 0.5f
	
	// determines that will determine how full a level could possibly be
	private readonly float maxFillChance = 0.95f; // 0.95f



	
	//to make it easier to read brick strings
	public static char LVL_BRICKMETAL = 'M';
	public static char LVL_BLANKSPACE = '0';
	
	public static char LVL_BRICKL1 = '1';
	public static char LVL_BRICKL1P = 'A';
	
	public static char LVL_BRICKL2 = '2';
	public static char LVL_BRICKL2P = 'B';
	
	public static char LVL_BRICKL3 = '3';
	public static char LVL_BRICKL3P = 'C';
	
	public static char LVL_BRICKL4 = '4';
	public static char LVL_BRICKL4P = 'D';






	// Use this for initialization
	void Awake () 
	{
		// This is the world-space spacing between brick centres: x per column and y per row.
		brickGap = new Vector2(1.85f,0.900856f);
		
		//create our brick grid
		brickGrid = new GameObject[levelColumns,levelRows];

		//generate a new randomSeed every time we play
		Random.seed = (int)System.DateTime.Now.Ticks;
	}
	
	
	void Start ()
	{
	
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	
	
	
	
	
	//load a levelby getting the data from the file and 
	//calling createLevelFromByteArray()
	public bool loadLevel(string levelName)
	{
		//read in the file
		string pre = "LevelData/";
		
		// The name is looked up under a Resources/LevelData folder and must not include the file
		// extension.
		TextAsset levelFile = Resources.Load(pre+levelName) as TextAsset; 
		if(!levelFile) //check if successful! or correct?
		{
			Debug.LogError("Mason:: Error loading file '" + levelName + "'! Did you pass in extension by mistake?");
			return false;
		}
		
		//get the text set up
		//unity opens the file(.bytes extension only!) and outputs to array of bytes ("levelBytes" here)!
		//unity outputs a 7x10 level as 88 bytes (70 data bytes, 9 newlines, 9 carriage-returns)         
		byte[] levelBytes = levelFile.bytes;
		
		
		// The size check only warns, and parsing still runs on whatever was read. The expected 88
		// is 70 cells plus 9 "\r\n" pairs between the 10 rows.
		if(levelBytes.Length != 88)
		{
			Debug.LogWarning("Mason:: WARNING. Level '" + levelName + "' contained " + levelBytes.Length + " bytes (not 88). Bad Level File?");
		}
		
	
	
		//this translates the array into a level and populates it
		createLevelFromByteArray(levelBytes);

		
		// A file that could not be loaded has returned false above, after the log.
		return true;	
	}
	
	
	
	
	
	
	// creates a level based on a byte array
	// —probably this should be done with pre-sized data types
	// however, the levelBytes is going to be the same size as a string
	// so we aren't really "wasting" anything
	public void createLevelFromByteArray(byte[] levelBytes)
	{
		
		// deletes all existing bricks in scene
		GameObject[] allBricks = GameObject.FindGameObjectsWithTag("Brick");
		// Bricks are found by the "Brick" tag rather than through brickGrid, so any tagged brick
		// in the scene is removed. Destroy takes effect at the end of the frame.
		foreach(GameObject g in allBricks)
		{
			GameObject.Destroy(g);
		}
		
		//iterate through levelBytes, parsing our brickGrid along the way!
		int x = 0;
		int y = 0;
		for(int i =0; i < levelBytes.Length; i++)
		{
			
			//if it is one of the special bits
			if(levelBytes[i] >= 33 && levelBytes[i] <= 90)
			{
				
				if(levelBytes[i] == LVL_BLANKSPACE)
				{
					//dont do anything if it is blank space
				}
				else if(levelBytes[i] == LVL_BRICKMETAL)
				{
					// brickGrid is indexed [column,row], while the byte grids in
					// getRandomLevelBytes are [row,column].
					brickGrid[x,y] = Instantiate(metalBrick) as GameObject;
					Vector3 pos = Vector3.zero;
					pos.x = transform.position.x + x * brickGap.x;
					// Rows are laid out downward from this object's position, so row 0 is the top
					// row. For example, row 3 sits 3 * 0.900856 = 2.702568 units below it.
					pos.y = transform.position.y - y * brickGap.y;
					
					brickGrid[x,y].transform.position = pos;
					brickGrid[x,y].GetComponent<BrickScript>().setCoords(x,y);
				}
				else if(levelBytes[i] == LVL_BRICKL1)
				{
					brickGrid[x,y] = Instantiate(brickL1) as GameObject;
					Vector3 pos = Vector3.zero;
					pos.x = transform.position.x + x * brickGap.x;
					pos.y = transform.position.y - y * brickGap.y;

					brickGrid[x,y].transform.position = pos;
					
					brickGrid[x,y].GetComponent<BrickScript>().setCoords(x,y);
				}
				else if(levelBytes[i] == LVL_BRICKL1P)
				{
					brickGrid[x,y] = Instantiate(brickL1) as GameObject;
					Vector3 pos = Vector3.zero;
					pos.x = transform.position.x + x * brickGap.x;
					pos.y = transform.position.y - y * brickGap.y;

					brickGrid[x,y].transform.position = pos;
					
					brickGrid[x,y].GetComponent<BrickScript>().setCoords(x,y);
					// Powerup variants use the same prefab as the plain brick and differ only by
					// this call.
					brickGrid[x,y].GetComponent<BrickScript>().givePowerup();
				}
				else if(levelBytes[i] == LVL_BRICKL2)
				{
					brickGrid[x,y] = Instantiate(brickL2) as GameObject;
					Vector3 pos = Vector3.zero;
					pos.x = transform.position.x + x * brickGap.x;
					pos.y = transform.position.y - y * brickGap.y;

					brickGrid[x,y].transform.position = pos;
					
					brickGrid[x,y].GetComponent<BrickScript>().setCoords(x,y);
				}
				else if(levelBytes[i] == LVL_BRICKL2P)
				{
					brickGrid[x,y] = Instantiate(brickL2) as GameObject;
					Vector3 pos = Vector3.zero;
					pos.x = transform.position.x + x * brickGap.x;
					pos.y = transform.position.y - y * brickGap.y;

					brickGrid[x,y].transform.position = pos;
					
					brickGrid[x,y].GetComponent<BrickScript>().setCoords(x,y);
					brickGrid[x,y].GetComponent<BrickScript>().givePowerup();
				}
				else if(levelBytes[i] == LVL_BRICKL3)
				{
					brickGrid[x,y] = Instantiate(brickL3) as GameObject;
					Vector3 pos = Vector3.zero;
					pos.x = transform.position.x + x * brickGap.x;
					pos.y = transform.position.y - y * brickGap.y;

					brickGrid[x,y].transform.position = pos;
					
					brickGrid[x,y].GetComponent<BrickScript>().setCoords(x,y);
				}
				else if(levelBytes[i] == LVL_BRICKL3P)
				{
					brickGrid[x,y] = Instantiate(brickL3) as GameObject;
					Vector3 pos = Vector3.zero;
					pos.x = transform.position.x + x * brickGap.x;
					pos.y = transform.position.y - y * brickGap.y;

					brickGrid[x,y].transform.position = pos;
					
					brickGrid[x,y].GetComponent<BrickScript>().setCoords(x,y);
					brickGrid[x,y].GetComponent<BrickScript>().givePowerup();
				}
				else if(levelBytes[i] == LVL_BRICKL4)
				{
					brickGrid[x,y] = Instantiate(brickL4) as GameObject;
					Vector3 pos = Vector3.zero;
					pos.x = transform.position.x + x * brickGap.x;
					pos.y = transform.position.y - y * brickGap.y;

					brickGrid[x,y].transform.position = pos;
					
					brickGrid[x,y].GetComponent<BrickScript>().setCoords(x,y);
				}
				else if(levelBytes[i] == LVL_BRICKL4P)
				{
					brickGrid[x,y] = Instantiate(brickL4) as GameObject;
					Vector3 pos = Vector3.zero;
					pos.x = transform.position.x + x * brickGap.x;
					pos.y = transform.position.y - y * brickGap.y;

					brickGrid[x,y].transform.position = pos;
					
					brickGrid[x,y].GetComponent<BrickScript>().setCoords(x,y);
					brickGrid[x,y].GetComponent<BrickScript>().givePowerup();
				}
				else if(levelBytes[i] != '\n' && levelBytes[i] != '\r') //special logic for newlines and return
				{
					Debug.LogWarning("Mason:: WARNING! Unexpected byte ('" + levelBytes[i] + "'). Bad Level File?");
				}
			
				// Every in-range byte advances the cursor, even an unrecognised one, so an unknown
				// character leaves an empty cell rather than shifting the rest of the row. After 7
				// cells x wraps to 0 and y moves down one row.
				x++;
				if(x == levelColumns)
				{
					x = 0;
					y++;
				}
			}
			else if(levelBytes[i] != '\n' && levelBytes[i] != '\r') //special logic for newlines and return
			{
				// Characters at or above 91, such as lowercase letters or the 'x' that
				// convertBrickTypeToLevelChar returns for an unmatched type, land here and take no
				// grid cell.
				Debug.LogError("[-->" + i + "Non-Level Char (Newline, etc.)='" + levelBytes[i] + "', ascii=" + levelBytes[i]);
			}
			
		}

		
	}
	
	
	
	
	
	
	
	//return an array 
	public GameObject[] getAdjacentBricks(int xPos, int yPos)
	{
		// Slots run clockwise from the top-left: 0 top-left, 1 above, 2 top-right, 3 left, 4
		// right, 5 bottom-left, 6 below, 7 bottom-right. "Above" means a lower row index. Slots
		// outside the grid, or over empty or destroyed cells, are null.
		GameObject[] adj = new GameObject[8];
		
		//make sure we return null explicitly
		for(int i = 0; i < 8; i++)
		{
			adj[i] = null;
		}
		
		//board edges checked here
		//order from top left to clockwise around to bottom right
		if(xPos-1 >= 0 && yPos-1 >= 0)
		{
			adj[0] = brickGrid[xPos-1,yPos-1];
		}
		
		if(yPos-1 >= 0)
		{
			adj[1] = brickGrid[xPos,yPos-1];
		}
		
		if(xPos+1 < levelColumns && yPos-1 >= 0)
		{
			adj[2] = brickGrid[xPos+1,yPos-1];
		}
		
		if(xPos-1 >= 0)
		{
			adj[3] = brickGrid[xPos-1,yPos];
		}
		
		if(xPos+1 < levelColumns)
		{
			adj[4] = brickGrid[xPos+1,yPos];
		}
		
		
		if(xPos-1 >= 0 && yPos+1 < levelRows)
		{
			adj[5] = brickGrid[xPos-1,yPos+1];
		}
		
		if(yPos+1 < levelRows)
		{
			adj[6] = brickGrid[xPos,yPos+1];
		}
		
		if(xPos+1 < levelColumns && yPos+1 < levelRows)
		{
			adj[7] = brickGrid[xPos+1,yPos+1];
		}
		
		return adj;
	}
	
	
	
	
	
	//return the bricks in level format
	public string[] getBrickGrid()
	{
		// This returns one 7-character string per row, top to bottom, without line breaks.
		string[] brickStrArr = new string[levelRows];
		string tStr = string.Empty;
		
		//iterate through the grid, row by row
		for(int y=0; y< levelRows; y++)
		{
			for(int x=0; x<levelColumns; x++)
			{
				tStr += convertBrickTypeToLevelChar(brickGrid[x,y]);
			}
		
			//assign a row to the levelString
			brickStrArr[y] = tStr;
			tStr = string.Empty;
			
		}
		
		
		
		
		return brickStrArr;
		
	}
	
	
	
	
	//convert a brick to a level "character"
	private char convertBrickTypeToLevelChar(GameObject brick)
	{
		if(brick == null)
		{
			return LVL_BLANKSPACE;
		}
		
		if(!brick.GetComponent<BrickScript>())
		{
			Debug.LogError ("MasonScript:: ERROR! A non-Brick object was give to convertBrickTypeToLevelChar()!");
		}
	
		BrickScript.eBrickType brickType = brick.GetComponent<BrickScript>().getBrickType();
		bool hasPowerup = brick.GetComponent<BrickScript>().brickHasPowerup();
		// 'x' is returned for a brick type none of the branches match.
		char outputCh = 'x';
	
	
		//if we have a powerup, output 'a' or 'b' and etc.
		if(brickType == BrickScript.eBrickType.BrickL1)
		{
			if(hasPowerup)
			{
				outputCh = LVL_BRICKL1P;
			}
			else
			{
				outputCh = LVL_BRICKL1;
			}
		}
		else if(brickType == BrickScript.eBrickType.BrickL2)
		{
			if(hasPowerup)
			{
				outputCh = LVL_BRICKL2P;
			}
			else
			{
				outputCh = LVL_BRICKL2;
			}
		}
		else if(brickType == BrickScript.eBrickType.BrickL3)
		{
			if(hasPowerup)
			{
				outputCh = LVL_BRICKL3P;
			}
			else
			{
				outputCh = LVL_BRICKL3;
			}
		}
		else if(brickType == BrickScript.eBrickType.BrickL4)
		{
			if(hasPowerup)
			{
				outputCh = LVL_BRICKL4P;
			}
			else
			{
				outputCh = LVL_BRICKL4;
			}
		}
		else if(brickType == BrickScript.eBrickType.MetalBrick)
		{
			outputCh = LVL_BRICKMETAL;
		}
		
		//return the brick type as a level-format character
		return outputCh;	
	}	
	
	
	
	
	
	// generates a random level!
	// passed in current level of game,so can be used to determine difficulty
	public void generateRandomLevel(int currentLevel)
	{
		createLevelFromByteArray(getRandomLevelBytes(currentLevel));
	}
	
	

	
	// this puppy is pretty analagous to loadLevel,
	// but instead of creating a level from a file,
	// it creates one at random.
	// the passed in level detemines the base difficulty
	public byte[] getRandomLevelBytes(int levelToGenerate)
	{
		byte[,] byteGrid = new byte[levelRows,levelColumns];
	
		//initialize the grid to nothing (empty spaces)
		for(int y = 0; y < levelRows; y++)
		{
			for(int x = 0; x < levelColumns; x++)
			{
				byteGrid[y,x] = (byte)LVL_BLANKSPACE;
			}
		}
		
		
		//clamp the chance for filling a block between our boundary levels
		float chanceForFilledBlock = Mathf.Clamp(levelToGenerate/30.0f, minFillChance, maxFillChance);
		
		//set up our "random" byteGrid!
		for(int y = 0; y < levelRows; y++)
		{
			for(int x = 0; x < levelColumns; x++)
			{
				byteGrid[y,x] = (byte)getRandomBlockTypeBasedOnLevel(levelToGenerate, true, chanceForFilledBlock);

				
				//hacky way to make sure that there will be no levels containing metal bricks unavailable to the paddle           
				//im sure this is incredibly inefficient!!
				
				if(byteGrid[y,x] == LVL_BRICKMETAL)
				{
					for(int i = 0; i < levelRows; i++)
					{
						for(int j = 0; j < levelColumns; j++)
						{
						    // Every cell of the grid is tested, not only the new metal one. If any
						    // cell cannot reach the bottom row, the metal just placed at [y,x] is
						    // redrawn with metal disallowed. The break ends only the inner column
						    // loop, so later rows can redraw it again with the same rules.
						    if(!blockAccessible(byteGrid,i,j))
						    {
						    	//set brick type to something not-metal
						        byteGrid[y,x] = (byte)getRandomBlockTypeBasedOnLevel(levelToGenerate, false, chanceForFilledBlock);  
						        break;
						    }
						}
					}
				}
			}
		}
		
		
		// Below level 20 the outer ring (rows 0 and 9, columns 0 and 6) is cleared. From level 10
		// it is refilled without metal at chance level/40, e.g. level 12 gives 0.3.
		if(levelToGenerate < 20)
		{
			//hacky way to make our first couple levels decent!
			byteGrid[0,0] = (byte)LVL_BLANKSPACE;
			byteGrid[0,1] = (byte)LVL_BLANKSPACE;
			byteGrid[0,2] = (byte)LVL_BLANKSPACE;
			byteGrid[0,3] = (byte)LVL_BLANKSPACE;
			byteGrid[0,4] = (byte)LVL_BLANKSPACE;
			byteGrid[0,5] = (byte)LVL_BLANKSPACE;
			byteGrid[0,6] = (byte)LVL_BLANKSPACE;
			byteGrid[1,0] = (byte)LVL_BLANKSPACE;
			byteGrid[2,0] = (byte)LVL_BLANKSPACE;
			byteGrid[3,0] = (byte)LVL_BLANKSPACE;
			byteGrid[4,0] = (byte)LVL_BLANKSPACE;
			byteGrid[5,0] = (byte)LVL_BLANKSPACE;
			byteGrid[6,0] = (byte)LVL_BLANKSPACE;
			byteGrid[7,0] = (byte)LVL_BLANKSPACE;
			byteGrid[8,0] = (byte)LVL_BLANKSPACE;
			byteGrid[9,0] = (byte)LVL_BLANKSPACE;
			byteGrid[9,1] = (byte)LVL_BLANKSPACE;
			byteGrid[9,2] = (byte)LVL_BLANKSPACE;
			byteGrid[9,3] = (byte)LVL_BLANKSPACE;
			byteGrid[9,4] = (byte)LVL_BLANKSPACE;
			byteGrid[9,5] = (byte)LVL_BLANKSPACE;
			byteGrid[9,6] = (byte)LVL_BLANKSPACE;
			byteGrid[1,6] = (byte)LVL_BLANKSPACE;
			byteGrid[2,6] = (byte)LVL_BLANKSPACE;
			byteGrid[3,6] = (byte)LVL_BLANKSPACE;
			byteGrid[4,6] = (byte)LVL_BLANKSPACE;
			byteGrid[5,6] = (byte)LVL_BLANKSPACE;
			byteGrid[6,6] = (byte)LVL_BLANKSPACE;
			byteGrid[7,6] = (byte)LVL_BLANKSPACE;
			byteGrid[8,6] = (byte)LVL_BLANKSPACE;
			
			// The ring cells placed here and below are drawn after the metal reachability pass,
			// with metal disallowed, so they cannot add metal.
			if(levelToGenerate>=10)
			{
       
       			//hardcoded edges
				byteGrid[0,0] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[0,1] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[0,2] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[0,3] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[0,4] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[0,5] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[0,6] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[1,0] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[2,0] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[3,0] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[4,0] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[5,0] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[6,0] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[7,0] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[8,0] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[9,0] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[9,1] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[9,2] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[9,3] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[9,4] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[9,5] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[9,6] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[1,6] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[2,6] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[3,6] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[4,6] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[5,6] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[6,6] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[7,6] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				byteGrid[8,6] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/40.0f));
				
				
			}
			
			// Below level 10 the second ring (rows 1 to 8, columns 1 to 5) is also cleared. From
			// level 5 it is refilled without metal at chance level/20, e.g. level 6 gives 0.3.
			if(levelToGenerate < 10) //kind of hardcoded
			{
				//a very hardcoded layout for the early levels
				byteGrid[1,1] = (byte)LVL_BLANKSPACE;
				byteGrid[2,1] = (byte)LVL_BLANKSPACE;
				byteGrid[3,1] = (byte)LVL_BLANKSPACE;
				byteGrid[4,1] = (byte)LVL_BLANKSPACE;
				byteGrid[5,1] = (byte)LVL_BLANKSPACE;
				byteGrid[6,1] = (byte)LVL_BLANKSPACE;
				byteGrid[7,1] = (byte)LVL_BLANKSPACE;
				byteGrid[8,1] = (byte)LVL_BLANKSPACE;
				byteGrid[1,2] = (byte)LVL_BLANKSPACE;
				byteGrid[1,3] = (byte)LVL_BLANKSPACE;
				byteGrid[1,4] = (byte)LVL_BLANKSPACE;
				byteGrid[1,5] = (byte)LVL_BLANKSPACE;
				byteGrid[2,5] = (byte)LVL_BLANKSPACE;
				byteGrid[3,5] = (byte)LVL_BLANKSPACE;
				byteGrid[4,5] = (byte)LVL_BLANKSPACE;
				byteGrid[5,5] = (byte)LVL_BLANKSPACE;
				byteGrid[6,5] = (byte)LVL_BLANKSPACE;
				byteGrid[7,5] = (byte)LVL_BLANKSPACE;
				byteGrid[8,5] = (byte)LVL_BLANKSPACE;
				byteGrid[8,2] = (byte)LVL_BLANKSPACE;
				byteGrid[8,3] = (byte)LVL_BLANKSPACE;
				byteGrid[8,4] = (byte)LVL_BLANKSPACE;

				if(levelToGenerate >= 5)
				{
			    	byteGrid[1,1] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[2,1] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[3,1] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[4,1] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[5,1] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[6,1] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[7,1] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[8,1] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[1,2] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[1,3] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[1,4] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[1,5] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[2,5] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[3,5] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[4,5] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[5,5] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[6,5] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[7,5] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[8,5] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[8,2] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[8,3] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
					byteGrid[8,4] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/20.0f));
				}
				
				// Below level 5 only six inner cells in columns 2 to 4 of rows 2 and 7 are
				// refilled, at chance level/10. At level 0 the chance is 0, so these always stay
				// blank.
				if(levelToGenerate < 5)
				{
					byteGrid[2,2] = (byte)LVL_BLANKSPACE;
					byteGrid[2,3] = (byte)LVL_BLANKSPACE;
					byteGrid[2,4] = (byte)LVL_BLANKSPACE;
					byteGrid[7,2] = (byte)LVL_BLANKSPACE;
					byteGrid[7,3] = (byte)LVL_BLANKSPACE;
					byteGrid[7,4] = (byte)LVL_BLANKSPACE;
					
					byteGrid[2,2] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/10.0f));
					byteGrid[2,3] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/10.0f));
					byteGrid[2,4] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/10.0f));
					byteGrid[7,2] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/10.0f));
					byteGrid[7,3] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/10.0f));
					byteGrid[7,4] = (byte)(getRandomBlockTypeBasedOnLevel(levelToGenerate, false, levelToGenerate/10.0f));
				}
			}
		}
		
		
		
		
		//hacky way to make sure that no empty levels are ever generated
		
		
		//if no bricks (besides the metals)
		//then just put a brickl4 right in middle 
		//because... well, why not?
		int brickCounter = 0;
		// Metal bricks are not counted, so a grid holding only metal still gets the fallback
		// brick.
		for(int y = 0; y < levelRows; y++)
		{
			for(int x = 0; x < levelColumns; x++)
			{
				byte cChar = byteGrid[y,x];
		        if(cChar == LVL_BRICKL1 || 
		           cChar == LVL_BRICKL1P ||
		           cChar == LVL_BRICKL2 ||
		           cChar == LVL_BRICKL2P ||
		           cChar == LVL_BRICKL3 ||
		           cChar == LVL_BRICKL3P ||
		           cChar == LVL_BRICKL4 ||
		           cChar == LVL_BRICKL4P)
		        {
		        	brickCounter++;
		        }
			}
		}
		//if we found no bricks
		if(brickCounter == 0)
		{
		    // This places a powerup level-4 brick at row 4, column 4.
		    byteGrid[4,4] = (byte)LVL_BRICKL4P;
		}
		
		
		
		
		
		//cheap way to convert back to a byte array
		byte[] outputByteArr = new byte[levelRows * levelColumns];
		int x2 = 0;
		for(int y = 0; y < levelRows; y++)
		{
			for(int x = 0; x < levelColumns; x++)
			{
			      outputByteArr[x2] = byteGrid[y,x];
			      x2++;
			   
			}
		}
		
		return outputByteArr;

	}	
	
	
	//multi-function
	//generates a random block type based upon the given level
	//if in an edge, cannot be metal!
	private int getRandomBlockTypeBasedOnLevel(int levelToGenerate, bool canBeMetal, float chanceToFill)
	{
		
		//chance for metal is lowest at 10 (or can never be higher than 75)
		float chanceForMetal = Mathf.Clamp((levelToGenerate/levelDifficultyCutoff) - 0.10f, minMetalChance, maxMetalChance);
		
		// This is the fallback when no level band below matches, which happens only for negative
		// levels.
		int tBrick = LVL_BRICKL4;
		
		//this dictates return of empty value
		//if we are below this chance, fill the actual block
		if(Random.value >= chanceToFill)
		{
		    // This returns the blank character code as an int, like the brick codes.
		    return LVL_BLANKSPACE;
		}
		
		//else actually get a block type
		
		//this comparison is basically saying that the chance for metal must be both satisfied, and capable of being met(boundaries)
		if(canBeMetal && Random.value <= chanceForMetal)
		{
		   tBrick = LVL_BRICKMETAL;
		   
		}
		else
		{
		    //controls how often a regular brick will turn into a powerup brick
		    //higher value = lower chance
		    float chanceForPowerup = Random.value;
		    float chanceForBrick = Random.value;
		    
		    //bricks each implemented around level. 
		    if(levelToGenerate >= 30)
		    {
		        // At level 30 and up there is a 5% powerup chance, then 10% level-2 and otherwise
		        // level-1.
		        if(chanceForPowerup <= .05f)     {if(chanceForBrick <= .10f){tBrick = LVL_BRICKL2P;} else if(chanceForBrick <= 1.00f) {tBrick = LVL_BRICKL1P;}}      //  2-type -> p1   1-type
		        else                             {if(chanceForBrick <= .10f){tBrick = LVL_BRICKL2;}  else if(chanceForBrick <= 1.00f) {tBrick = LVL_BRICKL1;}}       //2-type -> 1-type
		    }
		    
		    else if(levelToGenerate >= 25)
		    {
		        if(chanceForPowerup <= .10f)     {if(chanceForBrick <= .20f){tBrick = LVL_BRICKL2P;} else if(chanceForBrick <= 1.00f) {tBrick = LVL_BRICKL1P;}}      //  2-type -> p1   1-type
		        else                             {if(chanceForBrick <= .20f){tBrick = LVL_BRICKL2;}  else if(chanceForBrick <= 1.00f) {tBrick = LVL_BRICKL1;}}       //2-type -> 1-type
		    }
		    
		    else if(levelToGenerate >= 20)
		    {
		    	//x or y chance that it should be the stronger type, and that it should be a powerup   
		        if(chanceForPowerup <= .15f)     {if(chanceForBrick <= .30f){tBrick = LVL_BRICKL2P;} else if(chanceForBrick <= 1.00f) {tBrick = LVL_BRICKL1P;}}      //  2-type -> p1   1-type
		        else                             {if(chanceForBrick <= .30f){tBrick = LVL_BRICKL2;}  else if(chanceForBrick <= 1.00f) {tBrick = LVL_BRICKL1;}}       //2-type -> 1-type
		    }
		    
		    else if(levelToGenerate >= 15)
		    {
		        // At levels 15 to 19 there is a 20% powerup chance, then 15% level-4, 30% level-3
		        // and 55% level-2.
		        if(chanceForPowerup <= .20f)     {if(chanceForBrick <= .15f){tBrick = LVL_BRICKL4P;} else if(chanceForBrick <= .45f) {tBrick = LVL_BRICKL3P;} else if(chanceForBrick <= 1.00f) {tBrick = LVL_BRICKL2P;}}
		        else                             {if(chanceForBrick <= .15f){tBrick = LVL_BRICKL4;}  else if(chanceForBrick <= .45f) {tBrick = LVL_BRICKL3;}  else if(chanceForBrick <= 1.00f) {tBrick = LVL_BRICKL2;}}
		    }
		    else if(levelToGenerate >= 10)
		    {
		        if(chanceForPowerup <= .25f)     {if(chanceForBrick <= .20f){tBrick = LVL_BRICKL4P;} else if(chanceForBrick <= .70f) {tBrick = LVL_BRICKL3P;} else if(chanceForBrick <= 1.00f) {tBrick = LVL_BRICKL2P;}}
		        else                             {if(chanceForBrick <= .20f){tBrick = LVL_BRICKL4;}  else if(chanceForBrick <= .70f) {tBrick = LVL_BRICKL3;}  else if(chanceForBrick <= 1.00f) {tBrick = LVL_BRICKL2;}}
		    }
		    
		    else if(levelToGenerate >= 5)
		    {
		        // At levels 5 to 9 there is a 30% powerup chance, then 60% level-4 and otherwise
		        // level-3.
		        if(chanceForPowerup <= .30f)     {if(chanceForBrick <= .60f){tBrick = LVL_BRICKL4P;} else {tBrick = LVL_BRICKL3P;}}
		        else                             {if(chanceForBrick <= .60f){tBrick = LVL_BRICKL4;}  else {tBrick = LVL_BRICKL3;}}
		    }
		    
		    else if(levelToGenerate >= 0)
		    {
		        // At levels 0 to 4 there is a 35% powerup chance, then 80% level-4 and otherwise
		        // level-3.
		        if(chanceForPowerup <= .35f)     {if(chanceForBrick <= .80f){tBrick = LVL_BRICKL4P;} else {tBrick = LVL_BRICKL3P;}}
		        else                             {if(chanceForBrick <= .80f){tBrick = LVL_BRICKL4;}  else {tBrick = LVL_BRICKL3;}}
		    }
		}
		
		return tBrick;
	}
	
	
	//this function uses BFS(graph traversal) to determine if
	//a given brick can reach the bottom row or not
	//if not(i.e., there are only other metal blocks around it),
	//the brick will be replaced with something not-metal
	//Typedefs the graph as byte[,]
	private bool blockAccessible(byte[,] myGraph, int checkRow, int checkCol)
	{
		bool isPlayable = false;
		
		//create our visited array
		bool[,] visitedArr = new bool[levelRows,levelColumns];
		for(int r = 0; r<levelRows; r++)
		{
		    for(int c = 0; c< levelColumns; c++)
		    {
		        visitedArr[r,c] = false;
		    }
		}
		
		//make sure the passed in row/col to check is valid
        if(checkRow<0 || checkRow>=levelRows)
        {
           // A bad row or column is only logged; the indexing below then throws for it.
           Debug.Log ("Error: bad row to check '" + checkRow + "' in blockAccessible()");
        }
        if(checkCol<0 || checkCol>= levelColumns)
        {
            Debug.Log ("Error: bad col to check '" + checkCol + "' in blockAccessible()");
        }
        
        //setup a local queue
        Queue<MyPair<int,int>> bfsQueue = new Queue<MyPair<int, int>>();
        bfsQueue.Enqueue(new MyPair<int,int>(checkRow,checkCol));
        // Cells are marked visited when enqueued, not when dequeued, so no cell is queued twice.
        visitedArr[checkRow,checkCol] = true;
        
        //traverse the graph
        //if we reach the paddle row, return true
        //if the queue is empty(after processing all visited nodes) return false
        while(bfsQueue.Count != 0)
        {
            //process the head
            MyPair<int,int> tNode = bfsQueue.Dequeue();
            // Here x is the row and y is the column, the reverse of brickGrid's naming.
            int x = tNode.First;
            int y = tNode.Second;
            
            //if we found the paddle, the level is possible
            if(x == MasonScript.levelRows - 1)
            {
                isPlayable = true;
                break;
            }
            
           
            //enqueue non metal tiles into possible visits list
            //make sure to manage for edges in this case
        
             //i+y-1
             if(x-1 >= 0 && x-1 < levelRows && !visitedArr[x-1,y] && myGraph[x-1,y] != LVL_BRICKMETAL)
             {
                 bfsQueue.Enqueue(new MyPair<int, int>(x-1,y));
                 visitedArr[x-1,y] = true;
             }
             
             //i+y+1
             if(x+1 >= 0 && x+1 < levelRows && !visitedArr[x+1,y] && myGraph[x+1,y] != LVL_BRICKMETAL)
             {
                 bfsQueue.Enqueue(new MyPair<int, int>(x+1,y));
                 visitedArr[x+1,y] = true;
             }
             
             //j+x-1
             if(y-1 >= 0 && y-1 < levelColumns && !visitedArr[x,y-1] && myGraph[x,y-1] != LVL_BRICKMETAL)
             {
                 bfsQueue.Enqueue(new MyPair<int, int>(x,y-1));
                 visitedArr[x,y-1] = true;
             }
             
             //j+x+1
             if(y+1 >= 0 && y+1 < levelColumns && !visitedArr[x,y+1] && myGraph[x,y+1] != LVL_BRICKMETAL)
             {
                 bfsQueue.Enqueue(new MyPair<int, int>(x,y+1));
                 visitedArr[x,y+1] = true;
             }
            
        }
		
		
		return isPlayable;
		
	}
	
	
	
	
	
}
