/*
 * Drives the fuel shop through its public handlers and checks saved values, shown texts, active
 * objects and the log. Each test reloads the scene, which clears saved values and runs one frame.
 * Opening means activating the FuelScreen object, so what the screen shows depends on the saved
 * money and fuel at that moment.
 */
using UnityEngine;
using Xunit;

public class FuelShopTests
{
    static FuelScreen Open(float money, float fuel)
    {
        Game.Load(money, fuel);
        Game.Object("FuelScreen").SetActive(true);
        return Game.Get<FuelScreen>("FuelScreen");
    }

    [Fact]
    public void OpeningShowsPricesMarksAndTheEmptyTankWarningUntilClosed()
    {
        // With 15 dollars only the $ 20 full tank is marked unaffordable. An empty tank shows the
        // warning, and with no rewarded video loaded RateUs replaces 1Gallon. Closing the screen
        // undoes these marks.
        Open(money: 15f, fuel: 0f);

        Assert.Equal("$ 20", Game.Text("FullTankValue"));
        Assert.Equal("$ 10", Game.Text("5GallonValue"));
        Assert.True(Game.Object("FullTankNotEnoughMoney").activeSelf);
        Assert.False(Game.Object("FullTankValueBG").activeSelf);
        Assert.False(Game.Object("5GallonNotEnoughMoney").activeSelf);
        Assert.True(Game.Object("FuelWarning").activeSelf);
        Assert.False(Game.Object("1Gallon").activeSelf);
        Assert.True(Game.Object("RateUs").activeSelf);

        Game.Object("FuelScreen").SetActive(false);
        Assert.False(Game.Object("FullTankNotEnoughMoney").activeSelf);
        Assert.True(Game.Object("FullTankValueBG").activeSelf);
        Assert.False(Game.Object("FuelWarning").activeSelf);
    }

