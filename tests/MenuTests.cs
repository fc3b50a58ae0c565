/*
 * Drives the title scene through the host's commands and direct SendMessage calls, then checks box
 * positions, sprite names, text meshes, audio state and PlayerInfo flags. Tests that need saved
 * scores record them through PlayerInfo before Host.Start builds the scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    static void Record(float journey, int stars)
    {
        Info.m_Journey = journey;
        Info.m_curStarCount = stars;
        Info.AddResult();
    }

    [Fact]
    public void SettingsSwitchMusicAndEffects()
    {
        Host.Start("GameStart");
        // With ExitBox open, SettingBtn leaves SettingBox at y -800: one box at a time.
        Run("press GameStart ExitBtn", "press GameStart SettingBtn");
        Assert.Equal(-800, Where("SettingBox").y);
        Run("press ExitBox ExitCancleBtn", "press GameStart SettingBtn");
        Assert.Equal(new Vector3(0, 0, -2), Where("SettingBox"));
        Run("press SettingBox IsStopMusicBtn", "press SettingBox IsStopEffectBtn");
        Assert.Equal("x", Get<tk2dSprite>("MusicPlayItem").spriteName);
        Assert.Equal("x", Get<tk2dSprite>("EffectPlayItem").spriteName);
        Assert.False(Get<AudioSource>("Sound").isPlaying);
        Assert.False(Info.IsPlaySound || Info.IsPlayEffect);
        Run("press SettingBox IsStopMusicBtn", "press SettingBox IsStopEffectBtn");
        Assert.Equal("box", Get<tk2dSprite>("MusicPlayItem").spriteName);
        Assert.Equal("box", Get<tk2dSprite>("EffectPlayItem").spriteName);
        Assert.True(Get<AudioSource>("Sound").isPlaying);
        Assert.True(Info.IsPlaySound && Info.IsPlayEffect);
        // Sends the platform's answer straight to SettingBox; the isMusicEnaled press then goes
        // through AndroidJavaObject.Call, which always answers true.
        Find("SettingBox").SendMessage("isMusicEnaledResult", "false");
        Assert.False(Info.IsPlaySound || Info.IsPlayEffect || Get<AudioSource>("Sound").isPlaying);
        Run("press SettingBox isMusicEnaled");
        Assert.True(Info.IsPlaySound && Info.IsPlayEffect && Get<AudioSource>("Sound").isPlaying);
        Run("press SettingBox SureBtn", "press GameStart ExitBtn");
        Assert.Equal(-800, Where("SettingBox").y);
        Assert.Equal(0, Where("ExitBox").y);
    }

    [Fact]
    public void ExitQuitsOrClosesTheBox()
    {
        Host.Start("GameStart");
        Run("press GameStart ExitBtn");
        Assert.Equal(new Vector3(0, 0, -2), Where("ExitBox"));
        Run("press ExitBox ExitCancleBtn", "press GameStart ExitBtn");
        // A false answer closes the box without quitting; exitGame through AndroidJavaObject.Call
        // answers true and quits, and ExitConfirmBtn quits on its own, which is why quit is reset
        // between them.
        Find("ExitBox").SendMessage("exitGameResult", "false");
        Assert.Equal(-800, Where("ExitBox").y);
        Assert.True(Info.bClickFirst);
        Assert.False(Engine.quit);
        Run("press ExitBox exitGame");
        Assert.True(Engine.quit);
        Engine.quit = false;
        Run("press ExitBox ExitConfirmBtn");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RankingShowsTheFiveBestScores()
    {
        // Six scores for five places: the lowest, 10, drops out and the rest show highest first.
        foreach (int score in new[] { 30, 50, 10, 70, 20, 60 })
            Record(score, 0);
        Host.Start("GameStart");
        Run("press GameStart RankingListBtn");
        Assert.Equal(0, Where("RankingListBox").y);
        string[] shown = new string[5];
        for (int i = 0; i < 5; i++)
            shown[i] = Get<tk2dTextMesh>("Rank" + (i + 1) + "TextMesh").text;
        Assert.Equal(new[] { "70", "60", "50", "30", "20" }, shown);
        Run("press RankingListBox RankingListConfirmBtn");
        Assert.Equal(-800, Where("RankingListBox").y);
    }

    [Fact]
    public void SideBarShowsOneBoxAtATime()
    {
        // Two runs of 3 and 2 stars give the total of 5 that is expected later.
        Record(40, 3);
        Record(10, 2);
        Host.Start("GameStart");
        Run("press GameStart OpenBar", "press GameStart AboutBtn");
        // OpenBar moves Bar from (-575, -178, 0) to (-75, -178, -5), 500 to the right; each shown
        // box comes down from y 450 to 50, and the one before goes back.
        Assert.Equal(new Vector3(-75, -178, -5), Where("Bar"));
        Assert.Equal(50, Where("About").y);
        Run("press GameStart HightestBtn");
        Assert.Equal("46", Get<tk2dTextMesh>("HightestTextMesh").text);
        Assert.Equal(450, Where("About").y);
        Assert.Equal(50, Where("Hightest").y);
        Run("press GameStart StarBtn");
        Assert.Equal("5", Get<tk2dTextMesh>("StarCountTextMesh").text);
        Run("press GameStart CancleBtn");
        Assert.Equal(-575, Where("Bar").x);
        Assert.Equal(450, Where("StarCount").y);
    }

    [Fact]
    public void MusicButtonTurnsTheMusicOffAndOn()
    {
        Host.Start("GameStart");
        Run("press GameStart Sound");
        Assert.Equal("btn_music_2", Get<tk2dSprite>("MusicBtn").spriteName);
        Assert.False(Get<AudioSource>("Sound").isPlaying);
        Run("press GameStart Sound");
        Assert.Equal("btn_music_1", Get<tk2dSprite>("MusicBtn").spriteName);
        Assert.True(Get<AudioSource>("Sound").isPlaying);
    }

    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void SoundSetsMusicThenEffectsVolumes(bool music, bool effects)
    {
        // These are set before the scene is built; the two cases, each with one flag on, tell a
        // swap of music and effect volumes apart from the right order.
        Info.IsPlaySound = music;
        Info.IsPlayEffect = effects;
        Host.Start("GameStart");
        Assert.Equal(music ? 1 : 0, Get<AudioSource>("Sound").volume);
        Assert.Equal(effects ? 1 : 0, Get<AudioSource>("SoundClick").volume);
    }

    [Fact]
    public void BackgroundMovesLeftAndWraps()
    {
        Host.Start("GameStart");
        float x = Where("BG2").x;
        // At speed 60 and 1/60 s a frame, 30 frames move BG2 30 units left; the range allows for
        // float rounding.
        Run("frames 30");
        Assert.InRange(Where("BG2").x, x - 31, x - 29);
        // One frame moves BG1 from -799.5 to -800.5, past -800, and the test expects it back at
        // 799 to 800.
        Find("BG1").transform.position = new Vector3(-799.5f, 0, 10);
        Run("frames 1");
        Assert.InRange(Where("BG1").x, 799, 800);
    }
}
