/*
 * Checks the game's scripts end to end through the stub engine. Each test builds a fresh scene in
 * the constructor, which xUnit runs once per test, then presses GUIManager's buttons and advances
 * frames by hand. The preferences file is deleted first so the best score starts at zero. Tests
 * run one at a time because the engine's object lists and each manager's instance are static and
 * shared. The angles below rest on a held button turning the player 2 degrees per frame.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    GUIManager gui;
    GameObject player;

    public GameTests()
    {
        File.Delete("PlayerPrefs.txt");
        GameScene.Load();
        gui = GUIManager.instance;
        player = gui.player;
    }

    /// <summary>
    /// Runs one frame after Play so that Start and Update take effect before a test looks.
    /// </summary>
    void Play()
    {
        gui.Button_Play_HomeScreen();
        Engine.RunFrames(1);
    }

    // Holds Left (frames > 0) or Right (frames < 0), as the example's left N and right N do.
    void Hold(int frames)
    {
        if (frames > 0) gui.Button_Left_Down(); else gui.Button_Right_Down();
        Engine.RunFrames(System.Math.Abs(frames));
        // Both buttons are released, whichever one was held. The extra frame lets the scripts see
        // the release, and it turns nothing.
        gui.Button_Left_Up();
        gui.Button_Right_Up();
        Engine.RunFrames(1);
    }

    float Angle => player.transform.eulerAngles.z;
    string Gameplay => gui.text_Score_Gameplay.text + " " + gui.text_FrontFlip_Gameplay.text + " " + gui.text_BackFlip_Gameplay.text;
    int ButtonSounds => SoundManager.instance.audioSource_2.timesPlayed;

    [Fact]
    public void StartsOnTheHomeScreen()
    {
        Assert.True(GameManager.instance && GUIManager.instance && DataManager.instance && SoundManager.instance);
        Assert.Equal(GameManager.GameState.HomeScreen, GameManager.instance.gameState);
        Assert.True(gui.UIHomeScreen.activeSelf);
        Assert.False(gui.UIGameplay.activeSelf || gui.UIPauseScreen.activeSelf || gui.UILevelFailed.activeSelf || player.activeSelf);
    }

    [Fact]
    public void PlayStartsARunAndHidesTheHints()
    {
        int sounds = ButtonSounds;
        Play();
        Assert.Equal(sounds + 1, ButtonSounds);
        Assert.Equal(GameManager.GameState.Gameplay, GameManager.instance.gameState);
        Assert.True(gui.UIGameplay.activeSelf && player.activeSelf && !gui.UIHomeScreen.activeSelf);
        Assert.Equal(gui.Spawnpoint_Player.transform.position, player.transform.position);
        Assert.Equal("0 0 0", Gameplay);
        Assert.True(gui.text_Left_Gameplay.gameObject.activeSelf && gui.text_Right_Gameplay.gameObject.activeSelf);
        Engine.RunFrames(2 * Engine.framesPerSecond);
        Assert.False(gui.text_Left_Gameplay.gameObject.activeSelf || gui.text_Right_Gameplay.gameObject.activeSelf);
    }

    [Fact]
    public void HeldButtonsTurnThePlayer()
    {
        Play();
        gui.Button_Left_Down();
        Engine.RunFrames(10);
        // Ten frames held left give 20 degrees, and the five frames right in Hold(-5) take 10
        // back.
        Assert.Equal(20, Angle);
        Assert.Equal(1, player.GetComponent<Animator>().GetInteger("State"));
        gui.Button_Left_Up();
        Engine.RunFrames(1);
        Assert.Equal(0, player.GetComponent<Animator>().GetInteger("State"));
        Hold(-5);
        Assert.Equal(10, Angle);
    }

    [Fact]
    public void FullTurnsScoreFlips()
    {
        Play();
        for (int i = 0; i < 3; i++)
        {
            // Each swing of 20 degrees each way never completes a turn, so it scores nothing.
            Hold(-10);
            Hold(10);
        }
        Assert.Equal("0", gui.text_Score_Gameplay.text);
        // 180 frames right make 360 degrees, one front flip worth 100. The same hold to the left
        // below is a back flip.
        Hold(-180);
        Assert.Equal("100 1 0", Gameplay);
        Hold(180);
        Assert.Equal("200 1 1", Gameplay);
    }

    [Theory]
    [InlineData(24, true)]
    [InlineData(-24, true)]
    [InlineData(25, false)]
    [InlineData(-25, false)]
    public void LandingWithinFiftyDegreesOfUprightIsSafe(int frames, bool safe)
    {
        Play();
        Hold(-180);
        Hold(frames);
        int jumps = SoundManager.instance.audioSource_3.timesPlayed;
        GameScene.Land();
        Assert.Equal(1, GameScene.trampoline.GetComponent<Animator>().GetInteger("State"));
        GameScene.trampoline.SendMessage("EventTrampoline");
        Assert.Equal(0, GameScene.trampoline.GetComponent<Animator>().GetInteger("State"));
        Assert.Equal(safe ? jumps + 1 : jumps, SoundManager.instance.audioSource_3.timesPlayed);
        Assert.Equal(safe ? GameManager.GameState.Gameplay : GameManager.GameState.LevelFailed, GameManager.instance.gameState);
        // A failed landing puts the body to sleep, and the next lines show that this stops
        // turning.
        Assert.Equal(!safe, player.GetComponent<Rigidbody2D>().IsSleeping());
        if (safe)
            return;
        float angle = Angle;
        Hold(30);
        Assert.Equal(angle, Angle);
        Assert.False(gui.UILevelFailed.activeSelf);
        // The level-failed screen appears only after a further second.
        Engine.RunFrames(Engine.framesPerSecond);
        Assert.True(gui.UILevelFailed.activeSelf);
        Assert.Equal("100 1 0", gui.text_Score_LevelFailed.text + " " + gui.text_FrontFlip_LevelFailed.text + " " + gui.text_BackFlip_LevelFailed.text);
    }

    [Fact]
    public void PauseStopsTurning()
    {
        Play();
        gui.Display_PauseScreen();
        Hold(10);
        Assert.Equal(GameManager.GameState.GamePauseScreen, GameManager.instance.gameState);
        Assert.True(gui.UIPauseScreen.activeSelf && !gui.UIGameplay.activeSelf);
        Assert.Equal(0, Angle);
    }

    [Fact]
    public void HomeHidesThePlayer()
    {
        Play();
        int sounds = ButtonSounds;
        gui.Display_HomeScreen();
        Assert.Equal(sounds + 1, ButtonSounds);
        Assert.True(gui.UIHomeScreen.activeSelf && !gui.UIGameplay.activeSelf && !player.activeSelf);
    }

    [Fact]
    public void RestartClearsTheLastRun()
    {
        Play();
        Hold(-180);
        // Leaves the player at 120 degrees so the landing fails, with Left still held when Restart
        // comes.
        Hold(60);
        GameScene.Land();
        gui.Button_Left_Down();
        Engine.RunFrames(Engine.framesPerSecond);
        int sounds = ButtonSounds;
        gui.Restart();
        Engine.RunFrames(1);
        Assert.Equal(sounds + 1, ButtonSounds);
        Assert.Equal("0 0 0", Gameplay);
        Assert.False(player.GetComponent<Rigidbody2D>().IsSleeping());
        Assert.Equal(0, Angle);
        // 240 degrees to the right is not a full turn, so the score stays 0. The landing that
        // follows fails at 120 degrees.
        Hold(-120);
        Assert.Equal("0", gui.text_Score_Gameplay.text);
        GameScene.Land();
        gui.Restart();
        // A second later the state is still Gameplay, so the failed landing before Restart does
        // not end the new run.
        Engine.RunFrames(Engine.framesPerSecond);
        Assert.Equal(GameManager.GameState.Gameplay, GameManager.instance.gameState);
    }

    [Fact]
    public void BestScoreIsRaisedSavedAndLoaded()
    {
        Play();
        Hold(-180);
        Hold(-180);
        Hold(60);
        GameScene.Land();
        Engine.RunFrames(Engine.framesPerSecond);
        // After two front flips and a failed landing at 120 degrees, the best score is 200 one
        // second later.
        Assert.Equal(200, gui.highest_Score);
        gui.Restart();
        Engine.RunFrames(1);
        Hold(-180);
        Hold(60);
        GameScene.Land();
        Engine.RunFrames(Engine.framesPerSecond);
        Assert.Equal(200, gui.highest_Score);
        GameScene.Load();
        // Reloading the scene reads 200 back from the preferences file, which the constructor
        // deleted only before the test began.
        Assert.Equal(200, GUIManager.instance.highest_Score);
    }

    [Fact]
    public void OnlyTheFirstSoundManagerStays()
    {
        SoundManager first = SoundManager.instance;
        GameScene.Load();
        // After the reload the first manager's object is still present. A second SoundManager
        // added afterwards has its object removed while it is being added, which leaves the first
        // as the instance.
        SoundManager copy = new GameObject("SoundManager").AddComponent<SoundManager>();
        Assert.Same(first, SoundManager.instance);
        Assert.True(first.gameObject);
        Assert.False(copy.gameObject);
    }
}