    [Fact]
    public void BuyingAFullTankTakesThePriceFillsTheTankAndShowsTheMoney()
    {
        var shop = Open(money: 50f, fuel: 1f);

        // 50 minus 20 leaves 30, the tank fills from 1 to 5 gallons, and 30 becomes the
        // leaderboard score.
        shop.OnBuyFullTank();

        Assert.Equal(30f, PlayerPrefs.GetFloat("Money"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("Fuel"));
        Assert.Equal("$ 30.00", Game.Text("MoneyText"));
        Assert.Equal(5f, Game.Get<UnityEngine.UI.Slider>("FuelSlider").value);
        Assert.True(Game.Object("PurchaseSuccess").activeSelf);
        Assert.Contains("YOUR_LEADERBOARD_ID 30", Game.Log(() => GPGSManager.Instance.ShowLeaderboard()));
    }

    [Fact]
    public void BuyingFiveGallonsTakesItsPrice()
    {
        var shop = Open(money: 15f, fuel: 0f);

        // 15 minus 10 leaves 5 and the tank gains 2.5 gallons; the message is compared exactly as
        // shown.
        shop.OnBuy5Gallon();

        Assert.Equal(5f, PlayerPrefs.GetFloat("Money"));
        Assert.Equal(2.5f, PlayerPrefs.GetFloat("Fuel"));
        Assert.Equal("You recieved 2.5 gallons of fuel", Game.Text("PurchaseText"));
    }

    [Fact]
    public void PurchasesAreRefusedAboveFourGallonsOrWithoutTheMoney()
    {
        // Above four gallons nothing is sold even with enough money, and with 5 dollars neither
        // item is affordable.
        var shop = Open(money: 50f, fuel: 4.5f);
        shop.OnBuyFullTank();
        Assert.Equal(50f, PlayerPrefs.GetFloat("Money"));
        Assert.Equal("You have got enough fuel.", Game.Text("FuelPopUpMessage"));
        Assert.True(Game.Object("FuelPopUp").activeSelf);

        shop = Open(money: 5f, fuel: 0f);
        shop.OnBuyFullTank();
        shop.OnBuy5Gallon();
        Assert.Equal(0f, PlayerPrefs.GetFloat("Fuel"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("Money"));
    }

    [Fact]
    public void ARewardedVideoGivesOneGallonOnlyWhenLoaded()
    {
        var shop = Open(money: 0f, fuel: 1f);
        shop.OnBuy1Gallon();
        Assert.Equal(1f, PlayerPrefs.GetFloat("Fuel"));

        // The choice between 1Gallon and RateUs is made when the screen opens, so it is reopened
        // after the flag is set. Game.Load resets the flag to false.
        Game.Object("FuelScreen").SetActive(false);
        IronSource.Agent.rewardedVideoLoaded = true;
        Game.Object("FuelScreen").SetActive(true);
        Assert.True(Game.Object("1Gallon").activeSelf);
        Assert.False(Game.Object("RateUs").activeSelf);
        Assert.Contains("Rewarded video shown", Game.Log(Game.Get<FuelScreen>("FuelScreen").OnBuy1Gallon));
        Assert.Equal(2f, PlayerPrefs.GetFloat("Fuel"));
    }

    [Fact]
    public void RatingOpensTheStoreAndGivesFiveGallonsOnce()
    {
        var shop = Open(money: 0f, fuel: 0f);

        Assert.Contains("OpenURL: market://details?id=", Game.Log(shop.OnRateUsClick));
        Assert.Equal(5f, PlayerPrefs.GetFloat("Fuel"));
        Assert.True(Game.Object("PurchaseSuccess").activeSelf);

        // With the tank emptied a second reward would be visible, yet fuel stays at 0 while the
        // store still opens.
        PlayerPrefs.SetFloat("Fuel", 0f);
        Assert.Contains("OpenURL: market://details?id=", Game.Log(shop.OnRateUsClick));
        Assert.Equal(0f, PlayerPrefs.GetFloat("Fuel"));
    }

    [Fact]
    public void FillingTheTankShowsThePopUpAndPlaysItsSound()
    {
        Game.Load(fuel: 1f);

        var log = Game.Log(Game.Get<FuelScreen>("FuelScreen").SetFuelFull);

        Assert.Equal(5f, PlayerPrefs.GetFloat("Fuel"));
        Assert.Equal("Your fuel tank is full.", Game.Text("FuelPopUpMessage"));
        Assert.Contains("Sound: FullFuel", log);
    }

    [Fact]
    public void ClosingIsRefusedWhileEmptyAndGivesCanPlayBackOnlyAfterAnEmptyOpening()
    {
        // An empty tank blocks closing. CanPlay is set on close only when the screen was opened
        // empty, not when it opened with 3 gallons.
        var shop = Open(money: 15f, fuel: 0f);
        shop.OnCloseButton();
        Assert.True(Game.Object("FuelScreen").activeSelf);

        shop.OnBuy5Gallon();
        shop.OnCloseButton();
        Assert.False(Game.Object("FuelScreen").activeSelf);
        Assert.True(GameControl.manager.CanPlay);

        shop = Open(money: 15f, fuel: 3f);
        shop.OnCloseButton();
        Assert.False(Game.Object("FuelScreen").activeSelf);
        Assert.False(GameControl.manager.CanPlay);
    }

    [Fact]
    public void GodRaysTurnOnlyWhileThePurchaseSucceeded()
    {
        var shop = Open(money: 15f, fuel: 0f);
        var godRays = Game.Get<Transform>("GodRays");
        // The rays stay near 0 degrees while no purchase has succeeded and reach about 45 degrees
        // a second after one does.
        Game.Wait(1f);
        Assert.Equal(0f, godRays.eulerAngles.z, 1);

        shop.OnBuy5Gallon();
        Game.Wait(1f);
        Assert.Equal(45f, godRays.eulerAngles.z, 0);
    }

    [Fact]
    public void PopUpsPlayTheirSoundsOnShowAndHide()
    {
        Game.Load();
        var popUp = Game.Object("FuelPopUp");

        // These sounds come from activating and deactivating the pop-up object itself.
        Assert.Contains("Sound: PopUpShow", Game.Log(() => popUp.SetActive(true)));
        Assert.Contains("Sound: PopUpHide", Game.Log(() => popUp.SetActive(false)));
    }
}
