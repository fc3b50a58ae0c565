/*
 * Checks scene changes from menus. Starting a run goes through the loading screen into Level2, and
 * each listed button loads the scene that holds the expected object.
 */
using UnityEngine;
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void GameRunLoadsLevel2ThroughTheLoadingScreen()
    {
        Host.Start("GameStart");
        // While the setting box is open, GameRun does not leave GameStart. After SureBtn closes
        // the box, GameRun does.
        Run("press GameStart SettingBtn", "press GameStart GameRun");
        Assert.NotNull(Find("GameStart"));
        Run("press SettingBox SureBtn", "press GameStart GameRun", "frames 2");
        Assert.NotNull(Find("Loading"));
        string shown = Get<tk2dTextMesh>("LoadTextMesh").text;
        float x = Where("Player").x;
        Run("frames 5");
        // During loading, the percentage text rises and the Player object moves right. Ten frames
        // later Level2's Map exists.
        Assert.True(int.Parse(Get<tk2dTextMesh>("LoadTextMesh").text) > int.Parse(shown));
        Assert.True(Where("Player").x > x);
        Run("frames 10");
        Assert.NotNull(Find("Map"));
    }

    /// <summary>
    /// Each row gives the scene to start, the object holding the button, the button, and an object
    /// that only the loaded scene has.
    /// </summary>
    [Theory]
    [InlineData("GameFail", "GameFail", "GoGameSelect", "Loading")]
    [InlineData("GameFail", "GameFail", "MainScene", "GameStart")]
    [InlineData("LevelSelect", "LevelSelect", "Level2", "Map")]
    [InlineData("LevelSelect", "LevelSelect", "GoMain", "GameStart")]
    public void ButtonsLoadTheirScenes(string scene, string holder, string button, string loaded)
    {
        Host.Start(scene);
        Run("press " + holder + " " + button);
        Assert.NotNull(Find(loaded));
    }
}
