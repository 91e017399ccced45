/*
 * Contract for interstitial and banner ads, with callbacks around the start and finish of an ad.
 */
using System;

namespace Assets.RhythmDefense.Scripts.Game.Ads
{
    public interface IAdSystem
    {
        Action OnStartShowingAd { get; set; }
        Action OnFinishedShowingAd { get; set; }

        void ShowInterstitial();
        void ShowBanner();
        void HideBanner();
    }
}
