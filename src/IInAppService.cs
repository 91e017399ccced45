/*
 * Contract for in-app purchases: readiness, purchase, restore and ownership checks.
 */
using System;

public interface IInAppService
{
	bool IsReady { get; }

	void StartPurchase(string bundleId, Action onPurchaseComplete);
	void RestorePurchases(Action onPurchaseComplete);
	bool IsPurchased(string bundleId);
}
