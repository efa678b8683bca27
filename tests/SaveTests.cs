/*
 * Checks that a game in progress is written out and restored. Each test builds a particular state
 * and records it. It then calls Continue, which restarts the program, resumes through the Continue
 * button and asserts that the game opens paused on its level prompt. Finally it compares the
 * restored brick grid, paddle, ball, powerup and score with what was recorded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A game saved when the program quits and continued from the main menu after a restart.</summary>
public class SaveTests : GameTest
{
    /// <summary>Starts the program again, after it quit or, when paused, was killed.</summary>
    void Continue(bool quit = true)
    {
        // When quit is false, the program is treated as killed while paused: the pause broadcast
        // is sent and the scenes are rebuilt from the same prefs file, so only what the pause
        // handling stored carries over.
        if (quit) Restart("mainMenu");
        else { Host.Broadcast("OnApplicationPause", true); Scenes.Setup(prefsFile); Host.LoadFirst("mainMenu"); Host.Frame(); }
        Click("ContinueButton");
        Host.Frame();
        Assert.Equal("gameplay", Application.loadedLevelName);
        Assert.Contains("Level 1", Screen);
        Assert.True(GUIManager.isPaused());
    }

    [Fact]
    public void AGameLeftMidFlightComesBackTheSame()
    {
        NewGame();
        PressOK();
        Host.Key(KeyCode.Space, 1);
        PickUp(PowerupScript.P_Long);
        PickUp(PowerupScript.P_Flip);
        // At 49, the next brick hit is the one that sets fast mode and lowers the bricks; the
        // restored count is 50.
        Paddle.setSpeedChangeHitCount(49);
        Throw(BrickAt(3, 5).transform.position + new Vector3(0, -0.6f, 0), 20);
        Host.Frames(3);
        // Breaking the powerup brick leaves a powerup falling when the game is left.
        BrickAt(2, 3).doDamage(BrickScript.D_Ball);
        Host.Frames(5);
        Assert.Equal(1, Paddle.getBrickOffsetSteps());
        string[] grid = Find<MasonScript>("Mason").getBrickGrid();
        float brickY = BrickAt(1, 1).transform.position.y;
        Transform ball = Ball.transform, powerup = GameObject.FindGameObjectWithTag("Powerup").transform;
        Vector3 ballAt = ball.position, ballUp = ball.up, powerupAt = powerup.position;
        int powerupType = powerup.GetComponent<PowerupScript>().getPowerupType(), score = Manager.getScore();

        Continue();
        // The restored clock is read here so that its advance can be measured at the next pause.
        float clock = PlayerPrefs.GetFloat("SG_Clock");
        Assert.Equal(grid, Find<MasonScript>("Mason").getBrickGrid());
        Assert.Equal(brickY, BrickAt(1, 1).transform.position.y, 3);
        Assert.Equal(1, Paddle.getBrickOffsetSteps());
        Assert.Equal(1, Paddle.getPowerupState()[PowerupScript.P_Long]);
        Assert.Equal(50, Paddle.getSpeedChangeHitCount());
        Assert.True(Paddle.inFastMode());
        Assert.Equal(score, Manager.getScore());
        Assert.Equal(0, Paddle.doesPaddleHaveBall());
        Assert.True(Ball.isFast());
        Assert.Equal(ballAt.x, Ball.transform.position.x, 3);
        Assert.Equal(ballAt.y, Ball.transform.position.y, 3);
        Assert.Equal(ballUp.x, Ball.transform.up.x, 3);
        GameObject falling = GameObject.FindGameObjectWithTag("Powerup");
        Assert.Equal(powerupType, falling.GetComponent<PowerupScript>().getPowerupType());
        Assert.Equal(powerupAt.y, falling.transform.position.y, 3);
        // The restored powerup keeps its type and height and is drawn with the "? powerup" sprite.
        Assert.Equal("? powerup", falling.GetComponent<SpriteRenderer>().sprite.name);

        PressOK();
        Host.Frames(5);
        Assert.True(Ball.transform.position.y < ballAt.y, "the ball goes on down the way it was heading");
        Throw(new Vector3(0, -2, 0), 90);
        Host.Key(KeyCode.RightArrow, 200);
        // Flip is still active, so Right carries the long paddle to the left edge at -4.4.
        Assert.Equal(-4.4f, Paddle.transform.position.x, 3);
        Host.Broadcast("OnApplicationPause", true);
        // The next pause stores the clock again, and it must have advanced by between 3.4 and 3.5.
        Assert.InRange(PlayerPrefs.GetFloat("SG_Clock") - clock, 3.4f, 3.5f);
    }

    [Fact]
    public void AHeldBallComesBackAimedAsItWas()
    {
        NewGame();
        PressOK();
        Host.Key(KeyCode.Space, 1);
        Throw(new Vector3(3, -7.9f, 0), 180);
        Host.Frames(3);
        Click("TryAgainButton");
        Host.Key(KeyCode.RightArrow, 1);
        Host.Key(KeyCode.RightArrow, 1);
        Manager.incrementScoreBy(30);

        // After a kill while paused, the held ball, the aim index of 6 from two Right presses, the
        // two lives and the score of 30 all come back.
        Continue(false);
        Assert.Equal(1, Paddle.doesPaddleHaveBall());
        Assert.Equal(6f, Paddle.getLaunchDirectionIndex());
        Assert.Equal(2, Paddle.getLivesLeft());
        Assert.Contains("\n  2\n", Screen);
        Assert.Equal(30, Manager.getScore());
        PressOK();
        Host.Key(KeyCode.Space, 1);
        Host.Frames(5);
        Assert.Equal(0, Paddle.doesPaddleHaveBall());
        Assert.True(Ball.transform.position.x > 0.3f, "launched to the right");
    }
}
