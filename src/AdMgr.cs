using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads: a banner, an interstitial popup when one is ready, and a rewarded ad that pays 10 to 18
/// cash when watched to the end.
/// </summary>
public class AdMgr : XcSingleton<AdMgr>
{
	private const string gameId = "YOUR_GAME_ID";
	private const string bannerPlacement = "banner";
	private const string popupPlacement = "video";
	private const string rewardPlacement = "rewardedVideo";

	public void Init()
	{
		Advertisement.Initialize( gameId );
	}

	public void OpenBanner()
	{
		Advertisement.Banner.Show( bannerPlacement );
	}

	public void OpenPopup()
	{
		if( Advertisement.IsReady( popupPlacement ) )
		{
			Advertisement.Show( popupPlacement );
		}
	}

	/// <summary>
	/// Starts GameBaseMgr's wait before the next ad when the ad is shown.
	/// </summary>
	public void ShowAds()
	{
		if( false == Advertisement.IsReady( rewardPlacement ) )
		{
			return;
		}

		GameBaseMgr.Instance.ShowAd();
		Advertisement.Show( rewardPlacement, new ShowOptions { resultCallback = OnRewardResult } );
	}

	void OnRewardResult( ShowResult _result )
	{
		if( ShowResult.Finished != _result )
		{
			return;
		}

		XcSingleton<GameInfoMgr>.Instance.gameData.AddCash( Random.Range( 10, 19 ) );
		XcSingleton<GameInfoMgr>.Instance.Save();
	}
}
