using System.Collections.Generic;

/// <summary>
/// Sends the game's events to Unity Analytics.
/// </summary>
public class AnalyticsMgr : XcSingleton<AnalyticsMgr>
{
	/// <summary>
	/// Unity Analytics starts with the player; nothing to set up.
	/// </summary>
	public void Init()
	{
	}

	public void SendGamePlay()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add( "score", XcSingleton<GameInfoMgr>.Instance.gameData.getScore );

		UnityEngine.Analytics.Analytics.CustomEvent( "gamePlay", data );
	}
}
