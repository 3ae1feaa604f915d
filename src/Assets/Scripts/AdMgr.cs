/*
 * Shows Unity Ads banners, interstitials and rewarded videos. A shown interstitial stamps the
 * user's ad time. A rewarded video's outcome only sets GameMgr.waitAdRewardType, so nothing is
 * granted on this path.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using DataType;

public class AdMgr : MonoBehaviour
{
	public static AdMgr instance = null;

	private const string BANNER_ID = "banner";
	private const string INTERSTITIAL_ID = "video";
	private const string REWARD_VIDEO_ID = "rewardedVideo";

	private void Awake()
	{
		instance = this;
	}

	public void RequestBanner()
	{
		Advertisement.Banner.Show(BANNER_ID);
	}

	public void RemoveBanner()
	{
		Advertisement.Banner.Hide(true);
	}

	public void ShowInterstitial()
	{
		// If no interstitial is ready, it returns without showing one and without stamping the ad
		// time.
		if (!Advertisement.IsReady(INTERSTITIAL_ID))
		{
			return;
		}

		Advertisement.Show(INTERSTITIAL_ID);

		DataMgr.instance.user.SetAdTime(AD_TYPE.INTERSTITIAL);
	}

	public bool IsRewardVideoLoaded()
	{
		return Advertisement.IsReady(REWARD_VIDEO_ID);
	}

	public void ShowRewardVideo(AD_TYPE type)
	{
		// A video that is not ready goes through the same path as a failed one, so ONEMORE_VIDEO
		// still gets its cancel value.
		if (!Advertisement.IsReady(REWARD_VIDEO_ID))
		{
			this.RewardVideoResult(type, ShowResult.Failed);
			return;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = (ShowResult result) =>
		{
			this.RewardVideoResult(type, result);
		};

		Advertisement.Show(REWARD_VIDEO_ID, options);
	}

	// 보상은 GameMgr.Update 에서 처리
	private void RewardVideoResult(AD_TYPE type, ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			GameMgr.instance.waitAdRewardType = type;
		}
		else if (type == AD_TYPE.ONEMORE_VIDEO)
		{
			GameMgr.instance.waitAdRewardType = AD_TYPE.ONEMORE_VIDEO_CANCEL;
		}
	}
}
