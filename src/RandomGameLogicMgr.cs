using UnityEngine;

/// <summary>
/// The dice game's flow: both sides take a random book, the roll picks who strikes, and hp counts the
/// run's lives.
/// </summary>
public class RandomGameLogicMgr : MonoSingletonBase<RandomGameLogicMgr>
{
	public MonsterEntity monster;
	public UserEntity user;

	public int hp = 0;
	public int stage_level = 1;
	private Entity m_target = null;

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

	public void SetState( eRANDOMGAME_STATE _state )
	{
		switch( _state )
		{
		case eRANDOMGAME_STATE.ready :
			{
				user.Init() ;
				monster.Init() ;

				hp = XcSingleton<GameInfoMgr>.Instance.gameData.getRandomHp ;

				SetState( eRANDOMGAME_STATE.attack_ready ) ;
			}
			break ;
		case eRANDOMGAME_STATE.attack_ready :
			{
				ReadyEntity( user ) ;
				ReadyEntity( monster ) ;

				if( null != MonoSingletonBase<UIRandomPlayDlg>.Instance.btnClick_1 )
				{
					MonoSingletonBase<UIRandomPlayDlg>.Instance.btnClick_1.gameObject.SetActive( true ) ;
				}
			}
			break ;
		case eRANDOMGAME_STATE.attack :
			{
				getTarget.m_fsmMgr.SetState( eFSM_STATE.run ) ;
			}
			break ;
		}
	}

	/// <summary>
	/// A fallen entity stands up again and takes one of its books at random.
	/// </summary>
	void ReadyEntity( Entity _entity )
	{
		if( eFSM_STATE.death == _entity.m_fsmMgr.getCurFsmType )
		{
			_entity.m_fsmMgr.SetState( eFSM_STATE.idle ) ;
		}

		if( 0 < _entity.books.Count )
		{
			_entity.selectBook = _entity.books[ Random.Range( 0, _entity.books.Count ) ] ;
		}
	}

	/// <summary>
	/// The lives are spent: back to stage 1, the failed dialog shows and a new run is readied.
	/// </summary>
	public void Reset()
	{
		stage_level = 1 ;

		MonoSingletonBase<UIRandomPlayDlg>.Instance.failed.Open() ;

		SetState( eRANDOMGAME_STATE.ready ) ;
	}
}
