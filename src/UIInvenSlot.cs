/*
 * Shows one inventory cell: icon, a count or grade label, an equipped marker and a selection
 * highlight. Open binds the click event and an entry, then Reset looks the entry up again by
 * slotIdx in the live inventory of GameInfoMgr and redraws from it, so the cell reflects changes
 * made since binding. Open_monster instead draws the given entry directly without binding it and
 * always leaves the equipped marker off. Close hides the content and the marker but keeps
 * invenData, so a later Reset can redraw the cell.
 */
using UnityEngine;
using UnityEngine.UI;



public class UIInvenSlot : UIListItem
{
    //==== 변수들 ====//
    public InvenData invenData;
    /// <summary>
    /// Container for the cell's content; Close hides it and a successful draw shows it.
    /// </summary>
    public GameObject chiled;
    public Image icon;
    public Text itemCount;

    public GameObject selectImage;
    /// <summary>
    /// Equipped marker; isUseItem reports its active state.
    /// </summary>
    public GameObject imageUseing;

    public UICoolTime cooltime;
    //==============//

    //======================//
    public bool isUseItem
    {
        get
        {
            if (null == imageUseing)
                return false;

            return imageUseing.activeSelf;
        }
    }
    //======================//

    //======================//
    public void SetSelectActive(bool _isActive)
    {
        if (null == selectImage)
            return;
        selectImage.SetActive(_isActive);
    }

    /// <summary>
    /// Unlike SetSelectActive, this needs selectImage assigned.
    /// </summary>
    public bool isSelectActive { get { return selectImage.activeSelf; } }
    //======================//

    //======================//
    public void Open_monster(InvenData _invenData)
    {
        if (null == _invenData)
        {
            Close();
            return;
        }

        if (false == _invenData.isExist)
        {
            Close();
            return;
        }

        ItemRecord record = _invenData.getItemRecord;
        // A missing record returns without Close, leaving whatever the cell showed before.
        if (null == record)
            return;

        if (0 >= _invenData.count)
        {
            Close();
            return;
        }

        if (null != chiled)
            chiled.SetActive(true);

        if (null != icon)
            icon.sprite = ResUtil.LoadSprite(record.icon, record.icon_index);

        // Use-type items show the grade with a plus, e.g. grade 3 shows "+3"; other items show
        // their count.
        if (eITEM_TYPE.use == _invenData.getItemRecord.type)
        {
            if (null != itemCount)
                itemCount.text = string.Format("+{0}", _invenData.grade);
        }
        else
        {
            if (null != itemCount)
                itemCount.text = _invenData.count.ToString();
        }

        // This path never marks a cell as equipped.
        if (null != imageUseing)
            imageUseing.SetActive(false);

        SetSelectActive(false);
    }
    //======================//

    //======================//
    public void Open(UIListItemEvent _event, InvenData _invenData)
    {
        itemEvent = _event;
        invenData = _invenData;

        SetSelectActive(false);

        // _invenData must be non-null here, since its count is read before any check.
        if (0 >= invenData.count)
        {
            Close();
            return;
        }

        // Reset does the drawing, using the entry just bound.
        Reset();
    }
    //======================//

    //======================//
    public void Close()
    {
        if (null != imageUseing)
            imageUseing.SetActive(false);

        if (null != chiled)
            chiled.SetActive(false);
    }
    //======================//

    //======================//
    public override void AwakeLogic()
    {
        // The cooldown display starts hidden.
        base.AwakeLogic();

        if (null != cooltime)
            cooltime.SetCoolTimeActive(false);
    }
    //======================//

    //======================//
    public override void Reset()
    {
        base.Reset();

        if (null == invenData)
        {
            Close();
            return;
        }

        // Only slotIdx of the bound entry is used; the cell is redrawn from the current inventory
        // entry, which replaces invenData.
        invenData = XcSingleton<GameInfoMgr>.Instance.invenData.GetItem_SlotIdx(invenData.slotIdx);
        if (null == invenData)
        {
            Close();
            return;
        }

        if (false == invenData.isExist)
        {
            Close();
            return;
        }

        ItemRecord record = invenData.getItemRecord;
        if (null == record)
            return;

        if (0 >= invenData.count)
        {
            Close();
            return;
        }

        if (null != chiled)
            chiled.SetActive(true);

        if (null != icon)
            icon.sprite = ResUtil.LoadSprite(record.icon, record.icon_index);

        if (eITEM_TYPE.use == invenData.getItemRecord.type)
        {
            if (null != itemCount)
                itemCount.text = string.Format("+{0}", invenData.grade);
        }
        else
        {
            if (null != itemCount)
                itemCount.text = invenData.count.ToString();
        }

        if (null != imageUseing)
            imageUseing.SetActive(XcSingleton<GameInfoMgr>.Instance.invenData.IsEquiped_slot(invenData.slotIdx));
    }
    //======================//
}
