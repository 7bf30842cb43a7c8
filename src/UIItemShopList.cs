using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIItemShopList : UIList
{
	private UIListItem.UIListItemEvent	m_clickEvent;
	
	/// <summary>
	/// Rebuilds the list on each Open. It clears old slots, adds one slot per shop record, then
	/// calls Reset.
	/// </summary>
	public void Open(UIListItem.UIListItemEvent _clickEvent)
	{
		this.gameObject.SetActive(true);			
		// Store this before Create runs, because every slot is opened with it.
		m_clickEvent = _clickEvent;
		Clear();
		
		foreach( KeyValuePair< int, ItemShopRecord> data in XcSingleton<TableMgr>.Instance.itemShopTable.getRecordList)
		{
			Create(data.Value);	
		}
		Reset();
	}
	
	public virtual void Create(ItemShopRecord _record)
	{
		GameObject go = ResUtil.CreateGameObject(createSlotName, attachRectTras.transform);
		// If the object or its slot component is missing, the record is skipped and nothing is
		// added.
		if( null == go)
			return;
		
		UIItemShopSlot slot = go.GetComponent<UIItemShopSlot>();
		if( null == slot)
			return;
		
		slot.Open(m_clickEvent, _record);
	
		// Placement uses the count before this slot is added. With width 100 and two slots already
		// listed, the third goes to 200 along x, or to -200 down y.
		if( rectAxis == UnityEngine.RectTransform.Axis.Vertical)
		{
			slot.transform.localPosition = new Vector2(0, -width*m_itemList.Count);
		}
		else
		{
			slot.transform.localPosition = new Vector2(width*m_itemList.Count, 0);
		}
		
		m_itemList.Add(slot);
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);	
	}
	
	void Awake()
	{
	}
}
