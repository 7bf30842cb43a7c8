/*
 * Shows the player's current cash and gold, refreshed every frame from GameInfoMgr's game data.
 * Pressing a button opens the in-app dialog in its CASH or GOLD state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHaveGoldDlg : MonoBehaviour
{
    public Button btnCash;
    public Button btnGold;

    public Text textCash;
    public Text textGold;

    private void OnClick_Cash()
    {
        UIInappDlg.OpenDlg(UIInappDlg.eSTATE.CASH);
    }

    private void OnClick_Gold()
    {
        UIInappDlg.OpenDlg(UIInappDlg.eSTATE.GOLD);
    }

    // Use this for initialization
    void Awake()
    {
        if (null != btnCash)
        {
            // The sound listener is added first, so the button sound plays before the in-app
            // dialog opens.
            btnCash.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnCash.onClick.AddListener(OnClick_Cash);
        }

        if (null != btnGold)
        {
            btnGold.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnGold.onClick.AddListener(OnClick_Gold);
        }
    }

    // Use this for initialization
    void Start ()
    {
        
	}

    // Update is called once per frame
    void Update() 
    {
        if (null != textCash)
        {
            textCash.text = MathUtil.GetlongGoldString( XcSingleton<GameInfoMgr>.Instance.gameData.getCash);
        }

        if (null != textGold)
        {
            // Gold goes through MathUtil.GetMoney while cash uses GetlongGoldString, so the two
            // totals are formatted differently.
            textGold.text = MathUtil.GetMoney(XcSingleton<GameInfoMgr>.Instance.gameData.getGold, false);
        }
    }
}
