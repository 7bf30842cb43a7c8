/*
 * Player fighter built from the saved inventory: equip slot 1 is the weapon, slot 0 the armour,
 * and stats come from GameBaseMgr. HP starts at max, and up to three books come from equip slots 2
 * to 4.
 */
using UnityEngine;

public class UserEntity : Entity {
	
	public UserEntity()
	{
		entityType = eENTITY_TYPE.user;	
	}

	public void Init()
	{
		weapon = XcSingleton<GameInfoMgr>.Instance.invenData.GetItem_SlotIdx( XcSingleton<GameInfoMgr>.Instance.invenData.GetEquip(1) );
		armer = XcSingleton<GameInfoMgr>.Instance.invenData.GetItem_SlotIdx( XcSingleton<GameInfoMgr>.Instance.invenData.GetEquip(0) );

		SetAttack(GameBaseMgr.Instance.GetAttack());
		SetDefence(GameBaseMgr.Instance.GetDefence());

		m_maxHp = GameBaseMgr.Instance.GetMaxHp();
		SetHp(m_maxHp);

		books.Clear();
		for(int i = 0; i < 3; ++i)
		{
			int slotIndex = XcSingleton<GameInfoMgr>.Instance.invenData.GetEquip(i + 2);
			// -1 marks an empty slot. Empty slots and missing or non-existent items are skipped,
			// so the player may carry fewer than three books.
			if(slotIndex == -1)
			{
				continue;
			}

			InvenData inven = XcSingleton<GameInfoMgr>.Instance.invenData.GetItem_SlotIdx(slotIndex);
			if(inven != null && inven.isExist == true)
			{
				books.Add(inven);
			}
		}
	}
}
