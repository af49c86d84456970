/*
 * Checks that SettingManager loads the saved SoundOn and MusicOn values into GameData at start-up
 * and starts or stops the background music to match. Each button flips its state, saves 1 or 0,
 * and swaps its sprite. The Scene helper wires every reference before the component starts, then
 * runs one frame so that start-up code runs before any assert.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : EngineTest
{
    private static Sprite[] Sprites(string name)
    {
        // Index 0 is the On sprite and index 1 the Off sprite; the asserts read them back by name.
        return new[] { new Sprite { name = name + "On" }, new Sprite { name = name + "Off" } };
    }

    private static SettingManager Scene(out AudioSource bgm)
    {
        Runner.SoundController music = Add<Runner.SoundController>("SoundController");
        bgm = music.BGM = music.gameObject.AddComponent<AudioSource>();
        bgm.clip = EngineHost.CreateAudioClip("bgm", 60f);
        GameObject panel = new GameObject("SettingPanel");
        // The panel starts hidden so that showing it below is an observable change.
        panel.SetActive(false);
        GameObject ui = new GameObject("Setting");
        // The host stays inactive while its fields are set, so the component's start-up code never
        // sees an unassigned reference.
        ui.SetActive(false);
        SettingManager settings = ui.AddComponent<SettingManager>();
        settings.SettingPanel = panel;
        settings.SoundBtn = new GameObject("SoundBtn").AddComponent<Image>();
        settings.MusicBtn = new GameObject("MusicBtn").AddComponent<Image>();
        settings.SoundSprite = Sprites("Sound");
        settings.MusicSprite = Sprites("Music");
        ui.SetActive(true);
        EngineHost.Frame();
        return settings;
    }

    [Fact]
    public void SettingsRestoreSavedStateAndButtonsToggleSaveAndShowIt()
    {
        // Only music is saved as off; SoundOn stays unset, and the test expects sound to default
        // to on.
        PlayerPrefs.SetInt("MusicOn", 0);
        SettingManager settings = Scene(out AudioSource bgm);

        Assert.True(GameData.Sound_state);
        Assert.False(GameData.Music_state);
        Assert.False(bgm.isPlaying);
        settings.ShowSettingPanel();
        Assert.True(settings.SettingPanel.activeSelf);
        Assert.Equal("SoundOn", settings.SoundBtn.sprite.name);
        Assert.Equal("MusicOff", settings.MusicBtn.sprite.name);

        // Each press flips one state, saves it as 1 or 0 and swaps the button to the matching
        // sprite; music also starts or stops the BGM source.
        settings.MusicButton();
        Assert.True(bgm.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("MusicOn"));
        Assert.Equal("MusicOn", settings.MusicBtn.sprite.name);
        settings.SoundButton();
        Assert.False(AudioManager.canPlay());
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        Assert.Equal("SoundOff", settings.SoundBtn.sprite.name);

        // Pressing each button a second time brings both back to their first values.
        settings.MusicButton();
        settings.SoundButton();
        Assert.False(bgm.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicOn"));
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
        settings.CloseSettingPanel();
        Assert.False(settings.SettingPanel.activeSelf);
    }

    [Theory]
    [InlineData(-1, true)]
    [InlineData(0, false)]
    public void SavedValueTurnsSoundAndMusicOnOrOff(int saved, bool on)
    {
        // A saved value of -1 means nothing is stored and both are expected on; 0 saves both as
        // off.
        if (saved >= 0)
        {
            PlayerPrefs.SetInt("SoundOn", saved);
            PlayerPrefs.SetInt("MusicOn", saved);
        }
        // The static states start opposite to the expected result, so the asserts prove that Scene
        // set them from the prefs.
        GameData.Sound_state = GameData.Music_state = !on;
        Scene(out AudioSource bgm);

        Assert.Equal(on, GameData.Sound_state);
        Assert.Equal(on, GameData.Music_state);
        Assert.Equal(on, bgm.isPlaying);
    }
}
