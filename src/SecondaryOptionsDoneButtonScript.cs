using UnityEngine;

public class SecondaryOptionsDoneButtonScript : ButtonScript {

    GameObject gameManager;
    GameObject theCustomGUIManager;


    public override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    public override void Start ()
    {
        base.Start();
       
        theCustomGUIManager = GameObject.FindGameObjectWithTag("GUIManager");
        if(!theCustomGUIManager)
        {
            Debug.LogError("SecondaryOptionsDoneButtonScript:: Cannot find GUIManager");
        }

        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        if (!gameManager)
        {
            Debug.LogError("SecondaryOptionsDoneButtonScript:: Cannot find Game Manager");
        }
    }

    // Update is called once per frame
    public override void Update ()
    {
        base.Update();
    }

    public override void pressButton()
    {
        base.pressButton();

        //check if player name input menu exists, if it does, update the game manager with the name
        GameObject playerNameInputField = GameObject.FindGameObjectWithTag("PlayerNameInputField");
        // The name field exists only on some option screens; without it the stored name stays as
        // it was.
        if (playerNameInputField)
        {
            gameManager.GetComponent<GameManagerScript>().setPlayerName(playerNameInputField.GetComponent<PlayerNameInputScript>().playerName);
        }

        //save the options
        gameManager.GetComponent<GameManagerScript>().saveOptions();

        //go back to main options menu
        theCustomGUIManager.GetComponent<CustomGUIManagerScript>().goToMainOptionsMenu();

    }

}
