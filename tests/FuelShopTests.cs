using UnityEngine;
using Xunit;

public class FuelShopTests
{
    [Fact]
    public void BuyingAFullTankTakesThePriceFillsTheTankAndShowsTheMoney()
    {
        Game.Load(money: 50f, fuel: 1f);
        Game.Object("FuelScreen").SetActive(true);

        Game.Get<FuelScreen>("FuelScreen").OnBuyFullTank();

        Assert.Equal(30f, PlayerPrefs.GetFloat("Money"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("Fuel"));
        Assert.Equal("$ 30.00", Game.Text("MoneyText"));
        Assert.True(Game.Object("PurchaseSuccess").activeSelf);
    }
}
