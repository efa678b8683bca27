using UnityEngine;

/// <summary>
/// A menu button that changes the game volume by a fixed amount each time it is pressed.
/// </summary>
public class VolumeButtonScript : ButtonScript
{
    public int volumeChangeAmount;

    private GameObject gameManager;

    // Use this for initialization
    public override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    public override void Start()
    {
        base.Start();
        gameManager = GameObject.FindGameObjectWithTag("GameManager");
        if (!gameManager)
        {
            Debug.LogError("VolumeButton:: Cannot find Game Manager!");
        }

        //Update volume for proper initilization in case the player has exited the game and the save data is deleted
        gameManager.GetComponent<GameManagerScript>().changeVolumeBy(0); 
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    public override void pressButton()
    {
        base.pressButton();

        // volumeChangeAmount is set per button, so one button raises the volume and another lowers
        // it by giving a negative amount.
        gameManager.GetComponent<GameManagerScript>().changeVolumeBy(volumeChangeAmount);
    }
}
