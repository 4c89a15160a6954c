/*
 * Drives the Garage scene by taps and checks coins, PlayerPrefs and the car in the next race;
 * coins and text come from MenuTests through using static.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;
using static MenuTests;

public class GarageTests : EngineTest {
	static bool shown(string name) { return find<BivaluedAnimationController>(name).isAnimationTrue(); }

	[Fact]
	public void boughtColorIsSavedAndWornInTheRace() {
		StoreInventory.GiveItem(DataIAP.COINS_ID, 120);
		load("Garage");
		Assert.Null(GameObject.Find("ColorBuy"));
		click("Next1");
		// ColorBuy is absent until Next1 shows the next color, which costs 50; buying it leaves
		// 120 − 50 = 70 coins.
		Assert.Equal("50", text("ColorCustCost"));
		click("ColorBuy");
		Assert.True(shown("BuyCustomizationDialog"));
		Assert.Equal("50", text("CustomCost"));
		click("CustomOk");
		Assert.False(shown("BuyCustomizationDialog"));
		Assert.Equal(70, coins());
		Assert.Equal(1, PlayerPrefs.GetInt("colorCust"));
		Assert.Null(GameObject.Find("ColorBuy"));
		load("Game");
		Assert.Equal("color1", find<SpriteRenderer>("Body").sprite.name);
		Assert.Empty(errors);
	}

	[Fact]
	public void upgradeRaisesTheLevelForTheShownCost() {
		StoreInventory.GiveItem(DataIAP.COINS_ID, 250);
		load("Garage");
		Assert.Equal("200", text("InjectorCost"));
		click("Upgrade0");
		Assert.Equal("200", text("BuyCost"));
		click("BuyOk");
		Assert.Null(GameObject.Find("BuyDialog"));
		Assert.Equal(50, coins());
		Assert.Equal("2", text("InjectorLevel"));
		// After one upgrade the injector is at level 2, and the next level costs 220.
		Assert.Equal("220", text("InjectorCost"));
		load("Game");
		Assert.Equal(0.018f, find<BodyScript>("Body").fuelSpend);
		Assert.Empty(errors);
	}

	[Fact]
	public void aHiddenDialogsButtonTakesNoTap() {
		StoreInventory.GiveItem(DataIAP.COINS_ID, 450);
		load("Garage");
		click("Upgrade0");
		Vector3 ok = GameObject.Find("BuyOk").transform.position;
		// With 450 coins the first tap buys for 200, leaving 250. The dialog is gone, so the
		// second tap at the same point must buy nothing; otherwise the coins would drop to 30.
		click("BuyOk");
		click(ok);
		Assert.Equal(250, coins());
		Assert.Equal("2", text("InjectorLevel"));
	}

	[Fact]
	public void tooFewCoinsOrTopLevelBuysNothing() {
		PlayerPrefs.SetInt("currentTankSizeLevel", 9);
		StoreInventory.GiveItem(DataIAP.COINS_ID, 30);
		load("Garage");
		// Tank level 9 is shown as FULL and its upgrade opens no dialog. 30 coins, short of the
		// 200 injector cost, open the coins dialog instead.
		Assert.Equal("FULL", text("TankSizeCost"));
		click("Upgrade3");
		Assert.Null(GameObject.Find("BuyDialog"));
		Assert.False(shown("BuyCoinsDialog"));
		click("Upgrade0");
		Assert.Null(GameObject.Find("BuyDialog"));
		Assert.True(shown("BuyCoinsDialog"));
		click("CoinsClose");
		Assert.False(shown("BuyCoinsDialog"));
		click("Next0");
		click("WheelBuy");
		Assert.True(shown("BuyCoinsDialog"));
		Assert.False(shown("BuyCustomizationDialog"));
		Assert.Equal(30, coins());
		Assert.Equal(0, PlayerPrefs.GetInt("wheelCust"));
		Assert.Equal(9, PlayerPrefs.GetInt("currentTankSizeLevel"));
		Assert.Empty(errors);
	}
}
