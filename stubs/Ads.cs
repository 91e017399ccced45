// Stand-in for the Unity Ads service: ready once initialised; an ad shows for a few seconds on the
// host's frames, logging its zone, and then reports that it finished.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		private const float AdLength = 3f;
		private static bool _initialized;

		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId)
		{
			_initialized = true;
		}

		public static bool isReady(string zoneId)
		{
			return _initialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("Advertisement: showing " + zoneId);
			var ad = new GameObject("Advertisement").AddComponent<ShownAd>();
			ad.StartCoroutine(ad.Show(options));
		}

		private class ShownAd : MonoBehaviour
		{
			public IEnumerator Show(ShowOptions options)
			{
				yield return new WaitForSeconds(AdLength);
				Debug.Log("Advertisement: finished");
				gameObject.SetActive(false);
				if (options.resultCallback != null)
					options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
