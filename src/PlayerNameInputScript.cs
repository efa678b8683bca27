/*
 * Draws an immediate-mode text field for the player name. The name is seeded from the game manager
 * at Start and edited in place on each OnGUI pass.
 */
using UnityEngine;

public class PlayerNameInputScript : MonoBehaviour {

    public string playerName = "uname";
    public Font inputFieldFont;
    public GUISkin mySkin;

    GameObject gameManager;

    // Use this for initialization
    void Start ()
    {
        //link to game manager
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        if(!gameManager)
        {
            Debug.LogError("PlayerNameInput:: Error! Cannot find Game Manager!");
        }

        playerName = gameManager.GetComponent<GameManagerScript>().getPlayerName();
    }

	
	// Update is called once per frame
	void Update () {
    
	}

    void OnGUI()
    {
        GUI.skin = mySkin;

        // The field spans the screen width less 100 pixels on each side and a quarter of the
        // height. On a 1280x720 screen that gives 1080 by 180 at (100,100).
        float margin = 100.0f;
        float fieldWidth = Screen.width - (margin*2);
        float fieldHeight = Screen.height / 4f;

        // The 8 limits the name to eight characters. The edited text stays in playerName until
        // another script reads it.
        playerName = GUI.TextField(new Rect(margin, margin, fieldWidth, fieldHeight), playerName, 8);
    }
}
