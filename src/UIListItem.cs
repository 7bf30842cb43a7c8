/*
 * Base list entry whose Unity Awake, Start and Update forward to the virtual AwakeLogic,
 * StartLogic and UpdateLogic, for subclasses to override. A click on btnEvent goes through
 * OnClickEvent to the itemEvent delegate, which receives the item itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIListItem : MonoBehaviour
{
    public delegate void UIListItemEvent(UIListItem _listItem);
    public UIListItemEvent itemEvent;
    public Button btnEvent;

    #region Public function
    public virtual void OnClickEvent()
    {
        // Without a subscriber the click is ignored.
        if (null == itemEvent)
        {
            return;
        }

        itemEvent(this);
    }

    public virtual void Reset()
    {
    }

    /// <summary>
    /// A subclass that overrides this must call the base version to keep the click wired.
    /// </summary>
    public virtual void AwakeLogic()
    {
        if (null != btnEvent)
        {
            btnEvent.onClick.AddListener(OnClickEvent);
        }
    }
    public virtual void StartLogic()
	{
		
	}

	public virtual void UpdateLogic()
	{
		
	}

    #endregion

    #region System function

    void Awake()
    {
        AwakeLogic();
    }


    // Use this for initialization
    void Start ()
    {
        StartLogic();
    }
	
	// Update is called once per frame
	void Update ()
    {
        UpdateLogic();
	}
    #endregion
}
