/*
 * Checks the menus, HUD, audio and UIManager from a freshly booted main menu, driving them with
 * click, key and set commands through GameTest. Panels are found by their prefab clone names and
 * by the canvas they are parented to, scenes through SceneManager, and mixer levels in decibels
 * through the Mixer helper. Tests that need a match call StartMatch first, and several check that
 * Time.timeScale returns to 1 after leaving a paused state.
 */
using System;
using System.IO;
using Beans.Audio;
using Beans.GUI;
using Beans.GUI.Panels;
using Beans.GUI.Panels.InGame;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static float Mixer(string name)
    {
        // Gives the exposed mixer parameter's value in decibels through GetFloat's out argument.
        AudioController.Instance.globalAudioMixer.GetFloat(name, out var dB);
        return dB;
    }

    [Fact]
    public void BootOpensMainMenuAndRotatesMenuMusic()
    {
        Assert.Equal("Background", Find("MainMenu(Clone)").transform.parent.name);
        var bgm = AudioController.Instance.BGMPlayer;
        // Menu music starts between 1.9 and 2.1 s after boot with a clip from
        // MainMenuBGMLoop_List, stops by 3.1 s and plays again by 3.6 s.
        Engine.Run(1.9f);
        Assert.False(bgm.isPlaying);
        Engine.Run(0.2f);
        Assert.True(bgm.isPlaying);
        Assert.Contains(bgm.clip, AudioController.Instance.MainMenuBGMLoop_List);
        Engine.Run(1f);
        Assert.False(bgm.isPlaying);
        Engine.Run(0.5f);
        Assert.True(bgm.isPlaying);
    }

    [Fact]
    public void StartLoadsTheGameWithHudAndOneBattleTrack()
    {
        // Credits are opened first so the test also checks that Start closes that popup along with
        // the main menu.
        Do("click Button_Credits");
        Do("click Button_Start");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.Null(Find("MainMenu(Clone)"));
        Assert.Null(Find("CreditsMenu(Clone)"));
        Assert.Equal("Background", Find("InGameHUD(Clone)").transform.parent.name);
        var bgm = AudioController.Instance.BGMPlayer;
        // The battle track is not looped: it still plays at 0.9 s and has stopped by 1.1 s.
        Assert.StartsWith("Battle", bgm.clip.name);
        Assert.False(bgm.loop);
        Engine.Run(0.9f);
        Assert.True(bgm.isPlaying);
        Engine.Run(0.2f);
        Assert.False(bgm.isPlaying);
    }

    [Fact]
    public void CreditsOpenOnPopUpAndCloseByBackOrEscape()
    {
        Do("click Button_Credits");
        // Credits open on the PopUp canvas and close with either Back or Escape, leaving the main
        // menu in place.
        Assert.Equal("PopUp", Find("CreditsMenu(Clone)").transform.parent.name);
        Do("click Button_Back");
        Assert.Null(Find("CreditsMenu(Clone)"));
        Do("click Button_Credits");
        Do("key Escape");
        Assert.Null(Find("CreditsMenu(Clone)"));
        Assert.NotNull(Find("MainMenu(Clone)"));
    }

    [Fact]
    public void SettingsReadAndWriteTheMixerAndTheScreen()
    {
        // The volume is set before the menu opens, so the sliders must read the mixer on opening:
        // 1 for BGM at 0 dB and 0.5 for SFX.
        AudioController.Instance.SetVolume("SFXVolume", 0.5f);
        Do("click Button_Settings");
        var bgm = Get<Slider>("Slider_BGMVolume");
        var sfx = Get<Slider>("Slider_SFXVolume");
        Assert.Equal(1, bgm.value, 3);
        Assert.Equal(0.5f, sfx.value, 3);
        Assert.Equal(0, Mixer("BGMVolume"), 3);

        Do("set Slider_BGMVolume 0.5");
        Do("set Slider_SFXVolume 0");
        // A slider value v maps to 20·log10(v) dB, so 0.5 gives about -6.02, while 0 gives the -80
        // dB floor instead of minus infinity.
        Assert.Equal(-6.02f, Mixer("BGMVolume"), 2);
        Assert.Equal(-80, Mixer("SFXVolume"), 3);

        Do("set Toggle_FullScreen 1");
        Assert.True(Screen.fullScreen);
        // Dropdown indices 0, 1 and 2 give 1280×720, 1920×1080 and 2560×1440, each applied with
        // the toggle's current full-screen state.
        Do("set Dropdown_Resolution 2");
        Assert.Equal((2560, 1440, true), (Screen.width, Screen.height, Screen.fullScreen));
        Do("set Toggle_FullScreen 0");
        Do("set Dropdown_Resolution 1");
        Assert.Equal((1920, 1080, false), (Screen.width, Screen.height, Screen.fullScreen));
        Do("set Dropdown_Resolution 0");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));

        Do("key Escape");
        Assert.Null(Find("SettingsMenu(Clone)"));
        Assert.NotNull(Find("MainMenu(Clone)"));
    }

    [Fact]
    public void QuitEndsTheApplicationAndEscapeKeepsTheMainMenu()
    {
        var quit = false;
        // Escape on the main menu neither closes it nor quits; only the Quit button raises
        // Application.quitting.
        Application.quitting += () => quit = true;
        Do("key Escape");
        Assert.NotNull(Find("MainMenu(Clone)"));
        Assert.False(quit);
        Do("click Button_Quit");
        Assert.True(quit);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        StartMatch();
        Do("key Escape");
        Assert.NotNull(Find("PauseMenu(Clone)"));
        // Pausing sets timeScale to 0, so holding the axis for 0.5 s leaves Player1's x unchanged.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("InGameHUD(Clone)"));
        var x = P1.transform.position.x;
        Do("axis Horizontal 1");
        Engine.Run(0.5f);
        Assert.Equal(x, P1.transform.position.x);

        // Escape and the Resume button each close the pause menu and set timeScale back to 1.
        Do("key Escape");
        Assert.Null(Find("PauseMenu(Clone)"));
        Assert.Equal(1, Time.timeScale);
        Do("key Escape");
        Do("click Button_Resume");
        Assert.Null(Find("PauseMenu(Clone)"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseMenuOpensSettingsRetriesAndQuits()
    {
        StartMatch();
        var player = Find("Player1");
        Do("key Escape");
        Do("click Button_Settings");
        Assert.NotNull(Find("SettingsMenu(Clone)"));
        // Escape in settings opened from pause closes only the settings, leaving the pause menu
        // open.
        Do("key Escape");
        Assert.Null(Find("SettingsMenu(Clone)"));
        Assert.NotNull(Find("PauseMenu(Clone)"));

        Do("click Button_Retry");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        // Retry reloads GameScene, shown by Player1 being a new object, and clears the pause.
        Assert.NotSame(player, Find("Player1"));
        Assert.Null(Find("PauseMenu(Clone)"));
        Assert.Equal(1, Time.timeScale);

        Do("key Escape");
        Do("click Button_Quit");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("MainMenu(Clone)"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void HudShowsScoresTimerHeartsAndRespawnTimes()
    {
        StartMatch();
        // Values are written directly; after 0.12 s the timer reads "10" from 10.38 s left and is
        // not red, after 0.72 s it reads "9" and is red.
        P1.goal = 25;
        P2.goal = -5;
        Get<InGameTimer>("Timer").timeleft = 10.5f;
        Get<Resurrection>("Resurrection").p1 = 2.7f;
        Engine.Run(0.12f);
        Assert.Equal("25", Get<TMP_Text>("Text_P1Score").text);
        Assert.Equal("-5", Get<TMP_Text>("Text_P2Score").text);
        var timer = Get<TMP_Text>("Text_Timer");
        Assert.Equal("10", timer.text);
        Assert.NotEqual(Color.red, timer.color);
        Engine.Run(0.6f);
        Assert.Equal("9", timer.text);
        Assert.Equal(Color.red, timer.color);
        Assert.Equal("2", Get<TMP_Text>("Text_P1Respawn").text);
        Assert.Equal("", Get<TMP_Text>("Text_P2Respawn").text);

        var hearts = Get<HealthDisplay>("Hearts_P2");
        Assert.Same(Find("Player2"), hearts.PlayerObject);
        Assert.All(hearts.Hearts, h => Assert.Equal("HeartFull", h.sprite.name));
        // With 2 hp the third heart shows empty; OnViewUpdate is called directly to redraw the
        // hearts.
        hearts.PlayerHealthPoint.currenthp = 2;
        hearts.OnViewUpdate();
        Assert.Equal(new[] { "HeartFull", "HeartFull", "HeartEmpty" }, Array.ConvertAll(hearts.Hearts, h => h.sprite.name));
    }

    [Theory]
    [InlineData(20, 10, "Player1Wins")]
    [InlineData(10, 20, "Player2Wins")]
    [InlineData(10, 10, "Draw")]
    public void TimeRunningOutEndsTheMatchWithTheWinner(int goal1, int goal2, string winner)
    {
        StartMatch();
        P1.goal = goal1;
        P2.goal = goal2;
        // With 0.05 s left, a 0.1 s run ends the match: the game-over popup opens, timeScale drops
        // to 0 and the higher score wins, equal scores giving Draw.
        Get<InGameTimer>("Timer").timeleft = 0.05f;
        Engine.Run(0.1f);
        Assert.Equal("PopUp", Find("GameOverMenu(Clone)").transform.parent.name);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(winner, Get<Image>("Image_winnerIs").sprite.name);
        Engine.Run(1);
        // A further second must not open a second game-over menu. UnityEngine.Object is written in
        // full because using System makes a plain Object ambiguous.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GameOverMenu>());
    }

    [Fact]
    public void GameOverRetriesOrQuits()
    {
        StartMatch();
        Get<InGameTimer>("Timer").timeleft = 0;
        Engine.Run(0.1f);
        Do("click Button_Retry");
        Assert.Null(Find("GameOverMenu(Clone)"));
        // Retry restarts the timer at 90 s with timeScale 1; Quit returns to MainMenu, also with
        // timeScale 1.
        Assert.Equal(90, Get<InGameTimer>("Timer").timeleft, 0);
        Assert.Equal(1, Time.timeScale);
        Get<InGameTimer>("Timer").timeleft = 0;
        Engine.Run(0.1f);
        Do("click Button_Quit");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelPanelsLeadToTheirScenes()
    {
        StartMatch();
        // Open takes the panel name; a 0 s run steps one frame before the panel's button is
        // clicked.
        UIManager.Instance.Open("LevelFailed");
        Engine.Run(0);
        var player = Find("Player1");
        Do("click Button_Retry");
        Assert.NotSame(player, Find("Player1"));
        Assert.Null(Find("LevelFailed(Clone)"));

        UIManager.Instance.Open("LevelPassed");
        Engine.Run(0);
        Do("click Button_NextLevel");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OpeningAnUnknownPanelWarns()
    {
        // Debug output in these stubs goes to Console.Error, so swapping it captures the warning;
        // the finally block restores it even if the assertion fails.
        var log = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(log);
        try
        {
            Assert.Throws<ArgumentException>(() => UIManager.Instance.Open("NoSuchPanel"));
        }
        finally
        {
            Console.SetError(stderr);
        }
        Assert.Contains("UI:NoSuchPanel not found", log.ToString());
    }

    [Fact]
    public void SoundPlaysEffectsAndMusicAndConvertsVolume()
    {
        var audio = AudioController.Instance;
        // A sound effect plays by name from SFXDictionary and is over within 0.3 s; music played
        // with loop true still plays after 3 s.
        audio.PlaySFX("Click");
        Assert.Equal("Click", audio.SFXDictionary["Click"].name);
        Assert.True(audio.SFXPlayer.isPlaying);
        Engine.Run(0.3f);
        Assert.False(audio.SFXPlayer.isPlaying);

        audio.PlayBGM("Battle2", true);
        Engine.Run(3);
        Assert.True(audio.BGMPlayer.isPlaying);
        Assert.Equal("Battle2", audio.BGMPlayer.clip.name);

        // floatToVolumedB maps 0 to -80 and 1 to 0 dB; GetVolumePercentage reverses it, giving
        // 0.25 back, and gives 0 for an unknown parameter.
        Assert.Equal(-80, AudioController.floatToVolumedB(0), 3);
        Assert.Equal(0, AudioController.floatToVolumedB(1), 3);
        audio.SetVolume("BGMVolume", 0.25f);
        Assert.Equal(0.25f, audio.GetVolumePercentage("BGMVolume"), 3);
        Assert.Equal(0, audio.GetVolumePercentage("NoSuchParameter"));
    }

    [Fact]
    public void ALaterUIManagerDestroysItselfAndTheFirstSurvivesSceneLoads()
    {
        var first = UIManager.Instance;
        // Builds a second root with the three canvas children before adding UIManager; after a
        // scene load the first manager is still Instance, the copy is gone and UIRoot remains.
        var copy = new GameObject("UIRoot2");
        foreach (var canvas in new[] { "Background", "Normal", "PopUp" })
        {
            new GameObject(canvas).transform.parent = copy.transform;
        }
        copy.AddComponent<UIManager>();
        Do("click Button_Start");
        Assert.Same(first, UIManager.Instance);
        Assert.Null(Find("UIRoot2"));
        Assert.True(Find("UIRoot"));
    }
}
