/*
 * Checks the start scene's buttons, panels and settings toggles, then the settings and music
 * handlers inside the dungeon, reading results from PlayerPrefs, scene names and audio sources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartSceneTests
{
    [Fact]
    public void StartClearsSettingsStoresDefaultBindingsAndLoadsSpecialities()
    {
        Scene.Load("StartScene");
        // Coins are set after Load, so clearing it must come from the start button.
        PlayerPrefs.SetInt("Coins", 7);
        Scene.Run(1);
        Program.Execute("click Instruction1 start");
        Scene.Run(1);
        Assert.False(PlayerPrefs.HasKey("Coins"));
        Assert.Equal("W", PlayerPrefs.GetString("moveUp"));
        Assert.Equal("S", PlayerPrefs.GetString("moveDown"));
        Assert.Equal("A", PlayerPrefs.GetString("moveLeft"));
        Assert.Equal("D", PlayerPrefs.GetString("moveRight"));
        Assert.Equal("UpArrow", PlayerPrefs.GetString("shootUp"));
        Assert.Equal("RightArrow", PlayerPrefs.GetString("shootRight"));
        // Start stores its own defaults, including mouseShooting "true" over the "false" Load
        // wrote.
        Assert.Equal("true", PlayerPrefs.GetString("mouseShooting"));
        Assert.Equal("Specialities", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PanelsStepForwardAndBackAndAClickPlaysTheClickSound()
    {
        Scene.Load("StartScene");
        Scene.Run(1);
        // Each button hides its panel and shows the next; going back returns to the first.
        Program.Execute("click Instruction1 goToFirstOrSecondInstruction");
        Assert.Null(GameObject.Find("Instruction1"));
        Program.Execute("click Instruction2 goToSecondOrThirdInstruction");
        Assert.NotNull(GameObject.Find("Instruction3"));
        Assert.Null(GameObject.Find("Instruction2"));
        Scene.Run(1, KeyCode.Mouse0);
        Assert.True(Scene.Sound("click").isPlaying);
        Program.Execute("click Instruction3 goBackToMainMenu");
        Scene.Run(1);
        Assert.NotNull(GameObject.Find("Instruction1"));
        Assert.Null(GameObject.Find("Instruction3"));
    }

    [Fact]
    public void TogglesShowTheStoredSettingsAndTheHandlersStoreAndMute()
    {
        Scene.Load("StartScene", keyboardShooting: false);
        // Load with keyboard shooting off stores mouseShooting "true"; even with enableSounds
        // "true" the sounds toggle shows off.
        PlayerPrefs.SetString("enableMusic", "false");
        PlayerPrefs.SetString("enableSounds", "true");
        Scene.Run(1);
        Assert.True(Scene.Get<Toggle>("MouseShootingToggle").isOn);
        Assert.False(Scene.Get<Toggle>("KeyboardShootingToggle").isOn);
        Assert.False(Scene.Get<Toggle>("MusicToggle").isOn);
        Assert.False(Scene.Get<Toggle>("SoundsToggle").isOn);

        Scene.Dungeon();
        // Each shooting handler stores the opposite of its name's mode: mouse with true stores
        // "false", keyboard with true stores "true".
        Program.Execute("click MutagensMenu MouseShootingChanged true");
        Assert.Equal("false", PlayerPrefs.GetString("mouseShooting"));
        Program.Execute("click MutagensMenu KeyboardShootingChanged true");
        Assert.Equal("true", PlayerPrefs.GetString("mouseShooting"));
        // ChangeSound flips the stored flag each call: first "false" with Coin01 unmuted, then
        // "true" with it muted.
        Program.Execute("click MutagensMenu ChangeSound false");
        Assert.Equal("false", PlayerPrefs.GetString("enableSounds"));
        Assert.False(Scene.Sound("Coin01").mute);
        Program.Execute("click MutagensMenu ChangeSound false");
        Assert.Equal("true", PlayerPrefs.GetString("enableSounds"));
        Assert.True(Scene.Sound("Coin01").mute);
        Program.Execute("click MutagensMenu ChangeMusic true");
        Assert.False(Scene.Sound("music").mute);
        Program.Execute("click MutagensMenu ChangeMusic false");
        Assert.True(Scene.Sound("music").mute);
    }

    [Fact]
    public void MusicPlaysFromTheStartAndMutingStopsOrSilencesTheSources()
    {
        Scene.Dungeon();
        AudioSource music = Scene.Sound("music");
        Assert.True(music.isPlaying);
        // MuteMusic true stops the music and false starts it again.
        Program.Execute("click MusicManager MuteMusic true");
        Assert.False(music.isPlaying);
        Program.Execute("click MusicManager MuteMusic false");
        Assert.True(music.isPlaying);
        Program.Execute("click MusicManager MuteSounds false");
        Assert.True(Scene.Sound("healthSound").isPlaying);
        Assert.True(Scene.Sound("click").isPlaying);
        Program.Execute("click MusicManager MuteSounds true");
        Assert.False(Scene.Sound("Rise01").isPlaying);
        // MuteAll mutes the music and Coin01 but leaves healthSound unmuted.
        Program.Execute("click MusicManager MuteAll");
        Assert.True(music.mute);
        Assert.True(Scene.Sound("Coin01").mute);
        Assert.False(Scene.Sound("healthSound").mute);
        Program.Execute("click MusicManager UnMute");
        Assert.False(music.mute);

        // With mutedMusic "Off", PlayGameMusic leaves the music stopped after a frame.
        PlayerPrefs.SetString("mutedMusic", "Off");
        Program.Execute("click MusicManager PlayGameMusic");
        Scene.Run(1);
        Assert.False(music.isPlaying);
    }
}
