/*
 * Base for one state of a finite state machine, keyed by a state value. Enter passes any non-null
 * message to SetMsg, and the other hooks do nothing.
 */
using UnityEngine;

public abstract class BaseFsm<TFsm_Type> {

	private TFsm_Type m_fsmType;

	public BaseFsm( TFsm_Type _fsmType )
	{
		m_fsmType = _fsmType;
	}

	public TFsm_Type getFsmType
	{
		get{ return m_fsmType; }
	}

	public virtual void Enter( MsgBase _msg )
	{
		if(_msg != null)
		{
			SetMsg(_msg);
		}
	}
	public virtual void Update( )
	{}
	public virtual void End( )
	{}
	public virtual void SetMsg( MsgBase _msg )
	{}

}
