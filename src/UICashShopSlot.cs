/*
 * Drives one shop slot whose buy button shows an ad and then closes the in-app dialog. Each frame,
 * while GameBaseMgr reports that it is not ad time, it disables the button and shows a
 * minutes:seconds countdown in the cash text. Once ad time returns, it re-enables the button and
 * restores the 10~18 gold range text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICashShopSlot : MonoBehaviour
{
    public Button btnBuy;
    public Text textCost;
    public Text textCash;
    public Text textDest;

    public void Open()
    {
        if (null != textCash)
        {
            textCash.text = string.Format("{0}~{1}",
            MathUtil.GetlongGoldString(10), MathUtil.GetlongGoldString(18));
        }
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    void OnBuy()
    {
        AdMgr.Instance.ShowAds();

        UIInappDlg.Instance.Close();
    }

    void Awake()
    {
        if (null != btnBuy)
        {
            // OnBuy runs before the button sound, since listeners fire in the order they are
            // added.
            btnBuy.onClick.AddListener(OnBuy);
            btnBuy.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
        }

        if (null != textCash)
        {
            textCash.text = string.Format("{0}~{1}", MathUtil.GetlongGoldString(10), MathUtil.GetlongGoldString(18));
        }
    }

	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (false == GameBaseMgr.Instance.IsAdShowTime())
        {
            btnBuy.interactable = false;
            // The cast truncates toward zero, so an elapsed value of 0.4 gives 0.6 and then 0.
            int _time = (int)(1.0f - GameBaseMgr.Instance.getElapsedAdShowTime);

            textCash.text = string.Format("{0:00}:{1:00}", MathUtil.GetMinute(_time), MathUtil.GetSecond(_time));
        }
        else
        {
            // The range text is rewritten only on the frame the button turns interactable again,
            // replacing the countdown once rather than every frame.
            if (false == btnBuy.interactable)
            {
                btnBuy.interactable = true;

                if (null != textCash)
                {
                    textCash.text = string.Format("{0}~{1}",
                    MathUtil.GetlongGoldString(10), MathUtil.GetlongGoldString(18));
                }
            }
        }
	}
}
