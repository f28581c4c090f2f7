/*
 * Exercises InAppManager through commands after Play has started the game and its store.
 * approvePurchases, set to false by the base constructor, decides whether a purchase is declined
 * or processed, and results are read from printed log lines, saved prefs and the user's coins.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : GameTest
{
	[Fact]
	public void StoreStartsAndAnUnpaidCoinPackGivesNothing ()
	{
		// Purchases are declined by default, so the 15000 pack prints a PaymentDeclined failure
		// and adds no coins.
		Play ("InAppManager BuyConsumable 15000");
		Assert.Contains ("OnInitialized: PASS", Printed);
		Assert.Contains ("OnPurchaseFailed: FAIL. Product: 'iap_15000_coins', PurchaseFailureReason: PaymentDeclined", Printed);
		Assert.Equal (0, GAME.instance.user.coins);
	}

	[Fact]
	public void ApprovedCoinPackCreditsAndSavesItsCoins ()
	{
		StandInStore.approvePurchases = true;
		// Both packs are credited: 45000 plus 95000 gives 140000, in memory and in prefs.
		Play ("InAppManager BuyConsumable 45000", "InAppManager BuyConsumable 95000");
		Assert.Equal (140000, GAME.instance.user.coins);
		Assert.Equal (140000, PlayerPrefs.GetInt ("UR_Coins"));
	}

	[Fact]
	public void OtherCoinAmountsBuyNothing ()
	{
		StandInStore.approvePurchases = true;
		// 1000 is not a pack amount that is sold, so no purchase is even started.
		Play ("InAppManager BuyConsumable 1000");
		Assert.DoesNotContain ("Purchasing product", Printed);
		Assert.Equal (0, GAME.instance.user.coins);
	}

	[Fact]
	public void NonConsumableAndSubscriptionAreSoldWithTheirStoreIds ()
	{
		Play ("InAppManager BuySubscription");
		// The declined subscription reports its store-specific id, while processed purchases
		// report the plain product ids.
		Assert.Contains ("Product: 'com.unity3d.subscription.original', PurchaseFailureReason: PaymentDeclined", Printed);
		StandInStore.approvePurchases = true;
		Run ("InAppManager BuyNonConsumable", "InAppManager BuySubscription");
		Assert.Contains ("ProcessPurchase: PASS. Product: 'nonconsumable'", Printed);
		Assert.Contains ("ProcessPurchase: PASS. Product: 'subscription'", Printed);
	}

	[Fact]
	public void RestoreRunsOnApplePlatformsOnly ()
	{
		Play ("InAppManager RestorePurchases");
		Assert.Contains ("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Printed);
		// The platform is changed after Play, and the next restore then goes on instead of
		// failing.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Run ("InAppManager RestorePurchases");
		Assert.Contains ("RestorePurchases continuing: True", Printed);
	}

	[Fact]
	public void BuyingOrRestoringBeforeTheStoreIsReadyOnlyLogs ()
	{
		StandInStore.approvePurchases = true;
		Play ();
		// Clearing the static controller fields after the store has started makes buy and restore
		// treat it as not initialised, so they only log and coins stay 0 even with approval on.
		ForgetStore ();
		Run ("InAppManager BuyConsumable 15000", "InAppManager RestorePurchases");
		Assert.Contains ("BuyProductID FAIL. Not initialized.", Printed);
		Assert.Contains ("RestorePurchases FAIL. Not initialized.", Printed);
		Assert.Equal (0, GAME.instance.user.coins);
	}
}
