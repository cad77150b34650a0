/*
 * Checks the start screen's timed hand-over to the room, the music's loop and volume, the warning
 * for an unknown sound name, and quitting with Escape from Program.Main's scripted console input.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : RoomTest
{
    [Fact]
    public void TheStartScreenFadesAndOnlyTheShownLettersExitHandsOverTheRoom()
    {
        Assert.Contains("button=off", Show("UI/StartScreen/LetterExit"));
        // Before the letter's exit is shown, the Wallet click and the exit press at 7 seconds are
        // ignored. By 10 seconds the title has faded and the exit button is on.
        Run("click Wallet", "wait 7", "press UI/StartScreen/LetterExit", "wait 3");
        Assert.Contains("UI/Inspection: inactive", Show("UI/Inspection"));
        Assert.Contains("UI/StartScreen: active", Show("UI/StartScreen"));
        Assert.Contains("alpha=0.00", Show("UI/StartScreen/Title"));
        Assert.Contains("alpha=1.00 button=on", Show("UI/StartScreen/LetterExit"));

        Run("press UI/StartScreen/LetterExit", "wait 2", "click Wallet");
        Assert.Contains("UI/StartScreen: inactive", Show("UI/StartScreen"));
        Assert.Contains("text=\"Wallet\"", Show("UI/Inspection/Title"));
    }

    [Fact]
    public void TheMusicLoopsAtItsVolumeOrIsSilencedByPlayMusic()
    {
        Assert.Contains("Playing Music", output.ToString());
        AudioSource music = SoundManager.instance.sounds[0].source;
        // The loop and volume are read after a short wait. Turning playMusic off then mutes the
        // same source on the next wait.
        Run("wait 0.02");
        Assert.True(music.loop);
        Assert.Equal(0.12f, music.volume);

        SoundManager.playMusic = false;
        Run("wait 0.02");
        Assert.Equal(0f, music.volume);
    }

    [Fact]
    public void AnUnlistedSoundOnlyWarns()
    {
        SoundManager.instance.Play("Thunder");
        Assert.Contains("Sound: Thunder not found!", output.ToString());
        Assert.DoesNotContain("Playing Thunder", output.ToString());
    }

    [Fact]
    public void EscapeQuitsTheGame()
    {
        SoundManager.instance = null;
        // Escape ends Main before the later show command, so that command prints nothing.
        Console.SetIn(new StringReader("key Escape\nshow Wallet\n"));
        Program.Main();
        Assert.EndsWith("The game quit." + Environment.NewLine, output.ToString());
        Assert.DoesNotContain("Wallet:", output.ToString());
    }
}
