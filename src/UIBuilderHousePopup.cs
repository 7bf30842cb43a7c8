/*
 * Popup for an existing builder object that asks before deleting it. Open stores the object and
 * places the popup at the given position. Delete clears the stored type, saves and resets the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuilderHousePopup : MonoBehaviour {

	public Button btnClose;

	public Button btnDelete;

	public UIBuilderObject builderdata;
	// Use this for initialization
	void Awake () {

		if(null != btnClose)
		{
			btnClose.onClick.AddListener(OnClick_close);
		}

		if(null != btnDelete)
		{
			btnDelete.onClick.AddListener(OnClick_delete);
		}
	}

	void OnClick_close()
	{
		Close ();
	}

	void OnClick_delete()
	{
		// DeleteEvent and Close are the two callbacks of an OK/Cancel box, so the popup stays open
		// until one of them runs.
		XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, string.Empty, XcSingleton<TableMgr>.Instance.stringTable.GetText(37), DeleteEvent, Close);
	}

	void DeleteEvent()
	{
		builderdata.builderData.type = eBUILDER_TYPE.none;
		// The cleared type is saved before Reset runs, so the deletion is already stored.
		XcSingleton<GameInfoMgr>.Instance.Save();
		builderdata.Reset();
		Close ();	
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void Open(UIBuilderObject _obj, Vector3 _pos)
	{
		builderdata = _obj;
		transform.position = _pos;
		gameObject.SetActive (true);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
