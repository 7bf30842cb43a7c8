/*
 * Hosts the in-app shop dialog as a singleton with cash and gold pages switched by toggles.
 * OpenDlg reuses the live instance or instantiates the prefab under the object tagged AttachUI,
 * then calls Open. Open shows the dialog, resets the scale tween and shows only the page matching
 * the requested state. The cash and gold toggle handlers show one page and hide the other, and the
 * time toggle hides both.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class UIInappDlg : MonoSingletonBase<UIInappDlg>
{
    /// <summary>
    /// Picks which of the two pages Open shows.
    /// </summary>
    public enum eSTATE
    {
        CASH,
        GOLD,
    };

    public Button btnClose;
    public uTweenScale tweenScale;

    public UICashShopDlg cashShopDlg;
    public UIGoldShopDlg goldShopDlg;
    public UIInappEtcDlg etcShopDlg;

    public Toggle toggleCash;
    public Toggle toggleGold;
    public Toggle toggleTime;

    public static void OpenDlg(eSTATE _state)
    {
        if (null != UIInappDlg.Instance)
        {
            UIInappDlg.Instance.Open(_state);
        }
        else
        {
            GameObject objParent = GameObject.FindWithTag("AttachUI");

            if (null == objParent)
            {
                // Without an AttachUI parent the dialog is simply not shown.
                return;
            }

            // The prefab is loaded from the UI/UIInappDlg resource path and parented to the tagged
            // object.
            UIInappDlg dlg = ResUtil.CreateGameObject("UI/UIInappDlg", objParent.transform).GetComponent<UIInappDlg>();
            dlg.Open(_state);
        }
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Open(eSTATE _state)
    {
        this.gameObject.SetActive(true);
        // Each opening recentres the dialog on its parent with a z of -1000.
        this.transform.localPosition = new Vector3(0.0f, 0.0f, -1000.0f);

        if (null != tweenScale)
        {
            tweenScale.ResetPosition();
        }

        GameObject objCashBG = cashShopDlg.gameObject;
        bool isCash = eSTATE.CASH == _state;
        // Changing isOn fires onValueChanged, so the toggle handlers also run here. For GOLD, cash
        // turning off shows gold and gold turning on shows gold, which matches the SetActive calls
        // below.
        toggleCash.isOn = isCash;
        objCashBG.SetActive(isCash);

        GameObject objGoldBG = goldShopDlg.gameObject;
        bool isGold = eSTATE.GOLD == _state;
        toggleGold.isOn = isGold;
        objGoldBG.SetActive(isGold);
    }

    void OnClickCash(bool _isOn)
    {
        if (_isOn)
        {
            SoundMgr.Instance.PlayBtnSound();
        }

        cashShopDlg.gameObject.SetActive(_isOn);
        // An off event shows the opposite page, so these two handlers never leave both pages
        // visible.
        goldShopDlg.gameObject.SetActive(false == _isOn);
    }

    void OnClickGold(bool _isOn)
    {
        if (_isOn)
        {
            SoundMgr.Instance.PlayBtnSound();
        }

        cashShopDlg.gameObject.SetActive(false == _isOn);
        goldShopDlg.gameObject.SetActive(_isOn);
    }

    void OnClickTime(bool _isOn)
    {
        if (_isOn)
        {
            SoundMgr.Instance.PlayBtnSound();
        }

        // The time toggle hides both pages and shows nothing in their place.
        cashShopDlg.gameObject.SetActive(false);
        goldShopDlg.gameObject.SetActive(false);
    }

    public override void Awake()
    {
        base.Awake();

        if(null != toggleCash)
        {
            toggleCash.onValueChanged.AddListener(OnClickCash);
        }

        if (null != toggleGold)
        {
            toggleGold.onValueChanged.AddListener(OnClickGold);
        }

        if (null != toggleTime)
        {
            toggleTime.onValueChanged.AddListener(OnClickTime);
        }

        // The cash page shows by default until Open picks one.
        cashShopDlg.gameObject.SetActive(true);
        goldShopDlg.gameObject.SetActive(false);

        // Close runs before the sound listener.
        btnClose.onClick.AddListener(Close);
        btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
    }

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
