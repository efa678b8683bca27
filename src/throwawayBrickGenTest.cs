using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 *	testScript: throwawayBrickGenTest.cs
 *
 *	Description:	This is a test script used to generate
 * 				a random offline level in order to try
 * 				a method to assign the chances of a
 * 				block to be a metal block, standard brick,
 * 				or an open space.
 * 
 * 	*/
 
public class ThrowawayBrickGenTest : MonoBehaviour {

	private int rowCount;
	private int colCount;
	
	/*
	 *	ABOUT THIS TEST...
	 * 
	 * 	This test is used to check how long it takes to make a level.  This is 
	 * 	done by acquiring the amount of time that passes between the start
	 * 	of the first Update(), and when the level is built and printed
	 * 	to the logs.
	 * 
	 */
	
	// Bool makes sure we build just one level
	private bool madeTestLevel = false;
	private float startTime;
	
	// Use this for initialization
	void Awake () {
		rowCount = MasonScript.levelRows;
		colCount = MasonScript.levelColumns;
	}
	
	// Use this for initialization
	void Start () {
		startTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!madeTestLevel) {
			Debug.Log("GENERATING...");
			// Set before building so the level is made and printed only once.
			madeTestLevel = true;
			byte[,] tempLevel = getRandomLevelBytes();
			
			// Print the graph out
			string tempString = string.Empty;
			for (int row = 0; row < rowCount; row ++) {
				for (int col = 0; col < colCount; col ++) {
					// Each row prints as its cell bytes run together, one log line per row.
					tempString += tempLevel[row,col];
				}
				Debug.Log(tempString);
				tempString = string.Empty;
			}
			
			// Measured from Start, so this includes the time until this first Update, not only
			// generation.
			float elapsedTime = Time.realtimeSinceStartup - startTime;
			Debug.Log("Generated level in " + elapsedTime + "s");
		}
		
	} // End of update() test method
	
	/*
	 * 	Generation works by:
	 * 	1.	Filling the 2d array with blank space.
	 * 	2.	For each slot, picking a random chance:
	 * 		a metal block is tried first; if any
	 * 		slot can then no longer reach the bottom
	 * 		row (checked with BFS), the slot becomes
	 * 		a regular brick instead.
	 * 	3.	Otherwise the slot becomes a regular
	 * 		brick or stays open space.
	 * 
	 */
	public byte[,] getRandomLevelBytes() {
		
		// Initial creation of the data structure
		byte[,] tempLevel = new byte[rowCount,colCount];
		
		// Initialize the level structure to empty
		for (int row = 0; row < rowCount; row ++) {
			for (int col = 0; col < colCount; col ++) {
				tempLevel[row,col] = (byte)MasonScript.LVL_BLANKSPACE;
			}
		}
		
		// make a randomized, valid level via testing each block's path
		for (int row = 0; row < rowCount; row ++) {
			for (int col = 0; col < colCount; col ++) {
				
				#region RandomlyAssignPossibleBlock
				
				// Assign base counts
				int baseChance = Random.Range(0,10);
				// With Random.Range(0,10): 0..5 try metal (60%), 6..8 regular brick (30%), 9 stays
				// open (10%).
				int metalMax = 6;
				int regularBrickMax = 9;
	
				// Place MetalBlocks ----- if block doesn't block path
				if (baseChance < metalMax) {
	
					// Assign metalBlock to a possible random spot
					tempLevel[row,col] = (byte)MasonScript.LVL_BRICKMETAL;
	
					// Check if this placement ruins any other slot for
					// other bricks.  If one is found, make a regular brick.
					for (int checkRow = 0; checkRow < rowCount; checkRow ++) {
						for (int checkCol = 0; checkCol < colCount; checkCol ++) {
							// Assign a boolean to see if the path is accessible to this slot.
							// If it is not accessible, then we do not want to use this placement again.
							if (!blockAccessible(tempLevel, checkRow, checkCol)) {
								tempLevel[row,col] = (byte)MasonScript.LVL_BRICKL1P;
								// Break leaves only the inner loop; the outer loop keeps checking
								// against the now regular brick, which cannot break a path.
								break;
							}
						}
					}
				}
	
				// Everything else will be bricks or open space, based off Min/Max Ratios
				else if (baseChance < regularBrickMax) {
					tempLevel[row,col] = (byte)MasonScript.LVL_BRICKL1P;
				}
	
				#endregion
				
			} // End column loop
		} // End row loop
		return tempLevel;
		
	} // End of LevelBytes
	
	/*
	 * 	Uses a simple BFS to see if the tile
	 * 	at checkRow and checkCol is accessible
	 * 	to the bottom row of the level.
	 * 	If it is not accessible, return false.
	 */
	private bool blockAccessible(byte[,] myGraph, int checkRow, int checkCol) {
		
		// Initialize Variables
		bool pathAccessible = false;
		bool[,] visited = new bool[rowCount,colCount];
		for (int row = 0; row < rowCount; row ++) {
			for (int col = 0; col < colCount; col ++) {
				visited[row,col] = false;
			}
		}
		
		// Error Checking for row,col
		if (checkRow < 0 || checkRow >= rowCount) {
			Debug.Log("Error: bad row to check '" + checkRow + "' in blockAccessible()");
		}
		if (checkCol < 0 || checkCol >= colCount) {
			Debug.Log("Error: bad col to check '" + checkCol + "' in blockAccessible()");
		}
		
		// Create queue for BFS, Enqueue first location to check
		Queue<MyPair<int,int>> bfsQ = new Queue<MyPair<int,int>>();
		bfsQ.Enqueue(new MyPair<int, int>(checkRow,checkCol));
		// Marking cells visited on enqueue keeps each cell from being queued twice.
		visited[checkRow,checkCol] = true;
		
		while (bfsQ.Count != 0) {
			MyPair<int,int> loc = bfsQ.Dequeue();
			int r = loc.First;
			int c = loc.Second;
			// If our current location is at the bottom row,
			// we know that we have success path.
			if (r == rowCount-1) {
				pathAccessible = true;
				break;
			}
			// a slot is a valid forward move if there is no metal block there,
			// the slot is unvisited, and the slot is within bounds.
			// we go through each of the four cardinal directions in this code.
			if (r-1 >= 0 && r-1 < rowCount && !visited[r-1,c] && myGraph[r-1,c] != MasonScript.LVL_BRICKMETAL) {
				bfsQ.Enqueue(new MyPair<int, int>(r-1,c));
				visited[r-1, c] = true;
			}
			if (r+1 >= 0 && r+1 < rowCount && !visited[r+1,c] && myGraph[r+1,c] != MasonScript.LVL_BRICKMETAL) {
				bfsQ.Enqueue(new MyPair<int, int>(r+1,c));
				visited[r+1, c] = true;
			}
			if (c-1 >= 0 && c-1 < colCount && !visited[r,c-1] && myGraph[r,c-1] != MasonScript.LVL_BRICKMETAL) {
				bfsQ.Enqueue(new MyPair<int, int>(r,c-1));
				visited[r, c-1] = true;
			}
			if (c+1 >= 0 && c+1 < colCount && !visited[r,c+1] && myGraph[r,c+1] != MasonScript.LVL_BRICKMETAL) {
				bfsQ.Enqueue(new MyPair<int, int>(r,c+1));
				visited[r, c+1] = true;
			}
		}
		return pathAccessible;
	} // End of blockAccessible()
	
} // End of newLevelProtoScript
