/*
 * Paid-revival popup. Open plays a block sound, stores the revival cost and the inventory entry,
 * resets the scale tween and shows the cost. Revival spends cash from GameInfoMgr's game data and
 * saves. Cancel asks the main dialog's make popup to reset its item before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using uTools;

public class UIStrengthenDestroyDlg : MonoBehaviour 
{
	public	UnityEngine.UI.Text 	textTitle;
	public	UnityEngine.UI.Button	btnRevival;
	public	UnityEngine.UI.Button	btnClose;
	public	UnityEngine.UI.Text		textRevivalHaveCount;
	public  uTools.uTweenScale 		tweenScale;
	public	GameObject				effect;
	public	UnityEngine.UI.Text 	textNeed;

	InvenData	invenData;
		
	Int64		 m_needrevialCount			= 1;
	
	
	
	public void Open( Int64 _needRevialCount, InvenData _invenData)
	{
		XcSingleton<SoundMgr>.Instance.PlaySound("Sound/Block_01",Vector3.zero,WrapMode.Once);
		this.gameObject.SetActive(true);
		
		invenData = _invenData;
		
		if( null != tweenScale)	
		{
			tweenScale.ResetPosition();
		}
		
		m_needrevialCount = _needRevialCount;
		
		if( null != textNeed)
		{
			textNeed.text =_needRevialCount.ToString();
		}
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
		
	private void OnClickCancel()
	{
		MonoSingletonBase<UIMainDlg>.Instance.makePopup.ResetItem();	
		this.Close();
	}
	
	private void OnClickRevival()
	{
		// If cash is short, the in-app cash shop opens and this popup stays open; with a cost of
		// 3, cash of 2 opens the shop and cash of 5 leaves 2 after AddCash(-3).
		if( XcSingleton<GameInfoMgr>.Instance.gameData.getCash < m_needrevialCount)
		{
			UIInappDlg.OpenDlg(UIInappDlg.eSTATE.CASH);
			return;	
		}
		XcSingleton<GameInfoMgr>.Instance.gameData.AddCash( -m_needrevialCount);	
		XcSingleton<GameInfoMgr>.Instance.Save();
		
		this.Close();
	}
	
	void Awake()
	{
		if( null != btnRevival)
		{
			btnRevival.onClick.AddListener( OnClickRevival);
			btnRevival.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
		}
		
		if( null != btnClose)
		{
			btnClose.onClick.AddListener( OnClickCancel);
			btnClose.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
		}
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
