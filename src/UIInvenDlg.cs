/*
 * Inventory panel whose Open and Close toggle its active state; its builder button, wired in
 * Awake, plays the button sound and then asks GameBaseMgr to open the land scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInvenDlg : MonoBehaviour
{
	public	UnityEngine.UI.Button	btnBuilder;
	public void Open()
	{
		this.gameObject.SetActive(true);
	}
	
	public void Reset()
	{}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
	
	private void OnClick_Builder()
	{
		GameBaseMgr.Instance.OpenLandScene();
	}

	void Awake()
	{
		if( null != btnBuilder)
		{
			btnBuilder.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnBuilder.onClick.AddListener(OnClick_Builder);
		}
	}

	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
