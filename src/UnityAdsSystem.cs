/*
 * Implements IAdSystem with Unity Ads. The service is initialised after injection, and
 * ShowInterstitial plays an ad from a single zone, wrapped by the optional start and finish
 * callbacks.
 */
using System;
using Assets.RhythmDefense.Scripts.Game.Ads;
using Assets.RhythmDefense.Scripts.Game.Saves;
using UnityEngine.Advertisements;
using Zenject;

public class UnityAdsSystem : IAdSystem
{
	private const string GameId = "YOUR_UNITY_ADS_GAME_ID";
	private const string AdZone = "defaultVideoAndPictureZone";

	[Inject]
	private ISave _save;

	// Use this for initialization
	[PostInject]
	public void Initialize()
	{
		var userId = _save.UserId();
		Advertisement.allowPrecache = true;
		Advertisement.Initialize(GameId);
	}

	public Action OnStartShowingAd { get; set; }
	public Action OnFinishedShowingAd { get; set; }

	public void ShowInterstitial()
	{
		// When no ad is ready, nothing is shown and neither callback fires.
		if (Advertisement.isReady(AdZone))
		{
			if (OnStartShowingAd != null)
				OnStartShowingAd();
			Advertisement.Show(AdZone, new ShowOptions {resultCallback = result =>
			{
				if (OnFinishedShowingAd != null)
					OnFinishedShowingAd();
			}});
		}
	}

	public void ShowBanner()
	{
	}

	public void HideBanner()
	{
	}
}
