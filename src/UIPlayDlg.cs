/*
 * Battle screen controller, reached by other dialogs as a singleton, that binds the player and
 * monster info panels at start. It also hides the pause, quick-slot, result and ready dialogs,
 * puts the game logic into the ready state and shows the current score. Every frame, Escape
 * toggles the pause dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayDlg : MonoSingletonBase< UIPlayDlg>
{
	public Button btnPause;
	public UIPauseDlg pauseDlg;

	public UIEntityInfo playerEntity;
	public UIEntityInfo enemyEntity;

	public UIResultDlg resultDlg;

	public UIReadyDlg readyDlg;

	public EQ_Manager_Chibi player;
	public EQ_Manager_Chibi enemy;

	public UIQuickSlotDlg quickDlg;

	public UIShowTalk playerTalk;
	public UIShowTalk monsterTalk;

	public Text textScore;

	void OnClick_Pause()
	{
		pauseDlg.Open();
	}

	public override void Awake()
	{
		base.Awake();

		// Called before Start reads the user and monster from the game logic manager.
		GameBaseMgr.Instance.CheckLoad();

		if( null != btnPause)
		{
			btnPause.onClick.AddListener( XcSingleton< SoundMgr>.Instance.PlayBtnSound);
			btnPause.onClick.AddListener( OnClick_Pause);
		}
	}
	
	void Start ()
	{
		playerEntity.SetEntity( MonoSingletonBase< GameLogicMgr>.Instance.user );
		enemyEntity.SetEntity( MonoSingletonBase< GameLogicMgr>.Instance.monster );

		pauseDlg.Close();

		quickDlg.Close();
		resultDlg.Close();
		
		player.SetCharParts();

		readyDlg.Close();

		MonoSingletonBase< GameLogicMgr>.Instance.SetState( eGAME_STATE.ready);

		if( null != textScore)
		{
			textScore.text = XcSingleton<GameInfoMgr>.Instance.gameData.getScore.ToString();
		}
	}

	void Update ()
	{
		ExitUpdate();
	}

	public void ExitUpdate()
	{
		// GetKeyDown is true only in the frame the key goes down, so holding Escape toggles the
		// pause dialog once rather than every frame.
		if( false == Input.GetKeyDown( KeyCode.Escape))
		{
			return;
		}
		
		if( true == pauseDlg.isOpen)
		{
			pauseDlg.Close();
		}
		else
		{
			pauseDlg.Open();
		}
	}
}
