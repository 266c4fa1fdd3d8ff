/*
 * Checks when GPGSManager signs in and which leaderboard score and achievements it reports, by
 * reading what showing its screens writes to the log. Loading with firstFrame false holds back the
 * first frame, and with it sign-in at start, until the test runs it.
 */
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
    [Fact]
    public void SignsInAtStart()
    {
        Game.Load(firstFrame: false);
        Assert.False(Social.localUser.authenticated);

        Assert.Contains("Login Success", Game.Log(() => Host.Frame(Scene.FrameTime)));
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void ScreensSignInFirstWhenSignedOut()
    {
        Game.Load(firstFrame: false);
        var gpgs = GPGSManager.Instance;

        var log = Game.Log(gpgs.ShowLeaderboard);
        Assert.Contains("Login Success", log);
        Assert.DoesNotContain("Leaderboard:", log);
        Assert.Contains("Leaderboard:", Game.Log(gpgs.ShowLeaderboard));
        Assert.Contains("Achievements:", Game.Log(gpgs.ShowAchievement));
    }

    [Fact]
    public void ReportsWholeDollarsTheHighestMoneyTierAndTheRashDrivingCount()
    {
        Game.Load(money: 600f);
        var gpgs = GPGSManager.Instance;

        // 149.99 is reported as 149, so the score is cut to whole dollars. With 600 saved only the
        // highest money tier is reported, not the 100 one, and a rash count of exactly 5 completes
        // that achievement.
        gpgs.AddToLeaderBorad(149.99f);
        gpgs.CheckMoneyAchievement();
        PlayerPrefs.SetInt("RashDrive", 5);
        gpgs.RashDriverAchievmentCompleted();

        Assert.Equal("Leaderboard: YOUR_LEADERBOARD_ID 149", Game.Log(gpgs.ShowLeaderboard).Trim());
        var achievements = Game.Log(gpgs.ShowAchievement);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_SUPER_RICH_DRIVER", achievements);
        Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_100", achievements);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_RASH_DRIVING_COMPLETE", achievements);
    }

    [Fact]
    public void NothingIsReportedBeforeSignInNorPastTheRashCountOfFive()
    {
        Game.Load(money: 50f, firstFrame: false);
        var gpgs = GPGSManager.Instance;
        // These calls come before the frame that signs in, so they are lost; after sign-in a rash
        // count of 6 reports nothing either.
        gpgs.AddToLeaderBorad(50f);
        gpgs.CheckMoneyAchievement();

        Host.Frame(Scene.FrameTime);
        PlayerPrefs.SetInt("RashDrive", 6);
        gpgs.RashDriverAchievmentCompleted();

        Assert.DoesNotContain("YOUR_LEADERBOARD_ID", Game.Log(gpgs.ShowLeaderboard));
        Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID", Game.Log(gpgs.ShowAchievement));
    }
}
