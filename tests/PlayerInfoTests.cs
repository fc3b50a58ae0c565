/*
 * Checks the score record kept by Info and the free-chance and gift-package counters stored under
 * the "FreeChance" and "GiftPackage" player preferences. The record is fed through Record, which
 * sets the journey and then calls AddResult for each score.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayerInfoTests : Game
{
    static void Record(params int[] scores)
    {
        foreach (int score in scores)
        {
            Info.m_Journey = score;
            Info.AddResult();
        }
    }

    [Fact]
    public void RecordsGiveTheBestScoresFirstAndAtMostTheNumberAsked()
    {
        // An empty record still answers with a single 0, even when five entries are asked for.
        Assert.Equal(new[] { 0 }, Info.GetRecord(5));
        Record(30, 50, 10);
        // Scores go in as 30, 50, 10 and come back sorted highest first. The count argument caps
        // the length, so 2 gives only 50 and 30.
        Assert.Equal(new[] { 50, 30 }, Info.GetRecord(2));
        Assert.Equal(new[] { 50, 30, 10 }, Info.GetRecord(5));
    }

    [Fact]
    public void FirstLaunchSeedsFreeChanceAndGiftPackageOnce()
    {
        Assert.NotNull(Info);
        Assert.Equal(0, PlayerPrefs.GetInt("FreeChance", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("GiftPackage", -1));
        Info.SetFreeChance(2);
        Info.SetGiftPackage(100);
        // Runs PlayerInfo's non-public parameterless constructor again to act as a second launch.
        // The asserts below require that this does not put the stored 2 and 100 back to 0.
        typeof(PlayerInfo).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new System.Type[0], null).Invoke(null);
        Assert.Equal(2, Info.GetFreeChance());
        Assert.Equal(100, Info.GetGiftPackage());
    }

    [Fact]
    public void SubFreeChanceTakesOneAwayAfterGetFreeChance()
    {
        Info.SetFreeChance(3);
        // The read comes before the subtraction on purpose: SubFreeChance must still take one away
        // after a GetFreeChance call, so 3 becomes 2.
        Info.GetFreeChance();
        Info.SubFreeChance();
        Assert.Equal(2, Info.GetFreeChance());
    }
}
