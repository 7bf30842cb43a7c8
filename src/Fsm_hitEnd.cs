/*
 * Return state after an attack. It moves the entity back to its spawn point at speed 6 with the
 * run_back animation, keeping its current height. Once the mover stops it goes idle and hands
 * control back to the active game manager. In normal mode that manager targets the opponent and
 * enters attack_ready. In random mode each monster return lowers the manager's hp by 1, and
 * reaching zero resets the game.
 */
using UnityEngine;

public class Fsm_hitEnd : Fsm_entity {

	public Fsm_hitEnd( Entity _entity ) : base(_entity, eFSM_STATE.hit_end)
	{
		
	}
	public override void Enter(MsgBase _msg)
	{
		base.Enter(_msg);

		Vector3 returnPostion = Vector3.zero;
		if(null != MonoSingletonBase<GameLogicMgr>.Instance)
		{

			if( getEntity.entityType == eENTITY_TYPE.user )
			{
				returnPostion = MonoSingletonBase<GameLogicMgr>.Instance.user.spawnPosition;
			}
			else
			{
				returnPostion = MonoSingletonBase<GameLogicMgr>.Instance.monster.spawnPosition;
			}

			getEntity.targetMover.SetOrgMoveSpeed(6.0f);

		}
		else if(MonoSingletonBase<RandomGameLogicMgr>.Instance != null)
		{
			if( getEntity.entityType == eENTITY_TYPE.user )
			{
				returnPostion = MonoSingletonBase<RandomGameLogicMgr>.Instance.user.spawnPosition;
			}
			else
			{
				returnPostion = MonoSingletonBase<RandomGameLogicMgr>.Instance.monster.spawnPosition;
			}
			
			getEntity.targetMover.SetOrgMoveSpeed(6.0f);
		}
		
		// Only the horizontal position changes. With neither manager present, the target is the
		// world origin at the current height.
		returnPostion.y = getEntity.transform.position.y;
		
		getEntity.targetMover.SetTarget(returnPostion);
		getEntity.targetMover.Start();

		getEntity.entityAnimation.Play("run_back", 1.0f);	
	}

	public void RandomLogic_Update()
	{

		if(getEntity.targetMover.isStop)
		{
			getEntity.m_fsmMgr.SetState(eFSM_STATE.idle);
			


			bool isRun = true;
			if(getEntity.entityType == eENTITY_TYPE.monster)
			{
				// Example: hp 1 drops to 0. Then there is a 30 percent chance of the ad popup, the
				// manager resets, and attack_ready is skipped.
				MonoSingletonBase<RandomGameLogicMgr>.Instance.hp -= 1;
				
				if(MonoSingletonBase<RandomGameLogicMgr>.Instance.hp <= 0)
				{
					isRun = false;
					
					if(Random.Range(0, 100) < 30)
					{
						AdMgr.Instance.OpenPopup();
					}
					
					MonoSingletonBase<RandomGameLogicMgr>.Instance.Reset();
				}
			}

			if(isRun)
				MonoSingletonBase<RandomGameLogicMgr>.Instance.SetState(eRANDOMGAME_STATE.attack_ready);
		}
		else
		{
			// The mover is synced to the transform before stepping, and the result is written
			// back, so outside moves are respected.
			getEntity.targetMover.SetPos(getEntity.transform.position);
			getEntity.targetMover.Update();
			getEntity.transform.position = getEntity.targetMover.getPos;
		}
	}

	public override void Update ()
	{
		if(MonoSingletonBase<RandomGameLogicMgr>.Instance != null)
		{
			RandomLogic_Update();
			return;
		}

		if(getEntity.targetMover.isStop)
		{
			getEntity.m_fsmMgr.SetState(eFSM_STATE.idle);

			if( getEntity.entityType == eENTITY_TYPE.user )
			{
				MonoSingletonBase<GameLogicMgr>.Instance.SetTarget(MonoSingletonBase<GameLogicMgr>.Instance.monster);
			}
			else
			{
				MonoSingletonBase<GameLogicMgr>.Instance.SetTarget(MonoSingletonBase<GameLogicMgr>.Instance.user);
			}
        
			MonoSingletonBase<GameLogicMgr>.Instance.SetState(eGAME_STATE.attack_ready);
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
