/*
 * Idle state: it plays the idle animation on entry and never changes state by itself.
 */
using UnityEngine;

public class Fsm_idle : Fsm_entity {

	public Fsm_idle( Entity _entity ) : base(_entity, eFSM_STATE.idle)
	{

	}
	public override void Enter(MsgBase _msg)
	{
		base.Enter(_msg);
		getEntity.entityAnimation.Play("idle", 1.0f);
	}

	public override void Update ()
	{
		
	}
	
	public override void End ()
	{
		
	}

	public override void SetMsg(MsgBase _msg)
	{

	}
}
