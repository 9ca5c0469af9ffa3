/*
 * Tests of the sound manager. Each test builds one through the Sound helper, plays and stops cues,
 * then checks the Engine.Said log lines ("♪ NAME (volume v)" or "stop") and the isPlaying state of
 * its audio sources.
 */
using UnityEngine;
using Xunit;

public class SoundMgrTests : GameTest
{
    /// <summary>
    /// Creates the manager for a scene with the given source count and starts it, so each test can
    /// call playSE right away.
    /// </summary>
    static SoundMgr Sound(string scene, int sources)
    {
        SoundMgr sound = Scenes.Sound(new GameObject("sound"), scene, sources);
        Engine.Start(sound);
        return sound;
    }

    [Fact]
    public void IndexBelowTenPlaysItsOwnSourceAndTenOrMoreAnAcListClipOnTheLastSource()
    {
        SoundMgr sound = Sound("GAME", 6);
        sound.playSE(SoundMgr.GAME_INCORRECT);
        sound.playSE(SoundMgr.GAME_COM_EVENT);
        Assert.Equal(new[] { "♪ GAME_INCORRECT (volume 1)", "♪ GAME_COM_EVENT (volume 1)" }, Engine.Said);
        // Asking for 6 sources gives seven entries. Only the two cue sources are left playing:
        // GAME_INCORRECT on its own source and GAME_COM_EVENT on the last one.
        Assert.Equal(new[] { false, false, false, false, false, true, true }, System.Array.ConvertAll(sound.audioSources, s => s.isPlaying));
    }

    [Fact]
    public void CueVolumesDependOnTheSceneAndGoBackToBaseOnTheNextCue()
    {
        SoundMgr init = Sound("INIT", 1);
        init.playSE(SoundMgr.INIT_CLOCK);
        init.playSE(SoundMgr.INIT_HURIKO);
        SoundMgr game = Sound("GAME", 6);
        game.playSE(SoundMgr.GAME_D_SUITEKI);
        game.playSE(SoundMgr.GAME_E_INPUT);
        game.playSE(SoundMgr.GAME_I_INPUT);
        game.playSE(SoundMgr.GAME_COM_DOOR);
        // Splitting "♪ GAME_D_SUITEKI (volume 0.3)" on spaces gives "0.3)" as the fourth part, and
        // trimming leaves "0.3". The six values follow the cue order, so the last cue,
        // GAME_COM_DOOR, is back at 1.
        Assert.Equal(new[] { "0.3", "0.1", "0.3", "0.5", "0.3", "1" }, Engine.Said.FindAll(s => s.StartsWith("♪")).ConvertAll(s => s.Split(' ')[3].TrimEnd(')')));
    }

    [Fact]
    public void ANewCueStopsTheLastAndStopSEStopsOnlyWhatPlays()
    {
        SoundMgr sound = Sound("GAME", 6);
        sound.playSE(SoundMgr.GAME_A_KEY);
        sound.playSE(SoundMgr.GAME_A_PAGE);
        sound.playSE(SoundMgr.GAME_FIND);
        sound.stopSE(SoundMgr.GAME_COM_DOOR);
        sound.stopSE(SoundMgr.GAME_CLICK);
        sound.stopSE(SoundMgr.GAME_FIND);
        // The first "stop" comes from GAME_A_PAGE cutting off GAME_A_KEY. Only two of the three
        // stopSE calls log a stop.
        Assert.Equal(new[] { "♪ GAME_A_KEY (volume 1)", "stop", "♪ GAME_A_PAGE (volume 1)", "♪ GAME_FIND (volume 1)", "stop", "stop" }, Engine.Said);
    }

    [Fact]
    public void TheSoundSettingSilencesPlayAndStop()
    {
        // A SOUND value of 1 mutes the manager, so neither call that follows logs anything.
        PlayerPrefs.SetInt("SOUND", 1);
        SoundMgr sound = Sound("GAME", 6);
        sound.audioSources[6].PlayOneShot(sound.acList[0]);
        // Clears the log of the direct PlayOneShot, so only playSE and stopSE can add entries. The
        // source must still be playing afterwards.
        Engine.Said.Clear();
        sound.playSE(SoundMgr.GAME_FIND);
        sound.stopSE(SoundMgr.GAME_COM_DOOR);
        Assert.Empty(Engine.Said);
        Assert.True(sound.audioSources[6].isPlaying);
    }
}
