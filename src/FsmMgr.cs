/*
 * Keeps states keyed by type and switches between them lazily. SetState only records the next
 * state and message. The switch happens at the start of the next Update, which ends the current
 * state, enters the new one with the stored message, then runs its Update in the same call. SetMsg
 * goes only to the current state, so a message sent before the first switch is dropped.
 */
using System.Collections.Generic;

// Fsm 매니져
public class FsmMgr<TFsm_Type>
{
	protected BaseFsm<TFsm_Type> m_curFsm = null;					// 현재 Fsm
	protected BaseFsm<TFsm_Type> m_nextFsm = null;					// 다음 Fsm
	protected MsgBase m_nextMsg = null;
	
	protected SortedDictionary<TFsm_Type, BaseFsm<TFsm_Type>> m_FsmList = new SortedDictionary<TFsm_Type, BaseFsm<TFsm_Type>>();
	
	protected BaseFsm<TFsm_Type> getCurFsm
	{
		get { return m_curFsm; } 
	}

	/// <summary>
	/// Returns the type's default when no state is active yet.
	/// </summary>
	public TFsm_Type getCurFsmType
	{
		get 
		{
			if (getCurFsm == null)
			{
				return default(TFsm_Type);
			}
			return getCurFsm.getFsmType; 
		}
	}

	protected BaseFsm<TFsm_Type> getNextFsm
	{
		get { return m_nextFsm; }
	}
	
	public TFsm_Type getNextFsmType
	{
		get 
		{ 
			if (getNextFsm == null)
			{
				return default(TFsm_Type);
			} 
			return m_nextFsm.getFsmType; 
		}
	}
	
	// 매니저 셋팅
	public virtual bool Init()
	{
		m_FsmList.Clear();

		m_curFsm = null;
		m_nextFsm = null;
		m_nextMsg = null;

		return true;
	}
	
	/// <summary>
	/// Returns false and keeps the existing entry when the type is already registered.
	/// </summary>
	public virtual bool AddFsm( TFsm_Type _type, BaseFsm<TFsm_Type> fsm ) 
	{	
		if ( m_FsmList.ContainsKey(_type) == true )
		{
			return false;
		}
		
		m_FsmList.Add( _type, fsm );
		
		return true;
	}
	
	public virtual void SetState(TFsm_Type _type)
	{
		SetState(_type, null );
	}

	/// <summary>
	/// Unknown types are ignored. A second call before Update replaces both the pending state and
	/// its message.
	/// </summary>
	public virtual void SetState(TFsm_Type _type, MsgBase _msg)
	{
		if (m_FsmList.ContainsKey(_type) == false)
		{
			return;
		}
		
		m_nextFsm = m_FsmList[_type];
		m_nextMsg = _msg;
	}

	public virtual void SetMsg( MsgBase _msg )
	{
		if( getCurFsm != null )
		{
			getCurFsm.SetMsg( _msg );
		}
	}
	
	public void Update()
	{
		// 뉴 FSM이 있을때만 동작
		if ( getNextFsm != null ) 
		{
			if ( getCurFsm != null )
			{
				getCurFsm.End();
			}
			
			m_curFsm = getNextFsm;
			getCurFsm.Enter( m_nextMsg );
			
			m_nextFsm = null;
			m_nextMsg = null;
		}

		if ( getCurFsm != null )
		{
			getCurFsm.Update();
		}
	}
}
