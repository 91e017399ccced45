/*
 * Posts the current level number and score as an FB feed story. If the player is not logged in, it
 * first logs in with email and publish permissions, and a failed login ends without posting.
 */
using Assets._BeatDefense.Scripts.Game;
using Assets._BeatDefense.Scripts.Game.Scores;
using UnityEngine;
using Assets.RhythmDefense.Scripts.Game;
using Zenject;

public class ShareStory : MonoBehaviour
{
	[Inject]
	private IGame _game;
	[Inject]
	private IScore _score;

	[PostInject]
	public void Initialize()
	{
	}

	public void Brag()
	{
		if (FB.IsLoggedIn)
		{
			PublishFeedStory();
		}
		else
		{
			LoginAndThenSendFeed();
		}
	}

	private void LoginAndThenSendFeed()
	{
		FB.Login("email,publish_actions", LoginCallBack);
	}

	private void LoginCallBack(FBResult result)
	{
		if (result.Error != null)
		{
			//Error while logging in
			return;
		}
		PublishFeedStory();
	}

	private void PublishFeedStory()
	{
		// Both texts are localised format strings: the caption receives the one-based level and
		// the score, and the name receives only the level.
		string description = string.Format(Language.Get("fb_link_caption"), _game.NaturalLevelNumber, _score.Value);
		string message    = string.Format(Language.Get("fb_link_name"), _game.NaturalLevelNumber);

		var url = "http://onelink.to/pukv6s";
		var image = "http://images.example/wp-content/uploads/sites/10/2015/04/fbfeed.png";

		FB.Feed(
			string.Empty,
			url,
			message,
			description,
			string.Empty,
			image,
			string.Empty,
			string.Empty,
			string.Empty,string.Empty,
			null, null
			);
	}

}
