using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program's own scenes on a fresh world and its own PlayerPrefs file.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.GetTempFileName();

    protected GameTest() { Scenes.Setup(prefsFile); }

    /// <summary>A script's exception or error is only logged, so each test also fails on one.</summary>
    public void Dispose()
    {
        File.Delete(prefsFile);
        Assert.DoesNotContain(Host.log, line => line.StartsWith("Exception") || line.StartsWith("Error"));
    }

    /// <summary>Starts the program again on the same PlayerPrefs file, as a player would.</summary>
    protected void Restart(string scene = null)
    {
        Host.Quit();
        Scenes.Setup(prefsFile);
        if (scene != null) { Host.LoadFirst(scene); Host.Frame(); }
    }

    protected static T Find<T>(string tag) where T : class { return GameObject.FindGameObjectWithTag(tag).GetComponent<T>(); }
    protected static GameManagerScript Manager { get { return Find<GameManagerScript>("GameManager"); } }
    protected static PaddleParentScript Paddle { get { return Find<PaddleParentScript>("Paddle"); } }
    protected static CustomGUIManagerScript GUIManager { get { return Find<CustomGUIManagerScript>("GUIManager"); } }
    protected static string Screen { get { return Host.Picture(); } }

    protected static void Click(string objectName) { Assert.True(Host.Click(objectName), "no object named " + objectName); }

    /// <summary>From the main menu, as a player starts a game: New Game, then the mode.</summary>
    protected void NewGame(string modeButton = "ClassicButton")
    {
        Host.LoadFirst("mainMenu");
        Host.Frame();
        Click("NewGameButton");
        Click(modeButton);
        Host.Frame();
    }

    protected static void PressOK() { Click("OKButton"); Host.Frame(); }

    protected static GameObject[] Bricks { get { return GameObject.FindGameObjectsWithTag("Brick"); } }

    protected static BallScript Ball { get { return GameObject.FindGameObjectsWithTag("Ball").Select(b => b.GetComponent<BallScript>()).First(b => b.isAlive()); } }

    protected static BrickScript BrickAt(int x, int y)
    {
        return Bricks.Select(b => b.GetComponent<BrickScript>()).FirstOrDefault(b => b.getXCoord() == x && b.getYCoord() == y);
    }

    /// <summary>Puts the launched ball at a place, heading at an angle (0 is up, 180 down).</summary>
    protected static BallScript Throw(Vector3 at, float angle)
    {
        BallScript ball = Ball;
        ball.transform.position = at;
        ball.transform.rotation = Quaternion.Euler(0, 0, angle);
        return ball;
    }

    protected static void PickUp(int powerupType)
    {
        GameObject p = UnityEngine.Object.Instantiate(Manager.powerup, Paddle.transform.position, Quaternion.identity) as GameObject;
        p.GetComponent<PowerupScript>().setPowerupData(powerupType, 1.75f);
        Host.Frames(2);
    }
}
