/*
 * Shows one building plot and reacts to taps on it according to the plot's type and state. Reset
 * closes the wood, stone, house and timer views and opens only the one the type calls for.
 * OnClick_Click either opens a popup, collects a finished wood or stone plot, or pays out a house
 * reward, saving after each change. Update shows or hides the timer and the house-complete marker
 * every frame from the same record.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuilderObject : MonoBehaviour {
    public Button btnClick;

    public GameObject defaultObject;

    public BuilderData builderData;

    public UIBuilderLevel   wood;
    public UIBuilderLevel   stone;
    public UIBuilderLevel   house;

    public UIBuilderCompleteTime completeTime;

    public GameObject housecomplete;

    /// <summary>
    /// Must be called before the first Update or click, since both read builderData without a null
    /// check.
    /// </summary>
    public void Open( BuilderData _data )
    {
        builderData = _data;
        Reset();
    }

    public void Reset()
    {
        // Everything is closed first so that a plot changing type never leaves the old view open;
        // a type outside the four handled leaves every view hidden.
        wood.Close();
        stone.Close();
        house.Close();
        completeTime.Close();

        defaultObject.SetActive( false );
        if( null != housecomplete )
        {
            housecomplete.SetActive( false );
        }
        if( eBUILDER_TYPE.none == builderData.type )
        {
            defaultObject.SetActive( true );
        }
        else if( eBUILDER_TYPE.house == builderData.type )
        {
            house.Open( builderData );
        }
        else if( eBUILDER_TYPE.stone == builderData.type )
        {
            stone.Open( builderData );
        }
        else if (eBUILDER_TYPE.wood == builderData.type)
        {
            wood.Open(builderData);
        }
    }

    void OnClick_Click()
    {
        // Starts true so that any case not handled below, such as an empty plot, falls through to
        // the build popup.
        bool open = true;
        // A plot that is typed but still building (state start) opens the house popup rather than
        // the build popup.
        if( eBUILDER_TYPE.none != builderData.type &&
            eBUILDER_STATE.start == builderData.state )
        {
            open = false;
            UIBuilderDlg.Instance.housePopup.Open( this, transform.position );
        }
        else if( eBUILDER_STATE.complete == builderData.state )
        {
            if (eBUILDER_TYPE.wood == builderData.type)
            {
                // Collecting a wood or stone plot grants one item of its kind, clears the plot,
                // saves, and returns before the build popup can open.
                open = false;
                XcSingleton<GameInfoMgr>.Instance.invenData.AddItem( eRESOURCE_ITEM.RESOURCE_ITEM_WOOD, 1);
                builderData.type = eBUILDER_TYPE.none;
                XcSingleton<GameInfoMgr>.Instance.Save();
                Reset();
                UIBuilderDlg.Instance.reward.Open(XcSingleton<TableMgr>.Instance.itemTable.GetRecord(eRESOURCE_ITEM.RESOURCE_ITEM_WOOD), 1);
                return;
            }
            else if (eBUILDER_TYPE.stone == builderData.type)
            {
                open = false;
                XcSingleton<GameInfoMgr>.Instance.invenData.AddItem(eRESOURCE_ITEM.RESOURCE_ITEM_STONE, 1);
                builderData.type = eBUILDER_TYPE.none;
                XcSingleton<GameInfoMgr>.Instance.Save();
                Reset();
                UIBuilderDlg.Instance.reward.Open(XcSingleton<TableMgr>.Instance.itemTable.GetRecord(eRESOURCE_ITEM.RESOURCE_ITEM_STONE), 1);
                return;
            }
            else if (eBUILDER_TYPE.house == builderData.type)
            {
                // A finished house opens the house popup instead of collecting anything.
                UIBuilderDlg.Instance.housePopup.Open( this, transform.position );
                return;
            }
        }
        else if (eBUILDER_TYPE.house == builderData.type &&
                 eBUILDER_STATE.reward == builderData.state)
        {
            // A house in reward state pays a fixed 500 gold, goes back to complete with its start
            // time reset to now, and is saved; open stays true, so the build popup opens after the
            // reward.
            XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(500);
            UIBuilderDlg.Instance.reward.OpenGold( 500 );
            builderData.state = eBUILDER_STATE.complete;
            builderData.startTime = System.DateTime.Now.Ticks;
            XcSingleton<GameInfoMgr>.Instance.Save();
            Reset();
        }
        if( open )
        {
            
            UIBuilderDlg.Instance.builderpopup.Open( this, transform.position );
        }
    }

	// Use this for initialization 
	void Awake () {
        if( null != btnClick )
        {
            btnClick.onClick.AddListener(OnClick_Click);
        }
	}

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // For a house, the timer closes only when the type becomes none; for wood and stone, it
        // also closes once the state leaves start.
        if( completeTime.gameObject.activeSelf )
        {
            if (eBUILDER_TYPE.none == builderData.type)
            {
                completeTime.Close();
            }else if(
                    ( eBUILDER_TYPE.house != builderData.type &&
                      eBUILDER_STATE.start != builderData.state ) 
                )
            {
                completeTime.Close();
            }
        }
        else
        {
            // Opens the timer for any typed plot that is still building, and also for a house that
            // is complete.
            if (( eBUILDER_TYPE.none != builderData.type &&
                 eBUILDER_STATE.start == builderData.state ) ||
                ( 
                    eBUILDER_TYPE.house == builderData.type &&
                    eBUILDER_STATE.complete == builderData.state ) )
            {
                completeTime.Open( builderData );
            }

        }

        // The house-complete marker is shown exactly while a house is in reward state and is
        // hidden as soon as the state changes.
        if( housecomplete.activeSelf )
        {
            if (eBUILDER_STATE.reward != builderData.state)
            {
                housecomplete.SetActive(false);
            }
        }else
        {
            if (eBUILDER_TYPE.house == builderData.type &&
                eBUILDER_STATE.reward == builderData.state)
            {
                housecomplete.SetActive(true);
            }
        }
    }
}
