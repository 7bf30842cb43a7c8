/*
 * Death state: it plays the death animation and then stays, because the animation-stop message
 * triggers no change.
 */
using UnityEngine;

public class Fsm_death : Fsm_entity {

	public Fsm_death( Entity _entity ) : base(_entity, eFSM_STATE.death)
	{
		
	}
	public override void Enter(MsgBase _msg)
	{
		base.Enter(_msg);
		getEntity.entityAnimation.Play("death", 1.0f);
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
			
		}
	}
}
