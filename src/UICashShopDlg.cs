/*
 * Shows the cash shop dialog as a single instance under the object tagged AttachUI. OpenDlg
 * creates it from the UI/UICashShopDlg resource, but only when no Instance exists and the tag is
 * found. Awake wires the close button and fills the title from the string table, and Close
 * destroys the dialog's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICashShopDlg : MonoSingletonBase< UICashShopDlg >
{
    public Text textTitle;

    public UICashShopSlot[] slotList;
    public Button btnClose;

    public Text textDest;

    public static void OpenDlg()
    {
        if( null != MonoSingletonBase< UICashShopDlg >.Instance )
        {
            return;
        }

        GameObject attachUI = GameObject.FindWithTag("AttachUI");
        
        if (null == attachUI)
        {
            return;
        }

        ResUtil.CreateGameObject("UI/UICashShopDlg", attachUI.transform);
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
            // Close is added before the sound listener, and Destroy takes effect only at the end
            // of the frame, so the button sound still plays.
            btnClose.onClick.AddListener(Close);
            btnClose.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
        }

        if (null != textTitle)
        {
            textTitle.text = XcSingleton<TableMgr>.Instance.stringTable.GetText(28);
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
