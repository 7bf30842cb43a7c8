/*
 * Singleton that is created on first access and kept across scene loads. It works out the player's
 * stats as equipped item value plus trained stat. It also tracks when an ad was last shown, opens
 * scenes by name, and updates the builder data each frame.
 */
using UnityEngine;
using System.Collections;

public class GameBaseMgr : MonoBehaviour {

	private static GameBaseMgr m_instance = null;
	/// <summary>
	/// Creates its own GameObject on first use, so no scene needs to contain one.
	/// </summary>
	static public GameBaseMgr Instance
	{
		get
		{
			if(null == m_instance)
			{
				GameObject go = new GameObject("GameBaseMgr");

				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<GameBaseMgr>();
			}
			
			return m_instance;
		}
	}
	
	public float m_adShowStartTime = 0.0f;

	/// <summary>
	/// True once more than 1 second of real time has passed since ShowAd. Because the start time
	/// begins at 0, it is also true after the first second of play. realtimeSinceStartup ignores
	/// timeScale.
	/// </summary>
	public bool IsAdShowTime()
	{
		return (getElapsedAdShowTime > 1.0f);
	}
	
	public float getElapsedAdShowTime
	{
		get { return Time.realtimeSinceStartup - m_adShowStartTime; }
	}

	public void ShowAd()
	{
		m_adShowStartTime = Time.realtimeSinceStartup;		
	}

	/// <summary>
	/// Example: equipped hp 50 plus stat_hp 30 gives max HP 80. Attack and defence are summed the
	/// same way.
	/// </summary>
	public long GetMaxHp()
	{
		return (XcSingleton<GameInfoMgr>.Instance.invenData.GetEquipValue(eABILITY_TYPE.hp) + XcSingleton<GameInfoMgr>.Instance.gameData.stat_hp);
	}
	
	public long GetAttack()
	{
		return (XcSingleton<GameInfoMgr>.Instance.invenData.GetEquipValue(eABILITY_TYPE.attack)  + XcSingleton<GameInfoMgr>.Instance.gameData.stat_attack);
	}
	
	public long GetDefence()
	{
		return (XcSingleton<GameInfoMgr>.Instance.invenData.GetEquipValue(eABILITY_TYPE.defence) + XcSingleton<GameInfoMgr>.Instance.gameData.stat_defence);
	}
	
	public void CheckLoad()
	{
		XcSingleton<TableMgr>.Instance.CheckLoad();
		XcSingleton<GameInfoMgr>.Instance.CheckLoad();
	}

	public void OpenMakeScene()
	{
		OpenScene( "MakeScene" );
	}

	public void OpenCastleScene()
	{
		OpenScene( "CastleScene" );
	}

	public void OpenMainScene()
	{
		OpenScene( "MainScene" );
	}

	public void OpenGameScene()
	{
		OpenScene( "GameScene" );
	}

	public void OpenLandScene()
	{
		OpenScene( "BuilderScene" );
	}

	public void OpenRandomPlay()
	{
		OpenScene( "RandomGameScene" );
	}
	
	/// <summary>
	/// Loads synchronously and replaces the current scene; this object survives the load.
	/// </summary>
	public void OpenScene( string _scene )
	{
		Application.LoadLevel( _scene );
	}

	IEnumerator LoadingScene( string _scene )
	{
		yield return Application.LoadLevelAsync( _scene );
	}

	void Awake()
	{
		
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		XcSingleton<GameInfoMgr>.Instance.builderData.Update();
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}
}
