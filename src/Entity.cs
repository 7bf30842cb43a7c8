/*
 * Holds a fighter's stats, equipment and skill books, and runs it each frame through a state
 * machine plus an animation tracker. Awake records the spawn position and registers the idle, hit,
 * run, behit, hit_end and death states. Start queues idle, and Update steps the machine and then
 * the animation. SetSelectBook chooses a book by weighted chance and shows its description. The
 * hit state later reads that selected book to work out damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity : MonoBehaviour {
	public eENTITY_TYPE entityType;
	protected long m_maxHp = 10;
	protected long m_hp = 10;
	protected long m_attack = 0;
	protected long m_defence = 0;

	public Entity_Animation entityAnimation = null;

	public FsmMgr<eFSM_STATE>	m_fsmMgr = new FsmMgr<eFSM_STATE>();
	public TargetMover			targetMover = new TargetMover();		
	public Vector3				spawnPosition = Vector3.zero;

	public InvenData weapon = null;
	public InvenData armer = null;
	public InvenData selectBook = null;

	public List<InvenData> books = new List<InvenData>();

	public GameObject	hud;
	public Transform	attack = null;

	/// <summary>
	/// Each book's weight is its grade plus 5 when its skill's HP condition holds, using integer
	/// division on maxHp. Example: maxHp 800 and hp 15 give 10 &lt; 15 &lt; 20, so an attack_add
	/// book of grade 2 weighs 7. books must hold at least one entry, because index 0 is read when
	/// the pick is out of range.
	/// </summary>
	public void SetSelectBook()
	{
		List<int> aRate = new List<int>();
		for(int i = 0; i < books.Count; ++i)
		{
			int nRate = 0;
			if(books[i].getItemRecord.GetSkillType() == eABILITY_TYPE.attack_add)
			{
				if(getMaxHp/80 < getHp && getMaxHp/40 > getHp)
				{
					nRate = nRate + 5;
				}
			}
			else if(books[i].getItemRecord.GetSkillType() == eABILITY_TYPE.attack_hp_up)
			{
				if(getMaxHp/30 > getHp)
				{
					nRate = nRate + 5;
				}
			}
			else if(books[i].getItemRecord.GetSkillType() == eABILITY_TYPE.attack_add_failed)
			{
				if(getMaxHp/80 < getHp)
				{
					nRate = nRate + 5;
				}
			}
			else if( books[i].getItemRecord.GetSkillType() == eABILITY_TYPE.attack_add_hp_down)
			{
				if(getMaxHp/90 <= getHp)
				{
					nRate = nRate + 5;
				}
			}

			nRate = nRate + books[i].grade;

			aRate.Add(nRate);
		}

		int nSelectIdx = MathUtil.GetRandomRate(aRate);
		// An index at or past the end of the list falls back to the first book.
		if(nSelectIdx >= books.Count)
		{
			nSelectIdx = 0;
		}
		selectBook = books[nSelectIdx];

		MonoSingletonBase<UIPlayDlg>.Instance.monsterTalk.isEndActionClose = true;
		MonoSingletonBase<UIPlayDlg>.Instance.monsterTalk.Open_monster(GetAttackDest(MonoSingletonBase<GameLogicMgr>.Instance.user.getDefence), GetBookType());
	}

	public Transform GetDummy( eDUMMY _dummy )
	{
		if( _dummy == eDUMMY.attack )
		{
			return attack;
		}

		return transform;
	}

	/// <summary>
	/// Damage is attack minus defence. When that is zero or less, a coin flip gives 1 or 0.
	/// Example: attack 12 against defence 15 gives -3, so the blow deals 1 or 0. The number is
	/// shown before SetHp applies it, and SetHp clamps the result.
	/// </summary>
	public void SetBeHit(long _attack)
	{
		long hp = _attack - getDefence;
		if( hp <= 0 )
		{
			if( Random.Range(0, 100) < 50 )
			{
				hp = 1;
			}
			else
			{
				hp = 0;
			}
		}

		MonoSingletonBase<UIPanelMgr>.Instance.CreateDamagePanel( hud.transform, hp.ToString(), eDAMAGE_TYPE.hp_damage);

		SetHp(getHp - hp);
	}

	public long getMaxHp
	{
		get {return m_maxHp;}
	}

	public long getHp
	{
		get { return m_hp; }
	}

	/// <summary>
	/// Keeps HP within 0 to maxHp, so overkill and overheal are both absorbed.
	/// </summary>
	public void SetHp( long _hp )
	{
		m_hp = _hp;

		if( m_maxHp < m_hp)
		{
			m_hp = m_maxHp;
		}

		if( m_hp < 0 )
		{
			m_hp = 0;
		}
	}

	public void SetAttack( long _attack )
	{
		m_attack = _attack;
	}

	public void SetDefence( long _defence )
	{
		m_defence = _defence;
	}

	public long getDefence
	{
		get { return m_defence; }
	}

	public long getAttack
	{
		get {return m_attack;}
	}
	
	/// <summary>
	/// Each state gets this entity as its owner; FsmMgr.AddFsm ignores a type that is already
	/// registered.
	/// </summary>
	public virtual void AwakeLogic()
	{
		entityAnimation = new Entity_Animation(gameObject.GetComponent<Animator>(), this);

		m_fsmMgr.AddFsm(eFSM_STATE.idle, new Fsm_idle(this));
		m_fsmMgr.AddFsm(eFSM_STATE.hit, new Fsm_hit(this));
		m_fsmMgr.AddFsm(eFSM_STATE.run, new Fsm_run(this));
		m_fsmMgr.AddFsm(eFSM_STATE.behit, new Fsm_behit(this));
		m_fsmMgr.AddFsm(eFSM_STATE.hit_end, new Fsm_hitEnd(this));
		m_fsmMgr.AddFsm(eFSM_STATE.death, new Fsm_death(this));
	}

	public virtual void StartLogic()
	{
		m_fsmMgr.SetState(eFSM_STATE.idle);
	}

	public virtual void UpdateLogic()
	{
		m_fsmMgr.Update();
		entityAnimation.Update();
	}
	
	/// <summary>
	/// Runs before Start and before any movement, so the spawn position is the scene-placed
	/// position that hit_end returns to.
	/// </summary>
	void Awake()
	{
		spawnPosition = transform.position;

		AwakeLogic();
	}

	void Start ()
	{
		StartLogic();	
	}
	
	void Update ()
	{
		UpdateLogic();
	}

	/// <summary>
	/// attack_add and a missing selected book both show white.
	/// </summary>
	public Color GetBookType()
	{
		if(selectBook == null)
		{
			return Color.white;
		}
		else
		{
			switch(selectBook.getItemRecord.GetSkillType())
			{
			case eABILITY_TYPE.attack_add_failed:
				return Color.green;

			case eABILITY_TYPE.attack_add_hp_down:
				return Color.red;
			
			case eABILITY_TYPE.attack_hp_up:
				return Color.yellow;
			
			default:
				return Color.white;
			}
		}
	}

	/// <summary>
	/// Returns base attack plus a bonus of attack*grade/4 or attack*grade/2, and the bonus is never
	/// below 1. Example: attack 10 and grade 3 give 10+7=17 for attack_add and 10+15=25 for
	/// attack_add_failed. Types not listed get a bonus of 1. The four listed types need selectBook
	/// to be set.
	/// </summary>
	public int GetAttackMax(  eABILITY_TYPE _type )
	{
		int nAttack = (int)getAttack;
		int nAddAttack = 1;

		switch(_type)
		{
		case eABILITY_TYPE.attack_add:
		case eABILITY_TYPE.attack_hp_up:
		
			nAddAttack = nAttack * selectBook.grade/4;

			if(nAddAttack <= 0 )
			{
				nAddAttack = 1;
			}

		break;

		case eABILITY_TYPE.attack_add_failed:
		case eABILITY_TYPE.attack_add_hp_down:
			nAddAttack = nAttack * selectBook.grade/2;
			
			if(nAddAttack <= 0 )
			{
				nAddAttack = 1;
			}
		break;
		}
		

		return nAttack + nAddAttack;
	}

	/// <summary>
	/// Formats text from the string table with the book name, base attack and max attack. The
	/// fourth value, 60, matches the percentage roll the hit state uses for these two skill types;
	/// hp_down uses the book grade, which is the HP cost.
	/// </summary>
	public string GetAttackDest( long _defence)
	{
		int nAttack = (int)getAttack;
		eABILITY_TYPE attackType = selectBook.getItemRecord.GetSkillType();
		int nMaxAttack = GetAttackMax(attackType);

		switch(attackType)
		{
		case eABILITY_TYPE.attack_add_failed:
		
			return string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(25), selectBook.getItemRecord.getName, nAttack, nMaxAttack, 60);

		case eABILITY_TYPE.attack_add_hp_down:
			long hpDown = selectBook.grade;
			return string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(26), selectBook.getItemRecord.getName, nAttack, nMaxAttack, hpDown);

		case eABILITY_TYPE.attack_hp_up:
			return string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(27), selectBook.getItemRecord.getName, nAttack, nMaxAttack, 60);
		}

		return string.Format( XcSingleton<TableMgr>.Instance.stringTable.GetText(24), selectBook.getItemRecord.getName, nAttack, nMaxAttack );
	}
}
