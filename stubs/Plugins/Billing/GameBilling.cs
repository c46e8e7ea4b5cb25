// Stand-in of the outside service that sells the full version and the removal of ads (the store's
// billing). GameBilling hands out the billing service; the default service answers unpaid: billing
// is available and a price is shown, but a purchase never completes (its callback is never called)
// and a restore restores nothing. Only a test may set Service to a service of its own.
using System;
using UnityEngine;

public interface IBillingService
{
	bool IsBillingAvailable();
	string GetUnlockFullPrice();
	void BuyFullVersion(Action onBought);
	void BuyRemoveAds(Action onBought);
	void RestorePurchases();
}

public static class GameBilling
{
	public static IBillingService Service { get; set; } = new UnpaidBillingService();

	public static IBillingService GetBillingService()
	{
		return Service;
	}
}

public class UnpaidBillingService : IBillingService
{
	public bool IsBillingAvailable()
	{
		return true;
	}

	public string GetUnlockFullPrice()
	{
		return "$2.99";
	}

	public void BuyFullVersion(Action onBought)
	{
		Debug.Log("Billing stand-in: buying the full version was asked; the purchase never completes");
	}

	public void BuyRemoveAds(Action onBought)
	{
		Debug.Log("Billing stand-in: removing ads was asked; the purchase never completes");
	}

	public void RestorePurchases()
	{
		Debug.Log("Billing stand-in: restore was asked; there is nothing to restore");
	}
}
