/*
 * Singleton gold shop dialog opened under the AttachUI-tagged object. OpenDlg creates it from
 * UI/UIGoldShopDlg only when no Instance exists and the tag is found. Awake wires the close
 * button, sets the title from the string table and hands each slot its pair of etc-table indices.
 * Close destroys the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGoldShopDlg : MonoSingletonBase< UIGoldShopDlg >
{
    public Text textTitle;

    public UIGoldShopSlot[] slotList;
    public Button btnClose;

    public Text textDest;

    public static void OpenDlg()
    {
        if( null != MonoSingletonBase< UIGoldShopDlg >.Instance )
        {
            return;
        }

        GameObject attachUI = GameObject.FindWithTag("AttachUI");

        if (null == attachUI)
        {
            return;
        }

        ResUtil.CreateGameObject("UI/UIGoldShopDlg", attachUI.transform);
    }

    public void Close()
    {
        GameObject.Destroy(gameObject);
    }

    public override void Awake()
    {
        base.Awake();

        if (null != btnClose)
        {
            btnClose.onClick.AddListener(Close);
            btnClose.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
        }

        if (null != textTitle)
        {
            textTitle.text = XcSingleton<TableMgr>.Instance.stringTable.GetText(29);
        }

        // Both indices are incremented before each Open, so the first slot gets cost 9 and reward
        // 13, the second gets 10 and 14, and so on in slotList order.
        int iCostIndex = 4 * 2;
        int iRewardIndex = 4 * 3;

        foreach (UIGoldShopSlot slot in slotList)
        {
            ++iCostIndex;
            ++iRewardIndex;

            slot.Open(iCostIndex, iRewardIndex);
        }
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update() 
    {
	    
	}
}
