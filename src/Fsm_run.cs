/*
 * Approach state. On entry it aims the entity at a point 2 units short of its opponent along the
 * line between them, at speed 10, and plays the run animation. Each Update steps the mover along
 * its path. Once the mover reports it has stopped, the state switches to hit.
 */
using UnityEngine;

public class Fsm_run : Fsm_entity {

	public Fsm_run( Entity _entity ) : base(_entity, eFSM_STATE.run)
	{

	}
	public override void Enter(MsgBase _msg)
	{
		base.Enter(_msg);
		
		Vector3 targetPostion = Vector3.zero;
		if(null != MonoSingletonBase<GameLogicMgr>.Instance)
		{
			
			if( getEntity.entityType == eENTITY_TYPE.user )
			{
				// Example: user at (0,0,0) and monster at (10,0,0) give a direction of (10,0,0)
				// with length 10, so the target is (8,0,0). Closer than 2 units, the factor turns
				// negative and the target lies behind, keeping a gap of 2.
				Vector3 subValue = MonoSingletonBase<GameLogicMgr>.Instance.monster.transform.position - getEntity.transform.position;
				targetPostion = MonoSingletonBase<GameLogicMgr>.Instance.user.transform.position + (subValue.normalized * (subValue.magnitude - 2.0f));
			}
			else
			{
				Vector3 subValue = MonoSingletonBase<GameLogicMgr>.Instance.user.transform.position - getEntity.transform.position;
				targetPostion = MonoSingletonBase<GameLogicMgr>.Instance.monster.transform.position + (subValue.normalized * (subValue.magnitude - 2.0f));
			}

			getEntity.targetMover.SetOrgMoveSpeed(10);

		}
		else if(MonoSingletonBase<RandomGameLogicMgr>.Instance != null)
		{
			if( getEntity.entityType == eENTITY_TYPE.user )
			{
				Vector3 subValue = MonoSingletonBase<RandomGameLogicMgr>.Instance.monster.transform.position - getEntity.transform.position;
				targetPostion = MonoSingletonBase<RandomGameLogicMgr>.Instance.user.transform.position + (subValue.normalized * (subValue.magnitude - 2.0f));
			}
			else
			{
				Vector3 subValue = MonoSingletonBase<RandomGameLogicMgr>.Instance.user.transform.position - getEntity.transform.position;
				targetPostion = MonoSingletonBase<RandomGameLogicMgr>.Instance.monster.transform.position + (subValue.normalized * (subValue.magnitude - 2.0f));
			}

			getEntity.targetMover.SetOrgMoveSpeed(10);
		}

		// Height stays where it is, so the approach runs only across the horizontal plane.
		targetPostion.y = getEntity.transform.position.y;

		getEntity.targetMover.SetTarget(targetPostion);
		getEntity.targetMover.Start();
		
		getEntity.entityAnimation.Play("run", 1.0f);		
	}

	public override void Update ()
	{
		// Stop is checked before stepping, so the switch to hit happens on the frame after
		// arrival.
		if(getEntity.targetMover.isStop)
		{
			getEntity.m_fsmMgr.SetState(eFSM_STATE.hit);
		}
		else
		{
			getEntity.targetMover.SetPos(getEntity.transform.position);
			getEntity.targetMover.Update();
			getEntity.transform.position = getEntity.targetMover.getPos;
		}
	}
	
	public override void End ()
	{
		
	}

	public override void SetMsg(MsgBase _msg)
	{

	}
}
