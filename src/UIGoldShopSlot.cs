/*
 * One gold shop offer that trades cash for gold. Open stores a cost index and a reward index into
 * the etc table and shows both values. A buy click reaches OnBuy, which reads them back and either
 * opens the cash purchase dialog or spends the cash, adds the gold, saves and reports the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGoldShopSlot : MonoBehaviour
{
    public Button btnBuy;
    
    public Text textCost;
    public Text textCash;
    public Text textBtnBuy;

    public int index;
    public int reward;

    /// <summary>
    /// Both indices are entries of the etc table.
    /// </summary>
    public void Open(int _costIndex, int _rewardIndex)
    {
        index = _costIndex;
        reward = _rewardIndex;
        
        if (null != textCash)
        {
            textCash.text = MathUtil.GetMoney(XcSingleton<TableMgr>.Instance.etcTable.GetLong(_rewardIndex), false);
        }

        if (null != textCost)
        {
            textCost.text = MathUtil.GetlongGoldString(XcSingleton<TableMgr>.Instance.etcTable.GetLong(_costIndex));
        }
    }

    private void OnBuy()
    {
        int iCost = XcSingleton<TableMgr>.Instance.etcTable.GetInt(index);

        // With too little cash nothing is changed, and the in-app dialog opens in its CASH state
        // instead.
        if (XcSingleton<GameInfoMgr>.Instance.gameData.getCash < iCost)
        {
            UIInappDlg.OpenDlg(UIInappDlg.eSTATE.CASH);
            return;
        }

        long iReward = XcSingleton<TableMgr>.Instance.etcTable.GetLong(reward);

        // Cash is deducted and gold is added before Save, so the saved data holds both changes
        // together.
        XcSingleton<GameInfoMgr>.Instance.gameData.SetCash( XcSingleton<GameInfoMgr>.Instance.gameData.getCash - iCost );
        XcSingleton<GameInfoMgr>.Instance.gameData.SetGold( XcSingleton<GameInfoMgr>.Instance.gameData.getGold + iReward );
        XcSingleton<GameInfoMgr>.Instance.Save();

        // String 6 is used as a format string, with the formatted reward amount as its argument.
        XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_BTN, string.Empty, string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(6), MathUtil.GetlongGoldString(iReward)), null, null);


        MonoSingletonBase<UIInappDlg>.Instance.Close();
    }

    // Use this for initialization
    void Awake()
    {
        if (null != btnBuy)
        {
            btnBuy.onClick.AddListener(OnBuy);
            btnBuy.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
        }
    }

    // Use this for initialization
    void Start ()
    {
        
	}

    // Update is called once per frame
    void Update() 
    {
	    
	}
}
