/*
 * One message box showing either a centered OK button or an OK/Cancel pair. Open clears the
 * listeners on all three buttons, shows the buttons that match eBtnType, and hooks the caller's
 * callbacks together with a button sound. It fills the title, body and button labels from the
 * string table and makes every button end in Close. Close hands the box to UIMsgBoxMgr for
 * destruction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIMsgBox : MonoBehaviour
{
    public enum eBTN_TYPE { OK_BTN, OK_CANCEL_BTN}

    public Button btnOk;
    public Button btnCancel;
    public Button btnCenterOk;
    public Text title;
    public Text text;

    public Text textBtnOk;
    public Text textBtnCenter;
    public Text textBtnCancel;

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    public void Open(eBTN_TYPE eBtnType, string strTitle, string strText, UnityAction _onOk, UnityAction _onCancel)
    {
        // Clearing first means that reopening a box does not stack callbacks from an earlier Open.
        btnOk.onClick.RemoveAllListeners();
        btnCancel.onClick.RemoveAllListeners();
        btnCenterOk.onClick.RemoveAllListeners();

        switch (eBtnType)
        {
            case eBTN_TYPE.OK_BTN:
                {
                    ResUtil.SetActive(btnOk.gameObject, false);
                    ResUtil.SetActive(btnCancel.gameObject, false);
                    ResUtil.SetActive(btnCenterOk.gameObject, true);

                    // With a null _onOk, the button plays no sound and only closes the box.
                    if (null != _onOk)
                    {
                        btnCenterOk.onClick.AddListener(_onOk);
                        btnCenterOk.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
                    }
                }
                break;
            case eBTN_TYPE.OK_CANCEL_BTN:
                {
                    ResUtil.SetActive(btnOk.gameObject, true);
                    ResUtil.SetActive(btnCancel.gameObject, true);
                    ResUtil.SetActive(btnCenterOk.gameObject, false);

                    if (null != _onOk)
                    {
                        btnOk.onClick.AddListener(_onOk);
                        btnOk.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
                    }
                }
                break;
        }

        // A null title or text leaves the label as it already was, while string.Empty clears it.
        if( null != strTitle )
        {
            title.text = strTitle;
        }

        if (null != strText)
        {
            text.text = strText;
        }

        if( null != textBtnOk )
        {
            textBtnOk.text = XcSingleton<TableMgr>.Instance.stringTable.GetText( 1008 );
        }

        if (null != textBtnCancel)
        {
            textBtnCancel.text = XcSingleton<TableMgr>.Instance.stringTable.GetText(1009);
        }

        if (null != textBtnCenter)
        {
            textBtnCenter.text = XcSingleton<TableMgr>.Instance.stringTable.GetText(1008);
        }

        // The cancel callback is wired whatever eBtnType is, even when btnCancel is hidden in the
        // OK_BTN case.
        if (null != _onCancel)
        {
            btnCancel.onClick.AddListener(_onCancel);
            btnCancel.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
        }

        // Close is added last, so the caller's callback and the sound run before the box is
        // destroyed.
        btnOk.onClick.AddListener(Close);
        btnCancel.onClick.AddListener(Close);
        btnCenterOk.onClick.AddListener(Close);
    }

    

    protected void Close()
    {
        XcSingleton<UIMsgBoxMgr>.Instance.CloseMsgBox(this);
    }

}
