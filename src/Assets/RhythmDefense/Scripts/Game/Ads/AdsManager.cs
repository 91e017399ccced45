/*
 * An implementation of IAdsManager that has no members.
 */
namespace Assets.RhythmDefense.Scripts.Game.Ads
{
	public class AdsManager : IAdsManager
	{
	}
}
