/*
 * Displays one shop entry in a list: Open stores the click callback and the record, clears the
 * selection highlight and calls Reset, which fills the icon, the currency sprite and the price
 * from that record.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemShopSlot : UIListItem
{   
	public GameObject	chiled		= null;
	public GameObject	selectImage = null;
	public Image		icon		= null;
	public Image		imagCostType=null;
	public Text			cost		= null;

	public ItemShopRecord itemshotRecord = null;


    public UIItemShopSlot()
    {
       
    }

    public void SetSelectActive(bool _isActive)
	{
		if (null == selectImage)
		{
			return;
		}
		selectImage.SetActive(_isActive);
	}

    public bool isSelectActive
    {
        get
        {
            return selectImage.activeSelf;
        }
    }

	public void Open(UIListItem.UIListItemEvent _event, ItemShopRecord _invenData)
    {
        base.itemEvent = _event;
        // The record must be assigned before Reset runs, since Reset reads it for every image and
        // text.
        itemshotRecord = _invenData;
        SetSelectActive(false);
		Reset ();
    }
    
    public void Close()
    {
		// Close only hides the child object; the record and callback stay assigned.
		if (null != chiled) 
		{
			chiled.SetActive (false);
		}
    }

    public override void AwakeLogic()
    {
        base.AwakeLogic();
    }
	//-----------------------
	// 리스트에 정보를 입력한다.
	public override void Reset ()
	{
		base.Reset ();

		if (null != icon) 
		{
			icon.sprite = ResUtil.LoadSprite(itemshotRecord.getItem.icon, itemshotRecord.getItem.icon_index);
		}
		if (null != imagCostType) 
		{
			// Only cash items show the gem sprite; every other buy type falls back to the coin
			// sprite.
			if( itemshotRecord.getItem.buy_type == eCOST_TYPE.cash)
			{
				imagCostType.sprite = ResUtil.LoadSprite("UI/UIP_Item_Gem01");
			}
			else
			{
				imagCostType.sprite = ResUtil.LoadSprite("UI/icon_get_coin");	
			}
		}
		if (null != cost) 
		{
			cost.text = MathUtil.GetlongGoldString(itemshotRecord.getItem.buy_cost);			
		}
	}

}
