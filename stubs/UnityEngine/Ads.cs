// Stand-in for the ad network SDK (Unity Ads, UnityEngine.Advertisements) that AdMgr calls: every ad is ready, a shown ad counts as watched (Finished) and its result comes back on a later frame; shows and banners are logged with Debug.Log.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId)
		{
			Show(placementId, null);
		}

		// The ad "plays" at once; its result is answered on a later frame by a hidden runner, as the SDK answers from its own object.
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement.Show " + placementId);

			if (options != null && options.resultCallback != null)
			{
				AdResultRunner.Answer(options.resultCallback, ShowResult.Finished);
			}
		}

		public static class Banner
		{
			public static void Show(string placementId)
			{
				Debug.Log("Advertisement.Banner.Show " + placementId);
			}

			public static void Hide(bool destroy)
			{
				Debug.Log("Advertisement.Banner.Hide destroy=" + destroy);
			}
		}
	}

	// Hidden object kept across scene loads (made again after Engine.Reset destroyed it) that runs the result callbacks.
	internal class AdResultRunner : MonoBehaviour
	{
		private static AdResultRunner s_Runner;

		internal static void Answer(Action<ShowResult> callback, ShowResult result)
		{
			if (s_Runner == null)
			{
				GameObject go = new GameObject("AdResultRunner");
				DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<AdResultRunner>();
			}

			s_Runner.StartCoroutine(AnswerLater(callback, result));
		}

		private static IEnumerator AnswerLater(Action<ShowResult> callback, ShowResult result)
		{
			yield return null;

			callback(result);
		}
	}
}
