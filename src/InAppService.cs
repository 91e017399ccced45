/*
 * Handles the remove-ads purchase. InAppView hides its button when the product is already owned,
 * or when a purchase or restore completes. UnibillService wraps Unibiller's static events, tracks
 * whether the biller is ready, and keeps one pending completion callback.
 */
using System;
using UnityEngine;
using Zenject;
using Unibill.Impl;
using Unibill;

public class InAppView:MonoBehaviour
{
	public GameObject RemoveAdsButton;
	public bool ClearTransactionsOnRun;
	[Inject]
	private IInAppService _inAppService;

	[PostInject]
	private void Initialize()
	{
		if (ClearTransactionsOnRun)
			Unibiller.clearTransactions ();

		if (_inAppService.IsPurchased ("es.evrovio.games.beatdefense.removeads"))
		{
			RemoveAdsButton.SetActive (false);
		}
	}

	public void BuyRemoveAds()
	{
		_inAppService.StartPurchase ("es.evrovio.games.beatdefense.removeads", ()=> {RemoveAdsButton.SetActive (false);});
	}

	public void RestorePurchases ()
	{
		_inAppService.RestorePurchases (() => {RemoveAdsButton.SetActive (false);});
	}
}


public class UnibillService:IInAppService
{
	/// <summary>
	/// Only the latest callback is kept; a second StartPurchase or RestorePurchases before
	/// completion replaces the first.
	/// </summary>
	private Action onPurchase;
	private bool _initialized;
	public bool IsReady { get { return _initialized; } }

	[PostInject]
	private void Initialize()
	{
		// Ready on any state except CRITICAL_ERROR; until then StartPurchase and RestorePurchases
		// return without doing anything.
		Unibiller.onBillerReady += state => 
		{
			if (state == UnibillState.CRITICAL_ERROR)
				_initialized = false;
			else
				_initialized = true;
		};

		Unibiller.onPurchaseComplete +=  (obj) => 
		{
			// Runs whichever callback was stored last, for any completed purchase.
			onPurchase();
		};

		Unibiller.Initialise ();
	}

	public void StartPurchase (string bundleId, Action onPurchaseComplete)
	{
		if (!_initialized)
			return;
		onPurchase = onPurchaseComplete;
		Unibiller.initiatePurchase (bundleId, string.Empty);
	}

	public void RestorePurchases (Action onPurchaseComplete)
	{
		if (!_initialized)
			return;
		onPurchase = onPurchaseComplete;
		Unibiller.restoreTransactions ();
	}

	public bool IsPurchased (string bundleId)
	{
		// Owned when Unibill reports at least one purchase of the id.
		return Unibiller.GetPurchaseCount (bundleId) > 0;
	}
}
