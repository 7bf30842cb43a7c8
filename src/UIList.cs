/*
 * Base for lists of UIListItem entries held in m_itemList. Reset sizes the list rect along
 * rectAxis to width per item, never below minWidth, and offsets the attach rect by half the list
 * size minus half an item. SetSelectSlot moves selectImage onto the chosen item. Clear destroys
 * the items, and ResetListItem calls Reset on each one.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIList : MonoBehaviour
{
    public RectTransform listRectTras;
    public RectTransform attachRectTras;
    public RectTransform selectImage;

    public string createSlotName;
    public RectTransform.Axis rectAxis;

    public List<UIListItem> m_itemList = new List<UIListItem>();

    public float width = 100;
    public float minWidth = 500;

    public virtual void OnUIListItemEvent(UIListItem _itemSlot)
    {
        SetSelectSlot(_itemSlot);
    }
    public virtual void SetSelectSlot(UIListItem _select)
    {
        // A null selection hides the highlight instead of moving it.
        if (null == _select)
        {
            if (null != selectImage)
            {
                selectImage.gameObject.SetActive(false);
            }

            return;
        }

        if (null != selectImage)
        {
            selectImage.gameObject.SetActive(true);
            selectImage.position = _select.gameObject.GetComponent<RectTransform>().position;
        }
    }
    public virtual void Clear()
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            if (null != m_itemList[i])
            {
                GameObject.Destroy(m_itemList[i].gameObject);
            }
        }

        // Null entries are skipped when destroying but are still removed here, so the list is
        // always empty afterwards.
        m_itemList.Clear();
    }
    public virtual void Reset()
    {
        if (null == listRectTras)
        {
            return;
        }

        // Example: 3 items at width 100 give 300, which is raised to minWidth 500. The vertical
        // case then puts the list at y -250 and the attach rect at y 200.
        float fWidth = width * m_itemList.Count;

        if (minWidth > fWidth)
        {
            fWidth = minWidth;
        }

        listRectTras.SetSizeWithCurrentAnchors(rectAxis, fWidth);

        if (rectAxis == RectTransform.Axis.Vertical)
        {
            listRectTras.localPosition      = new Vector3(0, -fWidth * 0.5f, 0);
            attachRectTras.localPosition    = new Vector3(0, fWidth * 0.5f - width * 0.5f, 0);
        }
        else
        {
            listRectTras.localPosition      = new Vector3(fWidth * 0.5f, 0, 0);
            attachRectTras.localPosition    = new Vector3(-fWidth * 0.5f + width * 0.5f, 0, 0);
        }


    }

    public virtual void ResetListItem()
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            if (null != m_itemList[i])
            {
                m_itemList[i].Reset();
            }

              
        }
    }
}
