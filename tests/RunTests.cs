/*
 * Drives a fresh Level2 scene frame by frame and checks road and season cycling, jumps, pick-ups,
 * deaths, revives, pause boxes, enemy patrols and the final score. Each test either steps
 * Engine.Frame directly or runs scripted commands such as "frames n", "tap", "hit X" and "press
 * holder button". It then reads positions with Where and component state with Get and Find.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : Game
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test begins with Level2 just started.
    /// </summary>
    public RunTests() => Host.Start("Level2");

    /// <summary>
    /// Looks the map up through MapChange's CurMap on every access. After a season switch it
    /// therefore returns the new map, which lets RunUntil notice the change.
    /// </summary>
    static MapControl Map => Get<MapChange>("Map").CurMap.GetComponent<MapControl>();

    static void RunUntil(Func<bool> done)
    {
        // The 30000-frame cap makes a condition that never comes true fail the assert below
        // instead of hanging the run.
        for (int i = 0; i < 30000 && !done(); i++)
            Engine.Frame();
        Assert.True(done());
    }

    [Fact]
    public void RoadsFollowEachOtherAndSeasonsTurn()
    {
        Assert.Equal("MapWinter", Map.gameObject.name);
        RoadControl first = Map.m_curRoad;
        RunUntil(() => Map.m_curRoad != first);
        // The road that follows the first is placed with its x between 415 and 430.
        Assert.InRange(Map.m_curRoad.transform.position.x, 415, 430);
        // The speed text shows the journey cast to int, so the fraction is dropped rather than
        // rounded.
        Assert.Equal(((int)Info.m_Journey).ToString(), Get<tk2dTextMesh>("SpeedMesh").text);
        Assert.True(Info.m_Journey > 0);
        List<string> seasons = new List<string> { "MapWinter" };
        while (seasons.Count < 4)
        {
            MapControl map = Map;
            RunUntil(() => Map != map);
            seasons.Add(Map.gameObject.name);
            // At every switch exactly one child of Map has an active MapControl.
            Assert.Single(Find("Map").transform.Cast<Transform>(), t => t.GetComponent<MapControl>().IsActive);
        }
        // Four seasons are seen in order, and the fourth is winter again, so the cycle has three
        // maps.
        Assert.Equal(new[] { "MapWinter", "MapDryLand", "MapSpring", "MapWinter" }, seasons);
    }

    static Rigidbody Body => Get<Rigidbody>("Player");

    // Taps once the jump cooldown is over; the velocity is cleared first to see what the tap set.
    static float Jump()
    {
        Run("frames 20");
        Body.velocity = new Vector3();
        Run("tap");
        return Body.velocity.y;
    }

    [Fact]
    public void JumpTwiceThenLand()
    {
        // The first tap gives 800 and the second 700. A third in the air gives nothing until the
        // player hits Block, after which 800 is available again.
        Assert.Equal(800, Jump());
        Assert.Equal(700, Jump());
        Assert.Equal(0, Jump());
        Run("hit Block");
        Assert.Equal(800, Jump());
    }

    [Fact]
    public void JumpConAllowsJumpsWithoutLandingFor8s()
    {
        Run("hit JumpCon");
        // While JumpCon lasts, every tap gives 700 with no landing needed.
        Assert.Equal(700, Jump());
        Assert.Equal(700, Jump());
        Assert.Equal(700, Jump());
        // 480 frames is the 8 seconds in the test name. After that, the first tap is left
        // unchecked and the next gives 0.
        Run("frames 480");
        Jump();
        Assert.Equal(0, Jump());
    }

    [Fact]
    public void SpeedUpHoldsTheRoadsAt800For8s()
    {
        float speed = Map.m_curRoad.m_Speed;
        Run("hit SpeedUp", "frames 60");
        // Sixty frames after SpeedUp the current road moves at exactly 800.
        Assert.Equal(800, Map.m_curRoad.m_Speed);
        Run("frames 430");
        // After 490 frames in all the speed is back near its start. The extra 2 allows for a small
        // drift.
        Assert.InRange(Map.m_curRoad.m_Speed, speed, speed + 2);
    }

    [Fact]
    public void BiggerAbsorbsOneEnemyHit()
    {
        // With Bigger, an enemy hit leaves the lose menu at y -500 and shrinks the player back to
        // scale z 1.
        Run("hit Bigger", "frames 120", "hit Enemy", "frames 120");
        Assert.Equal(-500, Where("LoseMenu").y);
        Assert.Equal(1, Find("Player").transform.localScale.z);
        // Bigger has worn off after 600 frames, so the next enemy hit opens the lose menu at y 0.
        Run("hit Bigger", "frames 600");
        Assert.Equal(1, Find("Player").transform.localScale.z);
        Run("hit Enemy");
        Assert.Equal(0, Where("LoseMenu").y);
    }

    [Fact]
    public void ARerunRoadGetsItsPickUpsBackInPlace()
    {
        GameObject star = Find("Star");
        Transform road = Map.m_curRoad.transform;
        Vector3 starPlace = star.transform.localPosition;
        Vector3 speedUpPlace = Find("SpeedUp").transform.position - road.position;
        Run("hit Star");
        // One star collected shows "1" on StarMesh.
        Assert.Equal("1", Get<tk2dTextMesh>("StarMesh").text);
        Run("hit SpeedUp", "frames 200");
        Assert.False(star.GetComponent<MeshRenderer>().enabled);
        RunUntil(() => Map.m_curRoad.transform != road);
        // Waiting for another road and then for this one again means the same road object is
        // reused.
        RunUntil(() => Map.m_curRoad.transform == road);
        Assert.True(star.GetComponent<MeshRenderer>().enabled);
        // The star's renderer is back on and it sits at its old local position.
        Assert.Equal(starPlace, star.transform.localPosition);
        Transform speedUp = road.Cast<Transform>().Single(t => t.tag == "SpeedUp");
        Assert.Equal(speedUpPlace, speedUp.position - road.position);
    }

    [Theory]
    [InlineData("hit Enemy")]
    [InlineData("hit BottomBoard")]
    [InlineData("leave")]
    public void ADeathOpensTheLoseMenuWithTheRunsStars(string death)
    {
        Run("hit Star");
        if (death == "leave")
        {
            // Moving the player to x -600 for one frame is the third kind of death tested.
            Find("Player").transform.position = new Vector3(-600, 174, -1);
            Run("frames 1");
        }
        else
            Run(death);
        // Every kind of death places the lose menu at (0, 0, -4) and shows the one star collected
        // in this run.
        Assert.Equal(new Vector3(0, 0, -4), Where("LoseMenu"));
        Assert.Equal(1, Info.m_curStarCount);
        Assert.Equal("1", Get<tk2dTextMesh>("LoseStarCountTextMesh").text);
        Assert.Equal("购买复活礼包1", Get<TextMesh>("Text1").text);
        // The lose menu is still there after 470 frames, and 20 frames later the GameFail scene
        // has replaced it.
        Run("frames 470");
        Assert.NotNull(Find("LoseMenu"));
        Run("frames 20");
        Assert.NotNull(Find("GameFail"));
    }

    [Fact]
    public void AFreeChanceRevivesAtTheStart()
    {
        Info.SetFreeChance(1);
        // The player is moved to the origin first, so the revive position check proves the player
        // was moved to (-290, 174, -1).
        Find("Player").transform.position = new Vector3(0, 0, -1);
        Run("hit Enemy", "press LoseMenu ALiveBtn");
        Assert.Equal(new Vector3(-290, 174, -1), Where("Player"));
        Assert.Equal(-500, Where("LoseMenu").y);
        Assert.Equal(0, Info.GetFreeChance());
        Assert.True(Map.IsActive);
        // Just after a revive, an enemy hit does not open the lose menu again.
        Run("hit Enemy");
        Assert.Equal(-500, Where("LoseMenu").y);
    }

    [Fact]
    public void BillingRevivesOnlyWhenPaid()
    {
        // Without payment the revive button leaves the lose menu open and time running at scale 1.
        Run("hit Enemy", "press LoseMenu ALiveBtn");
        Assert.Equal(0, Where("LoseMenu").y);
        Assert.Equal(1, Time.timeScale);
        // Once paid is set, the same press revives and the gift package reads 100.
        AndroidJavaObject.paid = true;
        Run("press LoseMenu ALiveBtn");
        Assert.Equal(-500, Where("LoseMenu").y);
        Assert.Equal(100, Info.GetGiftPackage());
        Run("frames 400", "hit Enemy");
        // After the gift-package revive, each later death offers a paid revive whose price rises
        // from 1 to 2.
        Assert.Equal("购买第 1 次复活", Get<TextMesh>("Text1").text);
        Assert.Equal("花费 1 元", Get<TextMesh>("Text2").text);
        Run("press LoseMenu ALiveBtn", "frames 400", "hit Enemy");
        Assert.Equal("花费 2 元", Get<TextMesh>("Text2").text);
    }

    [Fact]
    public void PauseAndItsBoxesStopAndResumeTheRun()
    {
        Run("press LoseMenu GamePause");
        // Pausing sets timeScale to 0, moves PauseBack to y 0 and deactivates the map, and
        // RunGameAgain undoes all three.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Where("PauseBack").y);
        Assert.False(Map.IsActive);
        Run("press LoseMenu RunGameAgain");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(800, Where("PauseBack").y);
        Assert.True(Map.IsActive);
        // Each pair opens a confirm box at y 0 from the pause menu. Its close button moves the box
        // to y -800 and sets time back to scale 1.
        foreach ((string open, string box, string close) in new[] { ("Restart", "Restart", "CancleRestartBox"), ("GotoMainpage", "GoToMainPage", "CloseGoToMainPage") })
        {
            Run("press LoseMenu GamePause", "press LoseMenu " + open);
            Assert.Equal(0, Where(box).y);
            Run("press LoseMenu " + close);
            Assert.Equal(-800, Where(box).y);
            Assert.Equal(1, Time.timeScale);
        }
        GameObject map = Find("Map");
        Run("press LoseMenu Restart", "press LoseMenu RestartBoxBtn");
        // Confirming restart reloads the level, so Map is a different object.
        Assert.NotSame(map, Find("Map"));
        Run("frames 1", "press LoseMenu GotoMainpage", "press LoseMenu GoMainPage");
        Assert.NotNull(Find("GameStart"));
    }

    [Fact]
    public void EnemiesPatrolAlongTheirAxis()
    {
        // The first enemy found patrols along x and the second along y, and this relies on the
        // order of Engine.Objects.
        List<GameObject> enemies = Engine.Objects.FindAll(g => g.name == "Enemy");
        Vector3 alongX = enemies[0].transform.localPosition, alongY = enemies[1].transform.localPosition;
        Run("frames 30");
        Assert.NotEqual(alongX.x, enemies[0].transform.localPosition.x);
        Assert.Equal(alongX.y, enemies[0].transform.localPosition.y);
        Assert.NotEqual(alongY.y, enemies[1].transform.localPosition.y);
        Assert.Equal(alongY.x, enemies[1].transform.localPosition.x);
        Assert.Equal(-4, enemies[0].transform.position.z);
    }

    [Fact]
    public void ResultScoresTheRunAndRecordsIt()
    {
        // The score adds 10 for five stars to the journey cast to int: 120.7 becomes 120, and 120
        // + 10 = 130.
        Run("hit Star", "hit Star", "hit Star", "hit Star", "hit Star", "hit Enemy");
        Info.m_Journey = 120.7f;
        Run("press LoseMenu SkipBtn", "frames 1");
        Assert.Equal("130", Get<tk2dTextMesh>("ScoreTextMesh").text);
        Assert.Equal("120", Get<tk2dTextMesh>("RoadLen").text);
        // The first record ever is the highest, so ResBack shows "highest_score".
        Assert.Equal("highest_score", Get<tk2dSprite>("ResBack").spriteName);
        Assert.Equal(new[] { 130 }, Info.GetRecord(5));
        Assert.Equal(5, Info.GetStarCount());
        Info.m_Journey = 10;
        Info.m_curStarCount = 0;
        // A second result from a journey of 10 with no stars shows no highest-score sprite, and it
        // is added after 130 in the record.
        Host.Start("GameFail");
        Assert.Null(Get<tk2dSprite>("ResBack").spriteName);
        Assert.Equal(new[] { 130, 10 }, Info.GetRecord(5));
    }
}
