/*
 * Attack state. On entry it plays the selected book's attack animation and starts a timer set to
 * the book's attack time. When the timer runs out it strikes once per entry. In random-game mode
 * the strike plays the effect and sends the opponent straight to death. Otherwise damage depends
 * on the book's skill type, and the target goes to death or behit. The animation-stop message
 * moves on to hit_end.
 */
using UnityEngine;

public class Fsm_hit : Fsm_entity {

	private float m_max_attack;
	private float m_attack_time;

	private bool m_isAttack;

	public Fsm_hit( Entity _entity ) : base(_entity, eFSM_STATE.hit)
	{

	}
	/// <summary>
	/// Needs selectBook set beforehand, for example by SetSelectBook, because the animation name
	/// and timer come from it.
	/// </summary>
	public override void Enter(MsgBase _msg)
	{
		base.Enter(_msg);
		getEntity.entityAnimation.Play(getEntity.selectBook.getItemRecord.attack_ani, 1.0f);

		m_max_attack = getEntity.selectBook.getItemRecord.attack_time;
		m_attack_time = 0.0f;

		m_isAttack = false;
	}
	public void RandomLogic_Update()
	{
		if(m_isAttack)
		{
			return;
		}
		
		m_attack_time += Time.deltaTime;
		if(m_max_attack <= m_attack_time)
		{
			m_isAttack = true;

			Entity targetEntity = null;
			if(getEntity.entityType == eENTITY_TYPE.user)
			{
				targetEntity = MonoSingletonBase<RandomGameLogicMgr>.Instance.monster;
				MonoSingletonBase<UIRandomPlayDlg>.Instance.showReward.Open();
			}
			else
			{
				targetEntity = MonoSingletonBase<RandomGameLogicMgr>.Instance.user;
			}
			
			PlayAction();
			
			targetEntity.m_fsmMgr.SetState(eFSM_STATE.death);
		}
	}

	public override void Update ()
	{
		// The existence of a RandomGameLogicMgr instance selects the random-game path for the
		// whole update.
		if(MonoSingletonBase<RandomGameLogicMgr>.Instance != null)
		{
			RandomLogic_Update();
			return;
		}

		if(m_isAttack)
		{
			return;
		}

		// Frame time builds up until the book's attack time. m_isAttack then blocks any second
		// strike until the state is entered again.
		m_attack_time += Time.deltaTime;
		if(m_max_attack <= m_attack_time)
		{
			m_isAttack = true;

			Entity targetEntity = null;
			if(getEntity.entityType == eENTITY_TYPE.user)
			{
				targetEntity = MonoSingletonBase<GameLogicMgr>.Instance.monster;
			}
			else
			{
				targetEntity = MonoSingletonBase<GameLogicMgr>.Instance.user;
			}

			eABILITY_TYPE abilityType = getEntity.selectBook.getItemRecord.GetSkillType();

			// Random.Range on ints excludes the maximum. Example: attack 10 with an attack_add
			// grade 3 book rolls 10 to 16.
			int nMinAttack = (int)getEntity.getAttack;
			int nMaxAttack = getEntity.GetAttackMax(abilityType);

			switch(abilityType)
			{
			case eABILITY_TYPE.attack_add :
				targetEntity.SetBeHit( Random.Range(nMinAttack, nMaxAttack));
				PlayAction();
			break;
			
			case eABILITY_TYPE.attack_add_failed :
				// 60 percent hit chance; on a miss only a miss panel appears over the target.
				if( Random.Range(0, 100) < 60)
				{
					targetEntity.SetBeHit( Random.Range(nMinAttack, nMaxAttack));
					PlayAction();
				}
				else
				{
					MonoSingletonBase<UIPanelMgr>.Instance.CreateDamagePanel(targetEntity.hud.transform, "miss", eDAMAGE_TYPE.miss);
				}
			break;
			
			case eABILITY_TYPE.attack_add_hp_down :
				targetEntity.SetBeHit( Random.Range(nMinAttack, nMaxAttack));
				
				// The attacker pays the book grade in HP, shown as a negative number over its own
				// HUD.
				long downHp = getEntity.selectBook.grade;
				getEntity.SetHp(getEntity.getHp - downHp);
				
				MonoSingletonBase<UIPanelMgr>.Instance.CreateDamagePanel( getEntity.hud.transform, (-downHp).ToString(), eDAMAGE_TYPE.hp_damage);

				PlayAction();
			break;

			case eABILITY_TYPE.attack_hp_up :
				if( Random.Range(0, 100) < 60)
				{
					// The attacker heals by the rolled amount, capped at max HP. The target takes
					// that same roll minus its defence through SetBeHit.
					int hpUp = Random.Range(nMinAttack, nMaxAttack);


					getEntity.SetHp(getEntity.getHp + hpUp);
					targetEntity.SetBeHit( hpUp );

					PlayAction();
	
					MonoSingletonBase<UIPanelMgr>.Instance.CreateDamagePanel( getEntity.hud.transform, hpUp.ToString(), eDAMAGE_TYPE.hp_heal);
				}
				else
				{
					MonoSingletonBase<UIPanelMgr>.Instance.CreateDamagePanel(targetEntity.hud.transform, "miss", eDAMAGE_TYPE.miss);
				}
			break;
			}

			// A missed target still plays behit unless its HP is already zero.
			if( targetEntity.getHp <= 0 )
			{
				targetEntity.m_fsmMgr.SetState( eFSM_STATE.death );
			}
			else
			{
				targetEntity.m_fsmMgr.SetState(eFSM_STATE.behit);
			}
		}
	}
	
	/// <summary>
	/// The effect spawns at the attack dummy, or at the entity itself when the dummy is not asked
	/// for. The sound path reuses the same attack_effect name under sound/.
	/// </summary>
	public void PlayAction()
	{
		XcSingleton<EffectMgr>.Instance.PlayEffect(
			getEntity.GetDummy(eDUMMY.attack).position,
			Quaternion.identity,
			string.Format("effect/{0}", getEntity.selectBook.getItemRecord.attack_effect),
			1.0f,
			WrapMode.Once
		);
		
		XcSingleton<SoundMgr>.Instance.PlaySound(
			string.Format("sound/{0}", getEntity.selectBook.getItemRecord.attack_effect),
			Vector3.zero,
			WrapMode.Once
		);
	}
	
	public override void End ()
	{
		
	}

	public override void SetMsg(MsgBase _msg)
	{
		if(_msg == null)
		{
			return;
		}
		
		if(_msg.msgType == eMSG_TYPE.ANIMATE_STOP_RESULT)
		{
			// Arrives once the attack animation begins to transition out, so the return trip
			// starts after the swing.
			getEntity.m_fsmMgr.SetState(eFSM_STATE.hit_end);
		}
	}
}
