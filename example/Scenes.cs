// Example host, in place of the Unity editor's scenes and prefabs: it builds the scenes
// "mainMenu", "gameplay" and "scratch" in code, with the tags, names and prefab fields the scripts
// look up, for the Unity stand-in in stubs/UnityEngine. The art is placeholders made here: sprites
// and clips named after what they show. The tests build the game through this same code.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Assigned in the delegate Setup passes to Host.Build, then read when scenes are built: Brick
    /// puts powerupPrefab on every brick, and Gameplay and Scratch hand powerupGetEffectPrefab on.
    /// A scene built before that delegate has run would get null here.
    /// </summary>
    static GameObject powerupPrefab, powerupGetEffectPrefab;

    /// <summary>Empties the world, makes the objects that live across scenes, and registers the scenes.</summary>
    public static void Setup(string playerPrefsFile)
    {
        Host.Reset(playerPrefsFile);
        Host.Build(() =>
        {
            // The effect and powerup prefabs are made first because the GameManager on the next
            // line takes powerupPrefab, the same prefab the bricks get.
            powerupGetEffectPrefab = PowerupGetEffect();
            powerupPrefab = Powerup();
            Obj("GameManager", "GameManager", 0, 0).AddComponent<GameManagerScript>().powerup = powerupPrefab;
            var loading = Obj("LoadingScreen", "Untagged", 0, 0).AddComponent<LoadingScreenScript>();
            loading.loadingBackground = new Texture("black background");
            loading.loadingTexture = new Texture("loading picture");
            loading.myFont = new Font("menu font");
        });
        // Program loads a scene by one of these names. The names must also match the strings the
        // scripts compare Application.loadedLevelName against, such as "mainMenu" and "gameplay"
        // in CustomGUIManagerScript.
        Host.RegisterScene("mainMenu", MainMenu);
        Host.RegisterScene("gameplay", Gameplay);
        Host.RegisterScene("scratch", Scratch);
    }

    /// <summary>
    /// The tag matters because the scripts find these objects with FindGameObjectWithTag. The
    /// parent is set before the position, and setting transform.position sets a world position, so
    /// a child's x and y are absolute. For example, a button's caption is placed at the button's
    /// own y, not at zero.
    /// </summary>
    static GameObject Obj(string name, string tag, float x, float y, GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// A null sprite gives a renderer with no sprite, as for the powerup's Label and the paddle
    /// hardpoints. With shown false, the renderer is added disabled.
    /// </summary>
    static SpriteRenderer Art(GameObject go, string sprite, bool shown = true)
    {
        var sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = sprite == null ? null : new Sprite(sprite);
        sr.enabled = shown;
        return sr;
    }

    static TextMesh Text(GameObject go, string text)
    {
        var tm = go.AddComponent<TextMesh>();
        tm.text = text;
        return tm;
    }

    /// <summary>
    /// Only moving bodies get a Rigidbody2D: the ball, the powerup and the missiles. Walls, bricks
    /// and the paddle pieces get only a box collider.
    /// </summary>
    static void Body(GameObject go, float width, float height, bool moves)
    {
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        if (moves) go.AddComponent<Rigidbody2D>();
    }

    static AudioClip Clip(string name) { return new AudioClip(name); }

    // ---------- windows ----------

    static GameObject Window<W>(string name, string title) where W : WindowScript, new()
    {
        var w = Obj(name, "Untagged", 0, 0);
        Art(w, "window");
        w.AddComponent<W>();
        // StartLevel passes a null title, so it has no Title child. Its LevelLabel sits at the
        // same y of 3 and carries the text instead.
        if (title != null) Text(Obj("Title", "Untagged", 0, 3, w), title);
        return Host.MakePrefab(w);
    }

    static B Button<B>(GameObject window, string name, string caption) where B : ButtonScript, new()
    {
        // The tab index is the number of buttons already under the window, so buttons are numbered
        // 0, 1, 2 in the order they are made. Each one sits one unit lower than the last: the
        // first at y 2, the second at 1, the third at 0.
        int tab = window.GetComponentsInChildren<ButtonScript>().Length;
        var go = Obj(name, "Button", 0, 2 - tab, window);
        Art(go, "button");
        // ButtonScript.pressButton plays this AudioSource whenever one is present.
        go.AddComponent<AudioSource>().clip = Clip("button click");
        var b = go.AddComponent<B>();
        b.tabIndex = tab;
        // ButtonScript.refreshSprite picks among these three: disabled wins over selected, and
        // selected wins over normal.
        b.normalSprite = new Sprite("button");
        b.selectedSprite = new Sprite("> button selected");
        b.disabledSprite = new Sprite("- button disabled");
        Text(Obj("Text", "Untagged", 0, 2 - tab, go), caption);
        return b;
    }

    /// <summary>
    /// The child sits two units right of the button, at the button's y. The sprite named here is
    /// the label's starting picture, one of the pair set on the button just before the call.
    /// </summary>
    static void Label(GameObject button, string sprite) { Art(Obj("Label", "Untagged", 2, button.transform.position.y, button), sprite); }

    /// <summary>
    /// The target prefab must exist before this call. That is why MainOptions is built after Sound,
    /// Controls and Player, and why MainMenu and GameplayWindows read gui.mainOptionsWindow only
    /// after GUIManager has returned.
    /// </summary>
    static void Opens(GameObject window, string name, string caption, GameObject target)
    {
        Button<OpenWindowButtonScript>(window, name, caption).windowToOpen = target;
    }

    static CustomGUIManagerScript GUIManager()
    {
        // CustomGUIManagerScript.Awake finds the GamepadManager by this tag and finds the
        // GameManager made in Setup the same way.
        var gui = Obj("GUIManager", "GUIManager", 0, 0).AddComponent<CustomGUIManagerScript>();
        Obj("GamepadManager", "GamepadManager", 0, 0).AddComponent<GamepadManagerScript>();

        // Windows the manager opens directly are stored in its fields, because openWindow takes
        // them from there. The Sound and Controls windows stay in locals and are reached only
        // through the Options buttons.
        gui.endGameConfirmationWindow = Window<WindowScript>("EndGameConfirmation", "End the current game?");
        Button<YesEndGameButtonScript>(gui.endGameConfirmationWindow, "YesButton", "Yes");
        Button<NoEndGameButtonScript>(gui.endGameConfirmationWindow, "NoButton", "No");

        gui.resetHighScoreConfirmationWindow = Window<WindowScript>("ResetHighScoreConfirmation", "Reset the high scores?");
        Button<YesResetHighScoreButtonScript>(gui.resetHighScoreConfirmationWindow, "YesButton", "Yes");
        Button<NoResetHighScoreButtonScript>(gui.resetHighScoreConfirmationWindow, "NoButton", "No");

        var sound = Window<WindowScript>("SoundOptions", "Sound");
        var mute = Button<MuteButtonScript>(sound, "MuteButton", "Sound");
        mute.mutedSprite = new Sprite("muted");
        mute.unMutedSprite = new Sprite("unmuted");
        Label(mute.gameObject, "unmuted");
        // The two buttons share one script and differ only in the sign of the step. The paddle
        // speed buttons below follow the same pattern.
        Button<VolumeButtonScript>(sound, "VolumeDownButton", "Volume -").volumeChangeAmount = -1;
        Button<VolumeButtonScript>(sound, "VolumeUpButton", "Volume +").volumeChangeAmount = 1;
        Button<SecondaryOptionsDoneButtonScript>(sound, "DoneButton", "Done");

        var controls = Window<WindowScript>("ControlsOptions", "Controls");
        var input = Button<InputModeToggleButtonScript>(controls, "InputModeButton", "Input");
        input.keyboardSprite = new Sprite("keyboard");
        input.touchSprite = new Sprite("touch");
        Label(input.gameObject, "keyboard");
        Button<PaddleSpeedButtonScript>(controls, "SpeedDownButton", "Paddle speed -").speedChangeAmount = -1;
        Button<PaddleSpeedButtonScript>(controls, "SpeedUpButton", "Paddle speed +").speedChangeAmount = 1;
        var vibration = Button<VibrationToggleButtonScript>(controls, "VibrationButton", "Vibration");
        vibration.checkedSprite = new Sprite("checked");
        vibration.uncheckedSprite = new Sprite("unchecked");
        Label(vibration.gameObject, "checked");
        Button<RefreshGamepadButtonScript>(controls, "RefreshGamepadsButton", "Refresh gamepads");
        Button<SecondaryOptionsDoneButtonScript>(controls, "DoneButton", "Done");

        var player = gui.playerOptionsWindow = Window<WindowScript>("PlayerOptions", "Player");
        // The name field and the four high-score texts are found through their own tags. The texts
        // start empty.
        var nameField = Obj("PlayerNameInput", "PlayerNameInputField", 0, 2.5f, player).AddComponent<PlayerNameInputScript>();
        nameField.inputFieldFont = new Font("menu font");
        nameField.mySkin = new GUISkin();
        Text(Obj("HighScoresModeLabel", "HighScoresModeLabel", 0, 1.5f, player), "");
        Text(Obj("HighScoresNames", "HighScoresNamesList", -3, 0, player), "");
        Text(Obj("HighScoresLevels", "HighScoresLevelsList", 0, 0, player), "");
        Text(Obj("HighScoresValues", "HighScoresValuesList", 3, 0, player), "");
        var switchMode = Button<SwitchScoreModeButtonScript>(player, "SwitchScoreModeButton", "Switch");
        switchMode.classicModeLabelSprite = new Sprite("classic");
        switchMode.infiniteModeLabelSprite = new Sprite("infinite");
        Label(switchMode.gameObject, "infinite");
        Button<ResetHighScoresButtonScript>(player, "ResetHighScoresButton", "Reset high scores");
        Button<SecondaryOptionsDoneButtonScript>(player, "DoneButton", "Done");

        // Options is built last in GUIManager because each of its Opens buttons needs its finished
        // target window.
        var options = gui.mainOptionsWindow = Window<WindowScript>("MainOptions", "Options");
        Opens(options, "SoundButton", "Sound", sound);
        Opens(options, "ControlsButton", "Controls", controls);
        Opens(options, "PlayerButton", "Player", player);
        Button<OptionsBackButtonScript>(options, "BackButton", "Back");
        return gui;
    }

    static void MainMenu()
    {
        // GUIManager runs first so that gui.mainOptionsWindow is set before the Options button
        // below reads it.
        var gui = GUIManager();
        gui.gameTypeSelectorWindow = Window<WindowScript>("GameTypeSelector", "Game type");
        Button<SelectClassicGameModeButtonScript>(gui.gameTypeSelectorWindow, "ClassicButton", "Classic");
        Button<SelectInfiniteGameModeButtonScript>(gui.gameTypeSelectorWindow, "InfiniteButton", "Infinite");

        var menu = gui.mainMenuWindow = Window<WindowScript>("MainMenu", "Main menu");
        Button<ContinueGameButtonScript>(menu, "ContinueButton", "Continue");
        Button<NewGameButtonScript>(menu, "NewGameButton", "New Game");
        Opens(menu, "OptionsButton", "Options", gui.mainOptionsWindow);
        Button<WindowsExitButtonScript>(menu, "ExitButton", "Exit");
    }

    // ---------- gameplay ----------

    static GameObject PowerupGetEffect()
    {
        var effect = Obj("PowerupGetEffect", "PowerupGetEffect", 0, 0);
        var script = effect.AddComponent<PowerupGetEffectScript>();
        // Each material is named after its colour and given that colour as RGB: (0, 0, 1) is blue
        // and (1, 1, 0) is yellow.
        script.blueMaterial = new Material("blue") { color = new Color(0, 0, 1) };
        script.yellowMaterial = new Material("yellow") { color = new Color(1, 1, 0) };
        Text(Obj("Label", "Untagged", 0, 0, effect), "");
        Art(Obj("Background", "Untagged", 0, 0, effect), "# powerup effect");
        return Host.MakePrefab(effect);
    }

    static GameObject Powerup()
    {
        var p = Obj("Powerup", "Powerup", 0, 0);
        Art(p, "? powerup");
        Body(p, 0.8f, 0.4f, true);
        var script = p.AddComponent<PowerupScript>();
        script.spriteLabelBomb = new Sprite("Bomb");
        script.spriteLabelCatch = new Sprite("Catch");
        script.spriteLabelFlip = new Sprite("Flip");
        script.spriteLabelGun = new Sprite("Gun");
        script.spriteLabelLaser = new Sprite("Laser");
        script.spriteLabelLife = new Sprite("Life");
        script.spriteLabelLong = new Sprite("Long");
        script.spriteLabelMulti = new Sprite("Multi");
        script.spriteLabelSlow = new Sprite("Slow");
        script.spriteLabelWrap = new Sprite("Wrap");
        // The powerup's label sits 1.5 to the right with no sprite, next to the ten label sprites
        // the script holds.
        Art(Obj("Label", "Untagged", 1.5f, 0, p), null);
        return Host.MakePrefab(p);
    }

    static GameObject Brick(BrickScript.eBrickType type, string sprite)
    {
        // The object name is "Brick" plus the sprite name, for example "Brick1" or "BrickM".
        var b = Obj("Brick" + sprite, "Brick", 0, 0);
        Art(b, sprite);
        Body(b, 1.8f, 0.8f, false);
        var script = b.AddComponent<BrickScript>();
        script.brickType = type;
        // BrickScript.updateSprite indexes these arrays with (int)brickType. BrickL1 to BrickL4
        // are 0 to 3, so an L3 brick hit once becomes L2 and shows "2" or "C". MetalBrick is 4,
        // which is past the end of both arrays, so its sprite is never changed.
        script.levelSprites = new[] { new Sprite("1"), new Sprite("2"), new Sprite("3"), new Sprite("4") };
        script.powerupLevelSprites = new[] { new Sprite("A"), new Sprite("B"), new Sprite("C"), new Sprite("D") };
        script.powerup = powerupPrefab;
        return Host.MakePrefab(b);
    }

    static GameObject Missile(string name, string tag, string sprite)
    {
        var m = Obj(name, tag, 0, 0);
        Art(m, sprite);
        Body(m, 0.15f, 0.5f, true);
        // The laser beam and the bullet share this size and LaserBeamScript. They differ only in
        // name, tag and sprite.
        m.AddComponent<LaserBeamScript>();
        return Host.MakePrefab(m);
    }

    static GameObject GameplayWindows(CustomGUIManagerScript gui)
    {
        // Must run after GUIManager, since the pause window's buttons use gui.mainOptionsWindow
        // and gui.endGameConfirmationWindow. The tag set here replaces the "Untagged" that Obj
        // gave it.
        var start = gui.startLevelWindow = Window<StartLevelWindowScript>("StartLevel", null);
        start.tag = "LevelDialog";
        // The text starts as "Level". CustomGUIManagerScript.goToStartLevelWindow replaces it
        // through setLevelLabelText, for example with "Level 3".
        Text(Obj("LevelLabel", "LevelDialogText", 0, 3, start), "Level");
        Button<LevelOKButtonScript>(start, "OKButton", "OK");

        gui.tryAgainWindow = Window<WindowScript>("TryAgain", "Ball lost!");
        Button<UnpauseButtonScript>(gui.tryAgainWindow, "TryAgainButton", "Try again");

        var pause = gui.pauseWindow = Window<PauseWindowScript>("Pause", "Paused");
        Button<UnpauseButtonScript>(pause, "ResumeButton", "Resume");
        Opens(pause, "OptionsButton", "Options", gui.mainOptionsWindow);
        Opens(pause, "EndGameButton", "End game", gui.endGameConfirmationWindow);

        var over = gui.gameOverWindow = Window<WindowScript>("GameOver", "Game over");
        // Both texts start empty. showGameOverWindow finds them by these names and fills in the
        // score, plus the high-score line only for a place above 0.
        Text(Obj("ScoreText", "Untagged", 0, 2.5f, over), "");
        Text(Obj("HighScoreText", "Untagged", 0, 2, over), "");
        Button<YesEndGameButtonScript>(over, "OKButton", "Main menu");
        return start;
    }

    static void Gameplay()
    {
        var gui = GUIManager();
        GameplayWindows(gui);
        Obj("TouchControlHandler", "TouchControlHandler", 0, 0).AddComponent<TouchControlScript>();

        // The side walls are 0.5 wide and 17 tall at x = ±6.75, so their inner edges are at ±6.5.
        // The top wall's lower edge is at 7.25. All three are tagged Barrier, which BallScript
        // bounces off. There is no bottom wall, because BallScript kills the ball below y -8.
        Body(Obj("LeftWall", "Barrier", -6.75f, 0), 0.5f, 17, false);
        Body(Obj("RightWall", "Barrier", 6.75f, 0), 0.5f, 17, false);
        Body(Obj("TopWall", "Barrier", 0, 7.5f), 15, 0.5f, false);

        // The arrow and the ball are made in the scene, then passed through Host.MakePrefab for
        // PaddleParentScript.
        var arrow = Obj("LaunchArrow", "Untagged", 0, 0);
        Art(arrow, "^ launch arrow");
        var ball = Obj("Ball", "Ball", 0, 0);
        Art(ball, "o ball");
        Body(ball, 0.3f, 0.3f, true);
        var ballScript = ball.AddComponent<BallScript>();
        ballScript.normalSprite = new Sprite("o ball");
        ballScript.bombSprite = new Sprite("* bomb ball");

        var paddle = Obj("Paddle", "Paddle", 0, PaddleParentScript.paddleYPosition);
        paddle.AddComponent<AudioSource>();
        // BallScript matches the tags RegularPaddle and LongPaddle and reads PaddleParentScript
        // from other.transform.parent, so these pieces must stay direct children of Paddle.
        var regular = Obj("RegularPaddle", "RegularPaddle", 0, PaddleParentScript.paddleYPosition, paddle);
        Art(regular, "= paddle");
        Body(regular, 2.9f, 0.4f, false);
        var longPaddle = Obj("LongPaddle", "LongPaddle", 0, PaddleParentScript.paddleYPosition, paddle);
        // The long paddle starts hidden and with its collider disabled, so only the regular paddle
        // can be hit at first.
        Art(longPaddle, "= long paddle", false);
        Body(longPaddle, 4.1f, 0.4f, false);
        longPaddle.GetComponent<BoxCollider2D>().enabled = false;
        // The hardpoints sit 0.3 above the paddle with no sprite and start hidden. The two
        // hardpoint sprites are set on the script below.
        Art(Obj("PaddleHardpoints", "PaddleHardpoints", 0, PaddleParentScript.paddleYPosition + 0.3f, paddle), null, false);
        var p = paddle.AddComponent<PaddleParentScript>();
        p.launchArrow = Host.MakePrefab(arrow);
        p.ball = Host.MakePrefab(ball);
        p.laserBeam = Missile("LaserBeam", "LaserBeam", "! laser beam");
        p.bullet = Missile("Bullet", "Bullet", "| bullet");
        p.powerupGetEffect = powerupGetEffectPrefab;
        p.bulletHardpointSprite = new Sprite("gun hardpoints");
        p.laserHardpointSprite = new Sprite("laser hardpoints");
        p.paddleCatchBall = Clip("catch");
        p.paddleShootLaserSounds = new[] { Clip("laser shot 1"), Clip("laser shot 2") };
        p.paddleShootMissile = Clip("missile shot");
        p.gameOverSound = Clip("game over");
        p.lifeLostSound = Clip("life lost");
        p.powerupSound = Clip("powerup");
        p.levelCompleteSound = Clip("level complete");

        // BallScript finds the Mason by its tag and calls getAdjacentBricks on it for bomb hits.
        var mason = Obj("Mason", "Mason", -5.55f, 6.3f).AddComponent<MasonScript>();
        mason.brickL1 = Brick(BrickScript.eBrickType.BrickL1, "1");
        mason.brickL2 = Brick(BrickScript.eBrickType.BrickL2, "2");
        mason.brickL3 = Brick(BrickScript.eBrickType.BrickL3, "3");
        mason.brickL4 = Brick(BrickScript.eBrickType.BrickL4, "4");
        mason.metalBrick = Brick(BrickScript.eBrickType.MetalBrick, "M");

        var lives = Obj("LivesGUI", "LivesGUI", -8, -7.6f);
        Text(lives, "Lives");
        lives.AddComponent<LiveGUIScript>();
        Text(Obj("LabelX", "Untagged", -7.5f, -7.6f, lives), "x");
        // The lives count starts as the text "3".
        Text(Obj("LabelLives", "Untagged", -7, -7.6f, lives), "3");

        var bullets = Obj("BulletGUI", "BulletGUI", 6, -7.6f).AddComponent<BulletIconGUIScript>();
        // Three icons, at x 6, 6.5 and 7, all start hidden. BulletIconGUIScript.setBulletCount
        // shows the first n of them, so 2 shows icons 0 and 1 and hides icon 2.
        bullets.bulletIcons = new GameObject[3];
        for (int i = 0; i < 3; i++) { bullets.bulletIcons[i] = Obj("BulletIcon" + i, "Untagged", 6 + i * 0.5f, -7.6f, bullets.gameObject); Art(bullets.bulletIcons[i], "| bullet icon", false); }

        var levelScore = Obj("LevelScoreGUI", "LevelScoreGUI", 0, 7.9f);
        levelScore.AddComponent<LevelScoreGUIScript>();
        Text(Obj("CaptionLevel", "Untagged", -2, 7.9f, levelScore), "Level");
        // The level and score values start empty. Only the captions carry text.
        Text(Obj("LabelLevel", "Untagged", -1, 7.9f, levelScore), "");
        Text(Obj("CaptionScore", "Untagged", 1, 7.9f, levelScore), "Score");
        Text(Obj("LabelScore", "Untagged", 2, 7.9f, levelScore), "");
    }

    // ---------- the throwaway scripts ----------

    static void Scratch()
    {
        // This scene has a GamepadManager but no GUIManager. The powerup tester takes the effect
        // prefab made in Setup.
        Obj("GamepadManager", "GamepadManager", 0, 0).AddComponent<GamepadManagerScript>();
        var mover = Obj("ThrowawayThisCode", "Untagged", 0, -6);
        Art(mover, "T throwaway paddle");
        mover.AddComponent<ThrowawayThisCode>();
        Obj("ThrowAwayPowerupTester", "Untagged", 0, 0).AddComponent<ThrowAwayPowerupTester>().powerupGetEffect = powerupGetEffectPrefab;
        Obj("ThrowawayBrickGenTest", "Untagged", 0, 0).AddComponent<ThrowawayBrickGenTest>();
        Obj("ThrowawayInputRemapTest", "Untagged", 0, 0).AddComponent<ThrowawayInputRemapTest>();
    }
}
