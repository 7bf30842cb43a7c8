using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Leaderboard and achievements through Social: login, the score report, and the local user's rank
/// and best read back from the board.
/// </summary>
public class CloudMgr : XcSingleton<CloudMgr>
{
	private const string leaderboardId = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Social's default platform needs no setup.
	/// </summary>
	public void Init()
	{
	}

	/// <summary>
	/// The loading image stays up until the answer comes.
	/// </summary>
	public void Login()
	{
		XcSingleton<UIMsgBoxMgr>.Instance.OpenLoadingImg();
		Social.localUser.Authenticate( OnLogin );
	}

	void OnLogin( bool _success )
	{
		XcSingleton<UIMsgBoxMgr>.Instance.CloseLoadingImg();
		if( _success )
		{
			LoadScore();
		}
	}

	/// <summary>
	/// A stored report reads the board back, so the best and rank follow; the best is saved.
	/// </summary>
	public void SetScore( long _score )
	{
		Social.ReportScore( _score, leaderboardId, OnReportScore );
	}

	void OnReportScore( bool _success )
	{
		if( _success )
		{
			LoadScore();
		}
	}

	public void LoadScore()
	{
		Social.LoadScores( leaderboardId, OnLoadScores );
	}

	void OnLoadScores( IScore[] _scores )
	{
		foreach( IScore score in _scores )
		{
			if( score.userID != Social.localUser.id )
			{
				continue;
			}

			XcSingleton<GameInfoMgr>.Instance.rank = score.rank;
			XcSingleton<GameInfoMgr>.Instance.gameData.SetBestScore( score.value );
			XcSingleton<GameInfoMgr>.Instance.Save();
		}
	}

	public void ShowRank()
	{
		Social.ShowLeaderboardUI();
	}

	public void ShowAchievement()
	{
		Social.ShowAchievementsUI();
	}
}
