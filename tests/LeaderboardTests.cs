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
}
