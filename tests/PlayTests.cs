/*
 * Plays levels in the gameplay scene and checks the behaviour of the ball, paddle, bricks,
 * powerups, score and input. Most tests begin with StartLevel, which leaves the level running once
 * its OK prompt is dismissed. They then set up exact situations by throwing the ball to a chosen
 * position and angle, picking up a powerup directly or damaging bricks by hand, and advance a
 * fixed number of frames. The brick grid is read from the Mason as rows of characters: '0' is an
 * empty cell, 'M' is metal, and digits give a brick's remaining level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A game in the "gameplay" scene, started from the main menu as a player does.</summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// Chooses a game type on the menu and dismisses the level prompt, so play can begin with
    /// Space.
    /// </summary>
    void StartLevel(string modeButton = "ClassicButton") { NewGame(modeButton); PressOK(); }

    /// <summary>
    /// Hits every brick with bomb damage, which breaks all but metal; two frames let the
    /// cleared-level handling run.
    /// </summary>
    static void ClearBricks()
    {
        foreach (var b in Bricks) b.GetComponent<BrickScript>().doDamage(BrickScript.D_Bomb);
        Host.Frames(2);
    }

    [Theory]
    [InlineData("ClassicButton")]
    [InlineData("InfiniteButton")]
    public void NewGameShowsLevelOneAndWaitsForOK(string mode)
    {
        // Both game types open paused on a Level 1 prompt, with the bricks already laid.
        NewGame(mode);
        Assert.Contains("Level 1", Screen);
        Assert.True(GUIManager.isPaused());
        Assert.NotEmpty(Bricks);
        PressOK();
        Assert.False(GUIManager.isPaused());
        Assert.DoesNotContain("Level 1", Screen);
    }

    [Fact]
    public void ArrowsAimAndSpaceLaunches()
    {
        StartLevel();
        // The aim index starts at 4 and each press moves it one step, so two Left presses give 2
        // (the gamepad test reaches 5 with one Right).
        Host.Key(KeyCode.LeftArrow, 1);
        Host.Key(KeyCode.LeftArrow, 1);
        Assert.Equal(2f, Paddle.getLaunchDirectionIndex());
        float y = Ball.transform.position.y;
        Host.Key(KeyCode.Space, 1);
        Host.Frames(10);
        Assert.Equal(0, Paddle.doesPaddleHaveBall());
        Assert.True(Ball.transform.position.y > y + 0.5f);
        // An index below the middle aims the launch to the left of straight up.
        Assert.True(Ball.transform.position.x < 0, "aimed left of straight up");
    }

    [Fact]
    public void TheBallBreaksBricksAndTheScoreRises()
    {
        StartLevel();
        Host.Key(KeyCode.Space, 1);
        // Frames run until the first point is scored, up to a limit of 600.
        for (int i = 0; i < 600 && Manager.getScore() == 0; i++) Host.Frame();
        Assert.True(Manager.getScore() > 0);
        Assert.Contains("3", Mason().getBrickGrid().Aggregate((a, b) => a + b));
    }

    static MasonScript Mason() { return Find<MasonScript>("Mason"); }

    [Fact]
    public void ALostBallCostsALife()
    {
        StartLevel();
        Host.Key(KeyCode.Space, 1);
        // A ball sent straight down at y -7.9 falls out of play and costs one of the three lives.
        Throw(new Vector3(0, -7.9f, 0), 180);
        Host.Frames(3);
        Assert.Equal(2, Paddle.getLivesLeft());
        Assert.Contains("vibrate", Host.played);
        Assert.Contains("Try again", Screen);
        Assert.True(GUIManager.isPaused());
        // Try again resumes play with a new ball held on the paddle.
        Click("TryAgainButton");
        Host.Frame();
        Assert.False(GUIManager.isPaused());
        Assert.Equal(1, Paddle.doesPaddleHaveBall());
    }

    [Fact]
    public void ClearingALevelScoresTheBonusAndShowsTheNext()
    {
        StartLevel();
        Host.Key(KeyCode.Space, 1);
        Host.Frames(60);
        int before = Manager.getScore();
        int breakable = Mason().getBrickGrid().Sum(row => row.Count(c => c != '0' && c != 'M'));
        ClearBricks();
        Assert.Contains("Level 2", Screen);
        Assert.True(Manager.getScore() >= before + 300 + 299);
        Assert.Equal(1, Paddle.doesPaddleHaveBall());
        Assert.True(breakable > 0);
    }

    [Fact]
    public void ClassicModeComesBackToTheFirstLevelOnePlaythroughOn()
    {
        StartLevel();
        string[] first = Mason().getBrickGrid();
        // Five cleared levels bring up level 6 and count one classic playthrough, and the layout
        // is level 1's again.
        for (int level = 1; level <= 5; level++) { Host.Key(KeyCode.Space, 1); ClearBricks(); PressOK(); }
        Assert.Contains("\n  Level\n  6\n", Screen);
        Assert.Equal(1, Manager.getClassicPlaythroughCount());
        Assert.Equal(first, Mason().getBrickGrid());
    }

    [Fact]
    public void InfiniteModeBuildsRandomLevelsWithoutPlaythroughs()
    {
        StartLevel("InfiniteButton");
        // In infinite mode the same five levels leave the playthrough count at 0, and the new
        // level still has bricks.
        for (int level = 1; level <= 5; level++) { Host.Key(KeyCode.Space, 1); ClearBricks(); PressOK(); }
        Assert.Contains("\n  Level\n  6\n", Screen);
        Assert.Equal(0, Manager.getClassicPlaythroughCount());
        Assert.NotEmpty(Bricks);
    }

    [Fact]
    public void BricksLoseALevelAHitAndMetalHolds()
    {
        StartLevel();
        // This brick starts at level 4. Each ball hit lowers it one level, updating both its grid
        // character and its sprite name, and a laser hit at level 1 destroys it. Destroying it
        // adds 40, and bombing the next brick adds another 40 at once.
        BrickScript brick = BrickAt(1, 1);
        Assert.Equal(BrickScript.eBrickType.BrickL4, brick.getBrickType());
        int score = Manager.getScore();
        foreach (char level in "321")
        {
            brick.doDamage(BrickScript.D_Ball);
            Assert.Equal(level, Mason().getBrickGrid()[1][1]);
            Assert.Equal(level.ToString(), brick.GetComponent<SpriteRenderer>().sprite.name);
        }
        brick.doDamage(BrickScript.D_LaserBeam);
        Host.Frame();
        Assert.Equal('0', Mason().getBrickGrid()[1][1]);
        Assert.Equal(score + 40, Manager.getScore());

        BrickScript bombed = BrickAt(2, 1);
        bombed.doDamage(BrickScript.D_Bomb);
        Assert.Equal(score + 80, Manager.getScore());

        // A 70-byte layout, ten rows of seven, with metal only in the first cell; neither bomb nor
        // ball damage breaks it.
        Mason().createLevelFromByteArray(System.Text.Encoding.ASCII.GetBytes("M" + new string('0', 69)));
        Host.Frame();
        BrickScript metal = BrickAt(0, 0);
        metal.doDamage(BrickScript.D_Bomb);
        metal.doDamage(BrickScript.D_Ball);
        Host.Frame();
        Assert.Equal('M', Mason().getBrickGrid()[0][0]);
    }

    [Fact]
    public void APowerupBrickDropsAPowerupWhereItBreaks()
    {
        StartLevel();
        // This brick carries a powerup; breaking it spawns a tagged Powerup object that then
        // falls.
        BrickScript brick = BrickAt(2, 3);
        Assert.True(brick.brickHasPowerup());
        brick.doDamage(BrickScript.D_Ball);
        Host.Frame();
        GameObject powerup = GameObject.FindGameObjectWithTag("Powerup");
        Assert.NotNull(powerup);
        float y = powerup.transform.position.y;
        Host.Frames(30);
        Assert.True(powerup.transform.position.y < y - 0.4f);
    }

    [Fact]
    public void TheBombBreaksTheBricksAroundTheOneItHits()
    {
        StartLevel();
        Host.Key(KeyCode.Space, 1);
        PickUp(PowerupScript.P_Multi);
        Throw(Paddle.transform.position, 0);
        // Taking the bomb leaves a single ball, even after Multi added more, and gives it the
        // bomb-ball sprite.
        PickUp(PowerupScript.P_Bomb);
        Assert.Equal("* bomb ball", Assert.Single(GameObject.FindGameObjectsWithTag("Ball")).GetComponent<SpriteRenderer>().sprite.name);
        // The bomb ball is thrown up into the powerup brick. The expected rows show the area
        // around the struck brick emptied, while row 1, column 5 and the 'D' cell keep their
        // bricks.
        Throw(BrickAt(2, 3).transform.position + new Vector3(0, -0.6f, 0), 0);
        Host.Frames(3);
        string[] grid = Mason().getBrickGrid();
        Assert.Equal("0444440", grid[1]);
        Assert.Equal("0000040", grid[2]);
        Assert.Equal("0000D40", grid[3]);
        Assert.Equal("0000040", grid[4]);
    }

    [Fact]
    public void CatchHoldsTheBallWithinReachOfTheCentre()
    {
        StartLevel();
        Host.Key(KeyCode.Space, 1);
        PickUp(PowerupScript.P_Catch);
        Assert.True(Paddle.canCatchBall());
        // A ball caught 0.9 right of the paddle centre is held at that offset. Catching at x 4
        // instead holds it at 1.3, the furthest reach the test expects.
        Throw(Paddle.transform.position + new Vector3(0.9f, 1.0f, 0), 180);
        Host.Frames(10);
        Assert.Equal(1, Paddle.doesPaddleHaveBall());
        Assert.Equal(0.9f, Ball.transform.position.x, 2);
        Paddle.catchBall(new Vector3(4, 0, 0));
        Host.Frame();
        Assert.Equal(1.3f, Ball.transform.position.x, 2);
        Host.Key(KeyCode.Space, 1);
        Host.Frames(5);
        Assert.Equal(0, Paddle.doesPaddleHaveBall());
    }

    [Fact]
    public void TheBallLeavesThePaddleAtTheAngleOfWhereItStruck()
    {
        StartLevel();
        Host.Key(KeyCode.Space, 1);
        // A ball that strikes the paddle centre leaves straight up; one that strikes 1.45 to the
        // right leaves at 60 degrees.
        BallScript ball = Throw(Paddle.transform.position + new Vector3(0, 0.6f, 0), 180);
        Host.Frames(5);
        Assert.Equal(0f, ball.transform.up.x, 3);
        Assert.True(ball.transform.up.y > 0.99f);
        Host.Frames(5);
        ball = Throw(Paddle.transform.position + new Vector3(1.45f, 0.6f, 0), 180);
        Host.Frames(3);
        Assert.Equal(60f, Mathf.Atan2(ball.transform.up.x, ball.transform.up.y) * Mathf.Rad2Deg, 0);
        // getPaddleBounceAngle gives -60 for 3 and 30 for -0.5, so both 1.45 and 3 give an angle
        // of 60 degrees in size.
        Assert.Equal(-60f, BallScript.getPaddleBounceAngle(3, 1));
        Assert.Equal(30f, BallScript.getPaddleBounceAngle(-0.5f, 1));

        Throw(new Vector3(0, -2, 0), 90);
        // Two hundred Right presses push the paddle against the right side. A ball dropped along
        // the wall at x 6.3 must then bounce up without a life being lost.
        Host.Key(KeyCode.RightArrow, 200);
        ball = Throw(new Vector3(6.3f, -4, 0), 180);
        Host.Frames(60);
        Assert.True(ball.transform.up.y > 0, "a ball down along the side wall meets the paddle pushed to that side");
        Assert.Equal(3, Paddle.getLivesLeft());

        // still touching the wall it bounced off, the ball is turned back toward it by the paddle's end
        Paddle.transform.position = new Vector3(-5, PaddleParentScript.paddleYPosition, 0);
        ball = Throw(new Vector3(-5.6f, -5.7f, 0), 135);
        Host.Frames(100);
        Assert.InRange(ball.transform.position.x, -6.5f, 6.5f);
    }

    [Fact]
    public void LaserAndGunShotsBreakBricks()
    {
        StartLevel();
        Host.Key(KeyCode.Space, 1);
        Throw(new Vector3(0, -2, 0), 90);
        PickUp(PowerupScript.P_Laser);
        Host.Frames(35);
        Host.Key(KeyCode.Space, 1);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("LaserBeam"));
        int score = Manager.getScore();
        Host.Frames(120);
        Assert.True(Manager.getScore() > score);

        PickUp(PowerupScript.P_Gun);
        // The gun gives three shots, one per bullet icon. Each Space fires one bullet and removes
        // the highest-numbered icon.
        Assert.Equal(3, Paddle.getAmmoLeft());
        Assert.Contains("BulletGUI/BulletIcon2: | bullet icon", Screen);
        score = Manager.getScore();
        Host.Key(KeyCode.Space, 1);
        Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
        Assert.Equal(2, Paddle.getAmmoLeft());
        Assert.DoesNotContain("BulletIcon2", Screen);
        Host.Frames(120);
        // The single bullet scores 10 and is gone within 120 frames.
        Assert.Equal(score + 10, Manager.getScore());
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
    }

    [Fact]
    public void LifeMultiAndLongChangeThePaddle()
    {
        StartLevel();
        Host.Key(KeyCode.Space, 1);
        PickUp(PowerupScript.P_Life);
        // Life adds a fourth life, shown on screen. Multi makes five balls, and Long swaps the
        // paddle sprite and drops back to one ball.
        Assert.Equal(4, Paddle.getLivesLeft());
        Assert.Contains("\n  4\n", Screen);
        PickUp(PowerupScript.P_Multi);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Ball").Length);
        PickUp(PowerupScript.P_Long);
        Assert.Single(GameObject.FindGameObjectsWithTag("Ball"));
        Assert.Contains("Paddle/LongPaddle: = long paddle", Screen);
        Assert.DoesNotContain("RegularPaddle", Screen);
        Assert.Contains("Long", Screen);
    }

    [Fact]
    public void FlipWrapAndSlowChangeTheMovementAndSpeed()
    {
        StartLevel();
        Host.Key(KeyCode.Space, 1);
        Throw(new Vector3(0, -2, 0), 90);
        // Flip reverses the arrows, so Right moves the paddle left. Wrap then lets the paddle run
        // off one edge and come back in from the other.
        PickUp(PowerupScript.P_Flip);
        Host.Key(KeyCode.RightArrow, 10);
        Assert.True(Paddle.transform.position.x < -0.4f);
        PickUp(PowerupScript.P_Wrap);
        Host.Key(KeyCode.LeftArrow, 200);
        Assert.True(Paddle.transform.position.x < -5, "flipped, the paddle went right past the edge and came round");
        // Fast mode is turned on by hand so that Slow can be seen turning both the paddle and the
        // ball back to normal.
        Paddle.setFastMode(true);
        Ball.setFastSpeed(true);
        PickUp(PowerupScript.P_Slow);
        Assert.False(Paddle.inFastMode());
        Assert.False(Ball.isFast());
    }

    [Fact]
    public void HitsSpeedTheBallUpAndLowerTheBricks()
    {
        StartLevel();
        Host.Key(KeyCode.Space, 1);
        // At 49, one more brick hit reaches the count that switches the paddle and ball to fast
        // mode and lowers every brick by one brickOffsetStep.
        Paddle.setSpeedChangeHitCount(49);
        float y = BrickAt(1, 1).transform.position.y;
        Throw(BrickAt(3, 5).transform.position + new Vector3(0, -0.6f, 0), 0);
        Host.Frames(3);
        Assert.True(Paddle.inFastMode());
        Assert.True(Ball.isFast());
        Assert.Equal(1, Paddle.getBrickOffsetSteps());
        Assert.Equal(y - BrickScript.brickOffsetStep, BrickAt(1, 1).transform.position.y, 3);
    }

    [Fact]
    public void TheLastLifeLostEndsTheGameWithItsPlace()
    {
        StartLevel();
        Manager.incrementScoreBy(120);
        // With this setup, the next lost ball ends the game.
        Paddle.setPaddleData(1, 0);
        Host.Key(KeyCode.Space, 1);
        Throw(new Vector3(0, -7.9f, 0), 180);
        Host.Frames(3);
        Assert.Contains("Game over", Screen);
        Assert.Contains("Score: 120", Screen);
        // A score of 120 on an empty table takes first place, and the saved game is removed.
        Assert.Contains("New high score #1", Screen);
        Assert.False(Manager.savedGameExists());
        Click("OKButton");
        Host.Frame();
        Assert.Equal("mainMenu", Application.loadedLevelName);
        Assert.Equal("Player", Manager.getHighScoresNamesAsString(GameManagerScript.GAMEMODE_CLASSIC));
        Assert.Equal("120", Manager.getHighScoresValuesAsString(GameManagerScript.GAMEMODE_CLASSIC));
    }

    [Fact]
    public void TheHighScoreTableKeepsTheTenBestInOrder()
    {
        NewGame();
        // Each score replaces the current one and is checked against the table. An equal score
        // ranks below the earlier one, so the second 300 takes place 2. Once ten scores are kept,
        // 5 returns 0, and 35 takes place 9 and pushes 10 out of the table.
        int[] scores = { 50, 300, 100, 300, 20, 70, 90, 10, 400, 60, 5, 35 };
        int[] places = { 1, 1, 2, 2, 5, 4, 4, 8, 1, 7, 0, 9 };
        for (int i = 0; i < scores.Length; i++)
        {
            Manager.incrementScoreBy(scores[i] - Manager.getScore());
            Assert.Equal(places[i], Manager.checkForAndSaveNewHighScore());
        }
        Assert.Equal("400\n300\n300\n100\n90\n70\n60\n50\n35\n20", Manager.getHighScoresValuesAsString(GameManagerScript.GAMEMODE_CLASSIC));
        Assert.Equal("", Manager.getHighScoresValuesAsString(GameManagerScript.GAMEMODE_INFINITE));
    }

    [Fact]
    public void AGamepadSteersAndLaunches()
    {
        Host.Gamepad(true);
        StartLevel();
        // One press of the gamepad's right button moves the aim from 4 to 5. B_Shoot2 launches the
        // ball, B_Left steers and B_Pause opens the pause window.
        Host.Key(KeyCode.JoystickButton0 + GamepadManagerScript.B_Right, 1);
        Assert.Equal(5f, Paddle.getLaunchDirectionIndex());
        Host.Key(KeyCode.JoystickButton0 + GamepadManagerScript.B_Shoot2, 1);
        Assert.Equal(0, Paddle.doesPaddleHaveBall());
        Host.Key(KeyCode.JoystickButton0 + GamepadManagerScript.B_Left, 10);
        Assert.True(Paddle.transform.position.x < -0.4f);
        Host.Key(KeyCode.JoystickButton0 + GamepadManagerScript.B_Pause, 1);
        Assert.Contains("Paused", Screen);
    }

    [Fact]
    public void TouchesSteerAndLaunchInTouchModeOnly()
    {
        StartLevel();
        // A touch is ignored until touch mode is on. Then a touch at x 100 aims one step left, one
        // at 400 launches, and holding at 700 moves the paddle right.
        Host.Touch(100, 300, 1);
        Assert.Equal(4f, Paddle.getLaunchDirectionIndex());
        Manager.setInputMode(GameManagerScript.INPUT_TOUCH);
        Host.Touch(100, 300, 1);
        Assert.Equal(3f, Paddle.getLaunchDirectionIndex());
        Host.Touch(400, 300, 1);
        Assert.Equal(0, Paddle.doesPaddleHaveBall());
        Host.Touch(700, 300, 10);
        Assert.True(Paddle.transform.position.x > 0.4f);
    }
}
