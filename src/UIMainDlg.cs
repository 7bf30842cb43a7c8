/*
 * Runs the main screen as a singleton, keeping exactly one content panel open and handling the
 * Escape key. Awake wires each button so that a click plays the button sound and then runs its
 * handler. It also closes the two popups, opens the ad banner and stops background music. Start
 * then shows the battle panel and hides the others. Each tab handler opens one panel and closes
 * the rest. Update polls Escape every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UIMainDlg : MonoSingletonBase<UIMainDlg>
{
    #region PUBLIC_VAR
    public Image imageExp; //우상단의 경험치

    public Text textGold;  //골드 표시하는 곳
    public Text textCash;   //점보 표시하는 곳

    public Button btnStart; //레이드하는 곳
    public Button btnMake;  //제조하기
    public Button btnShop; //마를 코요테보급품
    public Button btnWork;  //용병사무소

    public Button btnGold;  //골드 충전하기
    public Button btnCash;  //냥이 충전하기

    public UIOptionDlg optionDlg;
    public UIBattleDlg battlelDlg;
    public UIMakeDlg makeDlg;
    public UICombineDlg combinDlg;
    public UIInvenDlg invenDlg; 
    public UIShopDlg    shopDlg;

    public UIMakePopup makePopup; //제아자 만들어질때 팝업
    public UIStrengthenDestroyDlg  destoryDlg; //[강화 상점] 강화 아이템 파괴시
    #endregion



    #region BTN_FUNC
    void OnClick_start()
    {
        battlelDlg.Open();
        makeDlg.Close();
        combinDlg.Close();
        invenDlg.Close();
        shopDlg.Close();




    }


    void OnClick_Make()
    {
        makeDlg.Open();

        battlelDlg.Close();
        combinDlg.Close();
        invenDlg.Close();
        shopDlg.Close();
    }

    /// <summary>
    /// Despite the button's name, this handler opens the inventory panel, while the shop panel is
    /// closed along with the others.
    /// </summary>
    void OnClick_Shop()
    {
        battlelDlg.Close();
        makeDlg.Close();
        shopDlg.Close();


        combinDlg.Close();
        // Open comes after every Close in this handler, so nothing in it can hide the inventory
        // panel again.
        invenDlg.Open(); //열린후에 닫아뿔면 안된당은.. 스크립트 돌아가는 순서에 따른 만큼의 ㅆ..
    }
    /// <summary>
    /// Opens the shop panel here, so btnWork, not btnShop, leads to the shop.
    /// </summary>
    void OnClick_Work()
    {
        battlelDlg.Close();
        makeDlg.Close();
        shopDlg.Open();

        combinDlg.Close();
        invenDlg.Close();
    }
    void OnClick_Gold()
    {
        UIInappDlg.OpenDlg(UIInappDlg.eSTATE.GOLD);
    }
    void OnClick_Cash()
    {
        UIInappDlg.OpenDlg(UIInappDlg.eSTATE.CASH);
    }
    #endregion

    #region UNITY_CALL
    /// <summary>
    /// Holds the quit confirmation box opened by ExitUpdate, and is checked there to decide between
    /// closing and opening it.
    /// </summary>
    UIMsgBox quitdlg;

    public override void Awake()
    {
        base.Awake();
        // Runs right after the singleton setup in base.Awake and before any listeners are
        // attached.
        GameBaseMgr.Instance.CheckLoad();

        #region BUTTON_LITSENER
        // Each button is null-checked, so an unassigned button in the inspector is skipped. The
        // sound listener is added before the handler, so the sound is invoked first.
        if (null != btnStart)
        {
            btnStart.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnStart.onClick.AddListener(OnClick_start);
        }

        if (null != btnMake)
        {
            btnMake.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnMake.onClick.AddListener(OnClick_Make);
        }
        if (null != btnShop)
        {
            btnShop.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnShop.onClick.AddListener(OnClick_Shop);
        }
        if (null != btnWork)
        {
            btnWork.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnWork.onClick.AddListener(OnClick_Work);
        }
        if (null != btnGold)
        {
            btnGold.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnGold.onClick.AddListener(OnClick_Gold);
        }
        if (null != btnCash)
        {
            btnCash.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnCash.onClick.AddListener(OnClick_Cash);
        }

        #endregion
        if (null != makePopup) makePopup.Close();
        if (null != destoryDlg) destoryDlg.Close();

        AdMgr.Instance.OpenBanner();
        XcSingleton<SoundMgr>.Instance.StopBGM(); //MainScene에서 배경음 나오지 않게


    }
    /// <summary>
    /// Runs after Awake, so every click listener is attached before the first panel is shown. An
    /// unassigned panel is skipped.
    /// </summary>
    void Start()
    {
        if (null != optionDlg) optionDlg.Close();
        if (null != battlelDlg) battlelDlg.Open();
        if (null != makeDlg) makeDlg.Close();
        if (null != combinDlg) combinDlg.Close();
        if (null != invenDlg) invenDlg.Close();
        if (null != shopDlg) shopDlg.Close();


    }
    void Update()
    {
        ExitUpdate();




    }
    /// <summary>
    /// Escape acts by priority. If the option dialog is open, it closes and nothing else happens.
    /// Otherwise, a press closes an existing quit box or opens a new one.
    /// </summary>
    public void ExitUpdate()
    {
        if (true == Input.GetKeyDown(KeyCode.Escape))
        {
            //종료 확인 메시지
            if (optionDlg.isOpen)
            {
                optionDlg.Close();
                return;
            }

            if (null != quitdlg)
            {
                XcSingleton<UIMsgBoxMgr>.Instance.CloseMsgBox(quitdlg);
            }

            else
            {
                // The OK_CANCEL box has an empty title. Its OK action calls Application.Quit and
                // its cancel action is null.
                quitdlg = XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN
                    , string.Empty
                    , XcSingleton<TableMgr>.Instance.stringTable.GetText((int)eSTRING_TABLE.LEAVE_ASK)
                    , Application.Quit, null);
            }
        }
    }
    #endregion









}
