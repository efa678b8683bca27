/*
 * Drives the main menu, the options screens, the high-score tables and the pause window with
 * clicks and key presses, then checks the screen text, the game manager's state and the loaded
 * scene. Each test starts from a fresh scene through Restart, NewGame or EndGameWithScore. Several
 * tests restart partway through to confirm that settings, the player name, scores and the saved
 * game are kept. Screen is searched as plain text, so the assertions match captions, labels such
 * as "MuteButton/Label: muted", and lines indented by two spaces. Selected reads the same text to
 * tell which button has focus.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menus, the options, the high-score tables and the saved game, used as a player uses them.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// True only when the screen text marks this exact button with the "&gt; button selected" form,
    /// so focus on any other button does not count.
    /// </summary>
    static bool Selected(string button) { return Screen.Contains(button + ": > button selected"); }

    [Fact]
    public void TheMainMenuOffersItsButtonsAndTheKeysPressThem()
    {
        Restart("mainMenu");
        // Each caption must stand on its own line, indented by two spaces, so a caption found only
        // inside a longer label would not match.
        foreach (string caption in new[] { "Continue", "New Game", "Options", "Exit" }) Assert.Contains("\n  " + caption + "\n", Screen);
        Assert.False(Manager.savedGameExists());
        // With no saved game, Continue does nothing and the main menu stays loaded.
        Click("ContinueButton");
        Assert.Equal("mainMenu", Application.loadedLevelName);
        // A single Down press must land on New Game.
        Host.Key(KeyCode.DownArrow, 1);
        Assert.True(Selected("NewGameButton"));
        Host.Key(KeyCode.DownArrow, 1);
        Host.Key(KeyCode.UpArrow, 1);
        Host.Key(KeyCode.DownArrow, 1);
        // After the focus has wandered, selectFirstButton resets it, so the next Down lands on New
        // Game again whatever moves came before.
        GameObject.Find("MainMenu(Clone)").GetComponent<WindowScript>().selectFirstButton();
        Host.Key(KeyCode.DownArrow, 1);
        Assert.True(Selected("NewGameButton"));
        // Return presses the focused button, which opens the game-type choice and plays the click
        // sound.
        Host.Key(KeyCode.Return, 1);
        Assert.Contains("Game type", Screen);
        Assert.Contains("sound: button click", Host.played);
        // Down then Return picks the second game type; the playthrough count is read only after
        // the gameplay scene has loaded.
        Host.Key(KeyCode.DownArrow, 1);
        Host.Key(KeyCode.Return, 1);
        // One more frame lets the scene change take effect before the level name is checked.
        Host.Frame();
        Assert.Equal("gameplay", Application.loadedLevelName);
        Assert.Equal(0, Manager.getClassicPlaythroughCount());
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        Restart("mainMenu");
        Click("ExitButton");
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void NewGameAsksFirstWhenAGameIsSaved()
    {
        // Starting and launching a game leaves a saved game behind after the restart.
        NewGame();
        PressOK();
        Host.Key(KeyCode.Space, 1);
        Restart("mainMenu");
        Assert.True(Manager.savedGameExists());
        // No button is shown as disabled, so Continue is offered.
        Assert.DoesNotContain("button disabled", Screen);
        Click("NewGameButton");
        Assert.Contains("End the current game?", Screen);
        // No keeps the saved game and returns to the main menu; Yes goes on to the game-type
        // choice.
        Click("NoButton");
        Assert.Contains("Main menu", Screen);
        Click("NewGameButton");
        Click("YesButton");
        Assert.Contains("Game type", Screen);
    }

    [Fact]
    public void OptionsReachEveryScreenAndBack()
    {
        Restart("mainMenu");
        Click("OptionsButton");
        // Each sub-screen is identified by a caption only it shows, and Done must lead back to the
        // options screen before the next sub-screen is opened.
        foreach (var (button, title) in new[] { ("SoundButton", "Volume +"), ("ControlsButton", "Refresh gamepads"), ("PlayerButton", "Reset high scores") })
        {
            Click(button);
            Assert.Contains(title, Screen);
            Click("DoneButton");
            Assert.Contains("Options", Screen);
        }
        Click("BackButton");
        Assert.Contains("Main menu", Screen);
    }

    [Fact]
    public void OptionsTakeEffectAndAreKeptAfterARestart()
    {
        Restart("mainMenu");
        Click("OptionsButton");
        Click("SoundButton");
        Click("VolumeDownButton");
        Click("VolumeDownButton");
        Assert.Equal(0.8f, AudioListener.volume, 3);
        // Mute forces the listener volume to 0 but keeps the 0.8 level, which returns when sound
        // is unmuted after the restart.
        Click("MuteButton");
        Assert.Contains("MuteButton/Label: muted", Screen);
        Assert.Equal(0f, AudioListener.volume);
        Click("DoneButton");
        Click("ControlsButton");
        Click("InputModeButton");
        Assert.Contains("InputModeButton/Label: touch", Screen);
        Click("SpeedUpButton");
        Click("SpeedUpButton");
        Click("VibrationButton");
        Assert.Contains("VibrationButton/Label: unchecked", Screen);
        // A connected gamepad is simulated so that the refresh finds exactly one.
        Host.Gamepad(true);
        Click("RefreshGamepadsButton");
        Assert.Contains("GamepadManager:: 1 gamepad(s) connected", Host.log);
        Click("DoneButton");
        Click("PlayerButton");
        // The name field needs a frame before it shows the stored name.
        Host.Frame();
        Assert.Contains("[Player]", Screen);
        // Six backspaces clear the six-letter default name "Player".
        for (int i = 0; i < 6; i++) Host.Key(KeyCode.Backspace, 1);
        // Nine letters are typed but only the first eight are kept, so "Annabelle" is stored as
        // "Annabell".
        Host.Type("Annabelle");
        Assert.Contains("[Annabell]", Screen);
        Click("DoneButton");

        // After the restart, every option changed above must still be in force.
        Restart("mainMenu");
        GameManagerScript manager = Manager;
        Assert.True(manager.getMuteState());
        Assert.Equal(GameManagerScript.INPUT_TOUCH, manager.getInputMode());
        Assert.False(manager.getVibrationState());
        Assert.Equal("Annabell", manager.getPlayerName());
        Click("OptionsButton");
        Click("SoundButton");
        Host.Frame();
        Assert.Contains("MuteButton/Label: muted", Screen);
        Click("MuteButton");
        Assert.Equal(0.8f, AudioListener.volume, 3);

        // Input is set back to keyboard so the arrow keys drive the paddle in the new game.
        Manager.setInputMode(GameManagerScript.INPUT_KEYBOARD);
        NewGame();
        PressOK();
        Host.Key(KeyCode.Space, 1);
        Host.Key(KeyCode.RightArrow, 10);
        Assert.Equal(1.0f, Paddle.transform.position.x, 3);
        Paddle.loseLife();
        // Vibration was unchecked, so losing a life plays no vibrate effect.
        Assert.DoesNotContain("vibrate", Host.played);
    }

    [Fact]
    public void VolumeAndPaddleSpeedStayInTheirBoundsAndMuteWins()
    {
        NewGame();
        PressOK();
        GameManagerScript manager = Manager;
        // Volume stays within 0 to 1 in steps of 0.1. Plus 5 stays at 1 and minus 14 stops at 0.
        // Then plus 3 before muting and plus 2 while muted add up to 5 steps, so unmuting gives
        // 0.5.
        manager.changeVolumeBy(5);
        Assert.Equal(1f, AudioListener.volume, 3);
        manager.changeVolumeBy(-14);
        Assert.Equal(0f, AudioListener.volume);
        manager.changeVolumeBy(3);
        manager.muteSound();
        manager.changeVolumeBy(2);
        Assert.Equal(0f, AudioListener.volume);
        manager.unMuteSound();
        Assert.Equal(0.5f, AudioListener.volume, 3);

        Host.Key(KeyCode.Space, 1);
        Throw(new Vector3(0, -2, 0), 90);
        manager.changePaddleSpeedBy(9);
        Host.Key(KeyCode.RightArrow, 10);
        Assert.Equal(1.25f, Paddle.transform.position.x, 3);
        manager.changePaddleSpeedBy(-9);
        Host.Key(KeyCode.LeftArrow, 10);
        Assert.Equal(1.0f, Paddle.transform.position.x, 3);
    }

    /// <summary>
    /// Plays out one finished game in the given mode. It loads the main menu, starts a new game
    /// (answering Yes if a saved game is in the way), sets the score and records it in that mode's
    /// high-score table. The tables build up across calls, which the next test relies on.
    /// </summary>
    static void EndGameWithScore(int score, string mode)
    {
        Host.LoadFirst("mainMenu");
        Host.Frame();
        Click("NewGameButton");
        if (Screen.Contains("End the current game?")) Click("YesButton");
        Click(mode);
        Host.Frame();
        Manager.incrementScoreBy(score);
        Manager.checkForAndSaveNewHighScore();
    }

    [Fact]
    public void ThePlayerScreenShowsBothTablesAndResetsThem()
    {
        EndGameWithScore(70, "ClassicButton");
        EndGameWithScore(90, "ClassicButton");
        EndGameWithScore(40, "InfiniteButton");
        Restart("mainMenu");
        Click("OptionsButton");
        Click("PlayerButton");
        Host.Frame();
        // The classic table shows its columns one after another, two names, then two levels, then
        // the scores 90 and 70 with the best first.
        Assert.Contains("- Classic Mode -\n  Player\n  Player\n  1\n  1\n  90\n  70", Screen);
        Click("SwitchScoreModeButton");
        Assert.Contains("- Infinite Mode -", Screen);
        Assert.Contains("\n  40\n", Screen);
        // The switch button names the mode it will switch to, so it reads classic while the
        // infinite table is shown.
        Assert.Contains("SwitchScoreModeButton/Label: classic", Screen);
        Click("SwitchScoreModeButton");
        Assert.Contains("\n  90\n  70", Screen);
        Click("ResetHighScoresButton");
        // No leaves both tables as they were; Yes empties the classic and the infinite tables
        // alike.
        Click("NoButton");
        Host.Frame();
        Assert.Contains("\n  90\n  70", Screen);
        Click("ResetHighScoresButton");
        Click("YesButton");
        Host.Frame();
        Assert.DoesNotContain("90", Screen);
        Assert.Equal("", Manager.getHighScoresNamesAsString(GameManagerScript.GAMEMODE_CLASSIC));
        Assert.Equal("", Manager.getHighScoresLevelsAsString(GameManagerScript.GAMEMODE_INFINITE));
    }

    [Fact]
    public void ThePauseWindowLeadsToOptionsAndEndsTheGame()
    {
        NewGame();
        PressOK();
        Host.Key(KeyCode.Space, 1);
        Host.Key(KeyCode.Escape, 1);
        Assert.Contains("Paused", Screen);
        Assert.True(GUIManager.isPaused());
        PauseWindowScript pauseWindow = GameObject.Find("Pause(Clone)").GetComponent<PauseWindowScript>();
        // Regaining focus unpauses the pause window, and losing focus pauses it again.
        Host.Broadcast("OnApplicationFocus", true);
        Assert.False(pauseWindow.isPaused());
        Host.Broadcast("OnApplicationFocus", false);
        Assert.True(pauseWindow.isPaused());
        Click("OptionsButton");
        Click("SoundButton");
        Click("DoneButton");
        // Going through the options from the pause window leaves the game paused.
        Assert.True(GUIManager.isPaused());
        Click("BackButton");
        Assert.Contains("Paused", Screen);
        Click("EndGameButton");
        Click("NoButton");
        Assert.Contains("Paused", Screen);
        Click("ResumeButton");
        Assert.False(GUIManager.isPaused());
        Host.Key(KeyCode.Escape, 1);
        Click("EndGameButton");
        // The saved game exists until the end is confirmed; Yes deletes it, and Continue then
        // shows as disabled on the main menu.
        Assert.True(Manager.savedGameExists());
        Click("YesButton");
        Host.Frame();
        Assert.Equal("mainMenu", Application.loadedLevelName);
        Assert.False(Manager.savedGameExists());
        Assert.Contains("ContinueButton: - button disabled", Screen);
    }
}
