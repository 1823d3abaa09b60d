/*
 * Each test starts and ends with a reset engine and no granted purchases, so objects, taps and
 * products do not carry over. The button tests put a CLButtonView and a Button on a bare
 * GameObject, run one step, then tap through EventSystem and count listener calls. The billing
 * tests call IAPManager.BuyProductID and check which callback answered.
 */
using System;
using CLViews;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// Needs in the build: CLViews.CLButtonView (+ CLUIComponentView, CLTextView, CLUIType) and IAPManager, and the engine
// stand-in's UI, EventSystems (EventSystem.Tap) and Purchasing (TestStore is internal, visible to Game.Tests only).
// The engine's state is process-wide, so it sits in the non-parallel collection.
[Collection("PersistentDataPath")]
public class UiAndBillingTests : IDisposable
{
	/// <summary>
	/// The same id is granted in TestStore and bought through IAPManager.
	/// </summary>
	const string AdsHide = "com.belmelix.stellightmusicgame.adshide";

	public UiAndBillingTests() { EngineHost.Reset(); TestStore.ClearPurchases(); }
	public void Dispose() { EngineHost.Reset(); TestStore.ClearPurchases(); }

	[Fact]
	public void JustOnceButtonReactsToTheFirstTapOnly()
	{
		var go = new GameObject("ok");
		var view = go.AddComponent<CLButtonView>();
		view.button = go.AddComponent<Button>();
		view.SetJustOnce(true);
		int clicks = 0;
		view.AddOnClickListener(() => clicks++);
		EngineHost.Step();

		// Only the first tap's result is checked; the second is ignored, and the counter staying
		// at 1 shows it did nothing.
		Assert.True(EventSystem.Tap(go));
		EventSystem.Tap(go);

		Assert.Equal(1, clicks);
		Assert.False(view.button.enabled);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void DisabledButtonIgnoresTapsUntilEnabledAgain()
	{
		var go = new GameObject("ok");
		var view = go.AddComponent<CLButtonView>();
		view.button = go.AddComponent<Button>();
		int clicks = 0;
		view.AddOnClickListener(() => clicks++);
		EngineHost.Step();

		// While disabled, a tap adds no click; once enabled again, the same tap counts once.
		view.SetEnable(false);
		EventSystem.Tap(go);
		Assert.Equal(0, clicks);
		Assert.False(view.IsEnable());

		view.SetEnable(true);
		EventSystem.Tap(go);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void PurchaseIsAnsweredUnpaidUnlessTheStoreGrantsIt()
	{
		var iap = new GameObject("iap").AddComponent<IAPManager>();
		Product paid = null;
		PurchaseFailureReason? failed = null;
		IAPManager.SuccessEvent ok = p => paid = p;
		IAPManager.FailureEvent ng = (p, r) => failed = r;

		// The call returns None even when the store declines; the decline arrives only through the
		// failure callback, as PaymentDeclined.
		Assert.Equal(IAPManager.BuyFailureReason.None, iap.BuyProductID(AdsHide, "player", ok, ng));
		Assert.Equal(PurchaseFailureReason.PaymentDeclined, failed);
		Assert.Null(paid);

		// Clearing failed lets the second call show that it raised no failure.
		failed = null;
		TestStore.SetPurchase(AdsHide);
		Assert.Equal(IAPManager.BuyFailureReason.None, iap.BuyProductID(AdsHide, "player", ok, ng));
		Assert.Null(failed);
		Assert.Equal(AdsHide, paid.definition.id);
		Assert.True(paid.hasReceipt);
	}

	[Fact]
	public void UnknownProductIsRefusedBeforeTheStoreIsAsked()
	{
		var iap = new GameObject("iap").AddComponent<IAPManager>();
		bool called = false;
		// An unknown id returns UnknownItem, and neither callback runs.
		var reason = iap.BuyProductID("no.such.item", "player", p => called = true, (p, r) => called = true);
		Assert.Equal(IAPManager.BuyFailureReason.UnknownItem, reason);
		Assert.False(called);
	}
}
