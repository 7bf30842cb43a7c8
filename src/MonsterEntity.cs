/*
 * Monster fighter whose stats come from the stage record for the current score plus one. Each stat
 * is the weapon and armour item values plus the record's own base value. HP is filled to max, and
 * the books are rebuilt from the record's lists.
 */
using UnityEngine;

public class MonsterEntity : Entity {

	public MonsterEntity()
	{
		entityType = eENTITY_TYPE.monster;	
	}

	public void Init()
	{
		// Example: score 4 reads stage 5. With no record, the defaults of 10 HP and 0 attack and
		// defence stay.
		StageRecord rec = XcSingleton<TableMgr>.Instance.stageTable.GetRecord((int)XcSingleton<GameInfoMgr>.Instance.gameData.getScore + 1);
		if(rec == null)
		{
			return;
		}

		// These are local items, not the entity's weapon and armer fields.
		InvenData weapon = new InvenData(1, rec.mob_weapon, 1, rec.mob_weapon_grade );
		InvenData armer = new InvenData(0, rec.mob_armer, 1, rec.mob_armer_grade );

		SetAttack( weapon.GetValue(eABILITY_TYPE.attack) + armer.GetValue(eABILITY_TYPE.attack) + rec.attack);
		SetDefence( weapon.GetValue(eABILITY_TYPE.defence) + armer.GetValue(eABILITY_TYPE.defence) + rec.defence );

		m_maxHp = weapon.GetValue(eABILITY_TYPE.hp)+ armer.GetValue(eABILITY_TYPE.hp) + rec.hp;
		SetHp( m_maxHp );

		books.Clear();
		for(int i = 0; i < rec.mob_book_list.Count; ++i)
		{
			// Slot numbers start at 2, after armour 0 and weapon 1. The book list and grade list
			// are read at the same index.
			books.Add( new InvenData( i + 2, rec.mob_book_list[i], 1, rec.mob_book_grade_list[i] ) );
		}

		EQ_Manager_Chibi eqChibi = gameObject.GetComponent<EQ_Manager_Chibi>();
		if(null != eqChibi)
		{
			eqChibi.SetParts(weapon, armer);
			eqChibi.SetEmenyModel();
		}
	}
}
