/*
 * Hit-reaction state: it plays the behit animation and goes back to idle when the animation-stop
 * message arrives.
 */
using UnityEngine;

public class Fsm_behit : Fsm_entity {

	public Fsm_behit( Entity _entity ) : base(_entity, eFSM_STATE.behit)
	{

	}
	public override void Enter(MsgBase _msg)
	{
		base.Enter(_msg);
		getEntity.entityAnimation.Play("behit", 1.0f);
	}

	public override void Update ()
	{
		
	}
	
	public override void End ()
	{
		
	}

	public override void SetMsg(MsgBase _msg)
	{
		if(_msg.msgType == eMSG_TYPE.ANIMATE_STOP_RESULT)
		{
			getEntity.m_fsmMgr.SetState(eFSM_STATE.idle);
		}
	}
}
