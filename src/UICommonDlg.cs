/*
 * Keeps a resource and player-status bar in sync with game data and routes its buttons to other
 * dialogs. Awake wires each assigned button, and Update rewrites every assigned text and image
 * each frame from the GameInfoMgr singleton, so the display needs no separate refresh calls. Any
 * reference left null in the Inspector is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICommonDlg : MonoBehaviour
{
	public Text			textGold	= null;
	public Text			textCash	= null;
	public Text			textExp		= null;
	public Text			textLevel	= null;
	public Image		imageLevel	= null;	
	public Button		btnGold		= null;
	public Button		btnCash		= null;
	public Button		btnLevel	= null;
	public GameObject	levle_alarm	= null;
    //------------------------------

    public Text textWood = null;
    public Text textStone = null;

    void OnClickGold()
	{
		UIInappDlg.OpenDlg(UIInappDlg.eSTATE.GOLD);
	}
	
	void OnClickCash()
	{
		UIInappDlg.OpenDlg(UIInappDlg.eSTATE.CASH);
    }
	
	void OnClickLevel()
	{
        UIStatPopupDlg.OpenDlg();
	}
	
	// Use this for initialization
	void Awake ()
	{
		// The sound listener is added before the click handler, and UnityEvent listeners run in
		// the order they were added, so the click sound plays before the target dialog opens; the
		// same order is used for all three buttons.
		if (null != btnGold) 
		{
			btnGold.onClick.AddListener( XcSingleton<SoundMgr>.Instance.PlayBtnSound );
			btnGold.onClick.AddListener( OnClickGold );
		}
		
		if (null != btnCash) 
		{
			btnCash.onClick.AddListener( XcSingleton<SoundMgr>.Instance.PlayBtnSound );
			btnCash.onClick.AddListener( OnClickCash );
		}

        if (null != btnLevel)
        {
            btnLevel.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnLevel.onClick.AddListener(OnClickLevel);
        }
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //---------------------------------
        // 보유 중인 나무 

        if ( null != textWood)
        {
            // Wood and stone counts come from the inventory, while gold and cash below come from
            // gameData; all four go through the same number formatter.
            textWood.text = MathUtil.GetlongGoldString(XcSingleton<GameInfoMgr>.Instance.invenData.GetItemCount(eRESOURCE_ITEM.RESOURCE_ITEM_WOOD));
        }

        // 보유 중인 돌 
        if (null != textStone)
        {
            textStone.text = MathUtil.GetlongGoldString(XcSingleton<GameInfoMgr>.Instance.invenData.GetItemCount(eRESOURCE_ITEM.RESOURCE_ITEM_STONE));
        }

        //--------------------------------
        if (null != textGold)
		{
			textGold.text = MathUtil.GetlongGoldString( XcSingleton<GameInfoMgr>.Instance.gameData.getGold );
		}
		
		if (null != textCash) 
		{
			textCash.text = MathUtil.GetlongGoldString( XcSingleton<GameInfoMgr>.Instance.gameData.getCash );
		}

		if (null != textExp) 
		{
			textExp.text =  "50/100";
		}

		if (null != textLevel) 
		{
			textLevel.text = string.Format("Lv.{0}",XcSingleton<GameInfoMgr>.Instance.gameData.getLevel);
		}

		if ( null != imageLevel ) 
		{            
			// The float casts keep the fill ratio fractional even if the getters return integers,
			// e.g. 30 of 120 experience gives a fill of 0.25; with float division a maximum of
			// zero yields infinity or NaN rather than an exception.
			imageLevel.fillAmount =  (float)XcSingleton<GameInfoMgr>.Instance.gameData.getCurExp / (float)XcSingleton<GameInfoMgr>.Instance.gameData.getMaxExp;
		}
		

		if( null != levle_alarm )
		{
			// The alarm shows whenever unspent stat points remain, and SetActive is called only
			// when the visible state would change.
			if(0 < XcSingleton<GameInfoMgr>.Instance.gameData.GetHaveStat ())
			{
				if(false == levle_alarm.activeSelf )
				{
					levle_alarm.SetActive (true);
				}
			}
			else
			{
				if(true == levle_alarm.activeSelf )
				{
					levle_alarm.SetActive (false);
				}
			}
		}
	}
}
