// Sound and music (AudioManager): the menu's music and click sounds, the sound button, the music of a run.
using UnityEngine;
using Xunit;

public class SoundTests
{
    static void Menu()
    {
        Play.Fresh();
        Play.Load("UIGameEnter");
        EngineLoop.Frames(60); // the menu's preload
    }

    // AudioManager's two sources: the music, then the sounds.
    static AudioSource Source(int n)
    {
        return AudioManager.instance.GetComponents<AudioSource>()[n];
    }

    [Fact]
    public void TheMenuPlaysItsMusicAndClicksAndTheSoundButtonSilencesBoth()
    {
        Menu();
        AudioSource music = Source(0), sound = Source(1);
        Assert.Equal("BGM_Login", music.clip.name);
        Assert.True(music.isPlaying && music.loop);
        Person.Click("Button_Option");
        Assert.Equal("Button_NORMAL", sound.clip.name);
        Assert.True(sound.isPlaying);

        Person.Click("Button_Voice");
        EngineLoop.RunFor(1.5f);
        Assert.False(music.isPlaying);
        Person.Click("Button_Option");
        Assert.False(sound.isPlaying);

        Person.Click("Button_Option");
        Person.Click("Button_Voice");
        Assert.True(music.isPlaying);
        Assert.Equal("BGM_Login", music.clip.name);
    }

    // The menu closes the music on the way into a run; the run's Enter reopens it as the sound button last left it.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ARunPlaysItsMusicOnlyWhenTheSoundButtonLeftItOn(bool on)
    {
        Menu();
        if (!on)
        {
            Person.Click("Button_Option");
            Person.Click("Button_Voice");
        }
        Account.instance.setIsFristPlay(0);
        Person.Click("Button_Mission");
        EngineLoop.Frames(5);
        Assert.False(Source(0).isPlaying);

        // a character and a mission, as UIChoose sets them
        Account.instance.setCurrentPlayer(PlayerCDHJ.GOERGELEI);
        UIManager.Instance.m_Game_Type = GAME_MODE_TYPE.GAME_MODE_MISSION;
        MissionManager.instance.setCurrentMission(1);
        Play.Load("UILoading");
        for (int i = 0; i < 300 && (MissionManager.instance.inGame == null || GameObject.Find("Button_Enter") == null); i++)
            EngineLoop.Frame();
        Assert.True(Person.Click("Button_Enter"));
        Assert.Equal("BGM_InGame", Source(0).clip.name);
        Assert.Equal(on, Source(0).isPlaying);
    }

    // Both switches are saved: a new start reads them back.
    [Fact]
    public void TheSwitchesAreKeptForTheNextStart()
    {
        Menu();
        Person.Click("Button_Option");
        Person.Click("Button_Voice");
        Object.DestroyImmediate(AudioManager.instance.gameObject);
        Assert.False(AudioManager.instance.GetMusic() || AudioManager.instance.GetSound());
        Assert.False(AudioManager.instance.getLastMusicState());
    }
}
