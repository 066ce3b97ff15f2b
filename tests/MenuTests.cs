/*
 * Drives the MainMenu and Dropdown Sample scenes with Host commands. Buttons swap panels, start
 * Level 1 and set the quit flag, and sliders feed the audio mixers, PlayerPrefs and labels. A
 * second Host.Start reads the saved values back.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuOpensPanelsAndStartsTheGame()
    {
        Play.Start("MainMenu");
        Assert.NotNull(GameObject.Find("Start Game"));
        Assert.Null(GameObject.Find("Settings Panel"));

        // A null from GameObject.Find counts here as a hidden panel, so opening one panel must
        // hide the main menu.
        Play.Run("click Settings");
        Assert.NotNull(GameObject.Find("Settings Panel"));
        Assert.Null(GameObject.Find("Main Menu"));
        Play.Run("click Settings Back", "click Credits");
        Assert.NotNull(GameObject.Find("Credits Panel"));
        Play.Run("click Credits Back");
        Assert.NotNull(GameObject.Find("Main Menu"));
        Assert.Null(GameObject.Find("Credits Panel"));

        Play.Run("click Start Game");
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameManager.Instance);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Play.Start("MainMenu");
        Play.Run("click Quit");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void VolumeReachesMixerAndPrefsAndIsReadBackOnTheNextStart()
    {
        Play.Start("MainMenu");
        Play.Run("click Settings", "set Music Slider 5.7", "set SFX Slider 0.1");

        // Mixer values are 20 times log10 of the slider, so 0.1 gives -20 dB. The labels show the
        // whole part, so 5.7 reads 5, not 6, and 0.1 reads 0.
        Assert.True(Scenes.MusicMixer.GetFloat("soundVolume", out float music));
        Assert.Equal(20f * Mathf.Log10(5.7f), music, 3);
        Assert.True(Scenes.SfxMixer.GetFloat("sfxVolume", out float sfx));
        Assert.Equal(-20f, sfx, 3);
        Assert.Equal(5.7f, PlayerPrefs.GetFloat("musicVol"), 4);
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("sfxVol"), 4);
        Assert.Equal("5", Play.Get<TextMeshProUGUI>("Music Slider Value").text);
        Assert.Equal("0", Play.Get<TextMeshProUGUI>("SFX Slider Value").text);

        // Host.Start without Play.Start skips Engine.Reset, and the sliders must come back at 5.7
        // and 0.1; this also needs the music slider's range to reach 5.7, since the stub slider
        // clamps.
        Host.Start("MainMenu");
        Play.Run("click Settings");
        Assert.Equal(5.7f, Play.Get<Slider>("Music Slider").value, 4);
        Assert.Equal(0.1f, Play.Get<Slider>("SFX Slider").value, 4);
        Assert.Equal("5", Play.Get<TextMeshProUGUI>("Music Slider Value").text);
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrAsksForASelection()
    {
        Play.Start("Dropdown Sample");
        var text = Play.Get<TextMeshProUGUI>("Text");
        Play.Run("click Button");
        Assert.Equal("Error: Please make a selection", text.text);

        Play.Run("set Dropdown 2", "set Dropdown With Placeholder 1", "click Button");
        Assert.Equal("Selected values:\n2 - 1", text.text);
    }
}
