/*
 * An interface with no members, implemented by AdsManager.
 */
namespace Assets.RhythmDefense.Scripts.Game.Ads
{
    public interface IAdsManager
    {
    }
}
