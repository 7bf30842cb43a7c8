/*
 * Creates and destroys message boxes and a loading image under the object tagged AttachUI.
 * OpenMsgBox builds a new UI/MsgBox instance on each call and returns its UIMsgBox, or null when
 * the tag, the instance or the component is missing. CloseMsgBox destroys the given box. The
 * loading image is kept in loadingImg, created on first open, and destroyed and cleared on close.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIMsgBoxMgr : XcSingleton< UIMsgBoxMgr >
{
    public GameObject loadingImg;

    public UIMsgBoxMgr()
    {

    }

    public void OpenLoadingImg()
    {
        if (null == loadingImg)
        {
            GameObject root = GameObject.FindWithTag( "AttachUI" );

            if(null == root)
            {
                return;
            }

            loadingImg = ResUtil.CreateGameObject("UI/LoadingImg", root.transform);
        }

        if (null == loadingImg)
        {
            return;
        }
		
        // Each open resets the image's local position to the centre at z -1000 and reactivates it,
        // also when it already existed.
        loadingImg.transform.localPosition = new Vector3(0, 0, -1000);
        loadingImg.SetActive(true);
    }

    public void CloseLoadingImg()
    {
        if (null == loadingImg)
        {
            return;
        }

        GameObject.Destroy(loadingImg);
        loadingImg = null;
    }

    public UIMsgBox OpenMsgBox(string _text)
    {
		return OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_BTN, null, _text, null, null);
	}

	public UIMsgBox OpenMsgBox(UIMsgBox.eBTN_TYPE eBtnType, string strTitle, string strText, UnityAction _onOk = null, UnityAction _onCancel = null)
	{
        GameObject attachUI = GameObject.FindWithTag("AttachUI");

        if (null == attachUI)
        {
            return null;
        }

        GameObject attachObj =ResUtil.CreateGameObject("UI/MsgBox", attachUI.transform);
       
        if (null == attachObj)
        {
            return null;
        }

        UIMsgBox msgBox = attachObj.gameObject.GetComponent<UIMsgBox>();

        if (null == msgBox)
        {
            // An instance without a UIMsgBox component is destroyed, so no unusable object is left
            // behind.
            GameObject.Destroy(attachObj);
            return null;
        }

        msgBox.Open(eBtnType, strTitle, strText, _onOk, _onCancel);
        msgBox.transform.localPosition = new Vector3(0, 0, - 1000);

		return msgBox;
    }

    public void CloseMsgBox(UIMsgBox _msgBox)
    {
        if( null == _msgBox )
        {
            return;
        }

        GameObject.Destroy( _msgBox.gameObject );
        _msgBox = null;
    }
}
