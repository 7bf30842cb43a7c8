/*
 * Runs a turn-based duel between user and monster through SetState. ready resets both sides and
 * gives the user the first turn. attack runs the current target's FSM, and attack_end passes the
 * turn to the other side. attack_ready either goes to result when either HP is 0 or below, or
 * starts the next turn: the quick dialog for the user, an automatic book choice for the monster.
 * In result, Update waits 1.5 s before opening the result dialog.
 */
using UnityEngine;

public class GameLogicMgr : MonoSingletonBase<GameLogicMgr>
{
	public MonsterEntity monster;
	public UserEntity user;

	public int level = 1;
	public eGAME_STATE m_gameState;
	private Entity m_target = null;

	public eGAME_STATE getGameState
	{
		get
		{
			return m_gameState;
		}
	}

	public Entity getTarget
	{
		get
		{
			return m_target;
		}
	}

	public void SetTarget( Entity _target )
	{
		m_target = _target ;
	}

	public void SetState( eGAME_STATE _state )
	{
		m_gameState = _state ;
		switch( m_gameState )
		{
		case eGAME_STATE.ready :
		{
			user.Init() ;
			monster.Init() ;

			SetTarget( user) ;
			MonoSingletonBase<UIPlayDlg>.Instance.readyDlg.Open() ;

			MonoSingletonBase<UIPlayDlg>.Instance.quickDlg.Open() ;

			// Looks up the stage for score + 1; if none exists, the monster's opening line is
			// skipped, but both dialogs are already open.
			StageRecord record = XcSingleton<TableMgr>.Instance.stageTable.GetRecord( (int)(XcSingleton<GameInfoMgr>.Instance.gameData.getScore + 1)) ;
			if( record == null )
			{
				return ;
			}

			// The integer overload of Random.Range excludes its upper bound, so text ids 1000 to
			// 1010 are picked.
			MonoSingletonBase<UITalkDlg>.Instance.Open_monster( XcSingleton<TableMgr>.Instance.stringTable.GetText( Random.Range( 1000,1011))) ;
		}
			break ;
		case eGAME_STATE.attack :
			{
				getTarget.m_fsmMgr.SetState( eFSM_STATE.run );
			}
			break;
		case eGAME_STATE.attack_end:
			{
				if( getTarget.entityType == eENTITY_TYPE.user )
				{
					SetTarget( monster );
					// SetState calls itself here, so the turn change runs straight into
					// attack_ready.
					SetState( eGAME_STATE.attack_ready );
				}
				else
				{
					SetTarget( user );
					SetState( eGAME_STATE.attack_ready );
				}
			}
			break;
		case eGAME_STATE.attack_ready:
			{
				if( user.getHp <= 0 || monster.getHp <= 0 )
				{
					SetState( eGAME_STATE.result );
					return ;
				}

				if( getTarget.entityType == eENTITY_TYPE.user )
				{
					MonoSingletonBase<UIPlayDlg>.Instance.quickDlg.Open() ;
				}
				else
				{
					getTarget.SetSelectBook();
					SetState( eGAME_STATE.attack );
				}
			}
			break;
		case eGAME_STATE.result:
			{
				// Reset so the result delay counts from entry into this state.
				m_result_time = 0f ;
				if( MonoSingletonBase<GameLogicMgr>.Instance.user.getHp > 0 )
				{
					// Ids 2005 to 2010 when the user survives, 2000 to 2004 otherwise.
					MonoSingletonBase<UITalkDlg>.Instance.Open_monster( XcSingleton<TableMgr>.Instance.stringTable.GetText(Random.Range(2005,2011 ))) ;
				}
				else
				{
					MonoSingletonBase<UITalkDlg>.Instance.Open_monster( XcSingleton<TableMgr>.Instance.stringTable.GetText(Random.Range(2000,2005 ))) ;
				}
			}
			break;
		}
	}

	float m_result_time = 0f;

	void Update()
	{
		if( m_gameState != eGAME_STATE.result )
		{
			return ;
		}

		// While the result dialog is active the timer stops. Once 1.5 s has passed, Open is called
		// every frame until the dialog becomes active.
		if( MonoSingletonBase<UIPlayDlg>.Instance.resultDlg.gameObject.activeSelf )
		{
			return ;
		}

		m_result_time += Time.deltaTime ;
		if( m_result_time > 1.5f )
		{
			MonoSingletonBase<UIPlayDlg>.Instance.resultDlg.Open() ;
		}


	}

	
}
