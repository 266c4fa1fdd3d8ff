/*
 * Checks the trip result screen, the tutorial and the taxi HUD against saved values. ResultScreen
 * is expected to show money with two decimals and the minus sign before the dollar sign.
 * TutorialManager saves its progress under Tutorial, and TaxiHUD sets no animation flag until the
 * tutorial is done.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void TripResultShowsPenaltiesAboveZeroSignedMoneyAndStarsUntilHidden()
    {
        // Money -4 and fuel 2 are what the total and the fuel slider show, and the rating shown
        // comes from the Rating value set here.
        Game.Load(money: -4f, fuel: 2f);
        PlayerPrefs.SetFloat("Rating", 4.5f);
        var screen = Game.Object("ResultScreen");
        screen.SetActive(true);

        // Traced: 12.5 shows as $ 12.50 and 3.2 as 3.20. The zero third argument hides RashRow,
        // while the 2 in the fourth shows CasualtyRow as -$ 2.00. -3.5 shows as -$ 3.50, 1.25 as
        // 1.25 GL, and the last 2 turns on stars up to Star2.
        screen.GetComponent<ResultScreen>().SetResult(12.5f, 3.2f, 0f, 2f, 0f, -3.5f, 1.25f, 2);

        Assert.Equal("$ 12.50", Game.Text("Fare"));
        Assert.Equal("3.20", Game.Text("Miles"));
        Assert.False(Game.Object("RashRow").activeSelf);
        Assert.True(Game.Object("CasualtyRow").activeSelf);
        Assert.Equal("-$ 2.00", Game.Text("CasualtyPenalty"));
        Assert.Equal("-$ 3.50", Game.Text("FareEarned"));
        Assert.Equal("1.25 GL", Game.Text("FuelUsed"));
        Assert.Equal("-$ 4.00", Game.Text("TotalMoney"));
        Assert.Equal("4.50", Game.Text("OverAllRating"));
        Assert.Equal(2f, Game.Get<UnityEngine.UI.Slider>("ResultFuelSlider").value);
        Assert.True(Game.Object("Star2").activeSelf);
        Assert.False(Game.Object("Star3").activeSelf);
        Assert.Contains("OpenURL: market://details?id=", Game.Log(screen.GetComponent<ResultScreen>().OnRateUsClick));

        // Hiding the screen resets the rows and stars for the next result.
        screen.SetActive(false);
        Assert.False(Game.Object("CasualtyRow").activeSelf);
        Assert.False(Game.Object("Star1").activeSelf);
    }

    [Fact]
    public void TutorialStepsForwardAndBackThenSavesShowsTheHudAndReportsTheAchievement()
    {
        Game.Load(tutorial: 0);
        var tutorial = TutorialManager.Instance;
        Assert.False(Game.Object("TaxiHUD").activeSelf);

        tutorial.UpdateTutorial();
        Assert.False(Game.Object("TutorialStep1").activeSelf);
        Assert.True(Game.Object("TutorialStep2").activeSelf);
        tutorial.PreviousTutorial();
        Assert.True(Game.Object("TutorialStep1").activeSelf);
        Assert.False(Game.Object("TutorialStep2").activeSelf);

        // From step 1, three forward steps finish the tutorial, saving 1 under Tutorial and
        // reporting its achievement.
        tutorial.UpdateTutorial();
        tutorial.UpdateTutorial();
        tutorial.UpdateTutorial();
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Assert.False(Game.Object("TutorialManager").activeSelf);
        Assert.True(Game.Object("TaxiHUD").activeSelf);
        Assert.Contains("YOUR_ACHIEVEMENT_ID_TUTORIAL_COMPLETED", Game.Log(GPGSManager.Instance.ShowAchievement));
    }

    [Fact]
    public void AFinishedTutorialHidesItselfAndShowsTheHud()
    {
        Game.Load(tutorial: 1);

        Assert.False(Game.Object("TutorialManager").activeSelf);
        Assert.True(Game.Object("TaxiHUD").activeSelf);
    }

    [Fact]
    public void TaxiHudSlidesOnlyAfterTheTutorialAndForwardClearsAPendingBackward()
    {
        Game.Load(tutorial: 0);
        // While the tutorial is unfinished, PlayAnimation sets no flag.
        Game.Get<TaxiHUD>("TaxiHUD").PlayAnimation(true);
        Assert.False(Game.Get<Animator>("TaxiHUD").GetBool("PlayForward"));

        Game.Load(tutorial: 1);
        var hud = Game.Get<TaxiHUD>("TaxiHUD");
        var animator = Game.Get<Animator>("TaxiHUD");
        hud.PlayAnimation(false);
        Assert.True(animator.GetBool("PlayBackward"));
        // Going forward clears the pending PlayBackward, so only PlayForward remains set.
        hud.PlayAnimation(true);
        Assert.True(animator.GetBool("PlayForward"));
        Assert.False(animator.GetBool("PlayBackward"));
    }
}
