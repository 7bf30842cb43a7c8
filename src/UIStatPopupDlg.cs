/*
 * Stat-allocation popup, kept as one instance through MonoSingletonBase. OpenDlg reuses the live
 * instance or builds one from a prefab, and Open shows it and calls ResetStat. Each stat button
 * raises one stat in GameInfoMgr's game data, saves, then calls ResetStat again. ResetStat is the
 * one place that refreshes the labels and the visibility of the three raise buttons from the game
 * data.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStatPopupDlg : MonoSingletonBase <UIStatPopupDlg>
{
	public 	UnityEngine.UI.Button	btnClose;
	public	UnityEngine.UI.Text		textStat_attack;
	public	UnityEngine.UI.Text		textStat_defence;
	public	UnityEngine.UI.Text		textStat_hp;			
	public	UnityEngine.UI.Text		textStat_have;			

	public	UnityEngine.UI.Button	btnStat_attack;
	public	UnityEngine.UI.Button	btnStat_Defence;
	public	UnityEngine.UI.Button	btnStat_hp;
	
	public void ResetStat()
	{
		if(null != textStat_attack)
		{
			textStat_attack.text		= XcSingleton<GameInfoMgr>.Instance.gameData.stat_attack.ToString();
		}
		
		if(null != textStat_defence)
		{
			textStat_defence.text		= XcSingleton<GameInfoMgr>.Instance.gameData.stat_defence.ToString();
		}
		
		if(null != textStat_hp)
		{
			textStat_hp.text			= XcSingleton<GameInfoMgr>.Instance.gameData.stat_hp.ToString();
		}
		
		if(null != textStat_have)
		{
			textStat_have.text			= XcSingleton<GameInfoMgr>.Instance.gameData.GetHaveStat().ToString();
		}
		
		// When GetHaveStat() is zero or below, all three raise buttons are hidden so no stat can
		// be raised; at 1 or more they are shown.
		if( 0 >= XcSingleton<GameInfoMgr>.Instance.gameData.GetHaveStat())
		{
			btnStat_attack.gameObject.SetActive(false);
			btnStat_Defence.gameObject.SetActive(false);
			btnStat_hp.gameObject.SetActive(false);		
		}
		else
		{
			btnStat_attack.gameObject.SetActive(true);
			btnStat_Defence.gameObject.SetActive(true);
			btnStat_hp.gameObject.SetActive(true);		
		}
	}
	
	private void OnClick_attack()
	{
		// The stat is changed and saved before ResetStat reads it back, so the labels show the new
		// value.
		XcSingleton<GameInfoMgr>.Instance.gameData.stat_attack ++;
		XcSingleton<GameInfoMgr>.Instance.Save();
		ResetStat();
	}
	
	private void OnClick_defence()
	{
		XcSingleton<GameInfoMgr>.Instance.gameData.stat_defence ++;
		XcSingleton<GameInfoMgr>.Instance.Save();
		ResetStat();
	}
	
	private void OnClick_hp()
	{
		XcSingleton<GameInfoMgr>.Instance.gameData.stat_hp ++;
		XcSingleton<GameInfoMgr>.Instance.Save();
		ResetStat();		
	}
	
	public static void OpenDlg()
	{
		if( null != UIStatPopupDlg.Instance)
		{
			UIStatPopupDlg.Instance.Open();
			return;
		}
		
		// Without an object tagged AttachUI the popup is neither created nor opened, and the call
		// returns silently.
		GameObject attachUI = GameObject.FindWithTag("AttachUI");
		if( null == attachUI)
		{
			return;	
		}
		
		// The prefab at UI/UIStatPopupDlg is created under that object and opened right away.
		GameObject dlg = ResUtil.CreateGameObject("UI/UIStatPopupDlg", attachUI.transform);
		UIStatPopupDlg instance = dlg.GetComponent<UIStatPopupDlg>();
		instance.Open();
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
	
	public void Open()
	{
		this.gameObject.SetActive(true);
				
		// Every open puts the popup at the parent's origin with z at -1000.
		this.transform.localPosition = new Vector3(0, 0, -1000);
		ResetStat();		
	}
	
	public override void Awake()
	{
		base.Awake();
		
		// On btnClose, Close is added before the sound listener, while the stat buttons get the
		// sound first.
		btnClose.onClick.AddListener(Close);
		btnClose.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	

		if( null != btnStat_attack)
		{
			btnStat_attack.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnStat_attack.onClick.AddListener(OnClick_attack);
		}
		
		if( null != btnStat_Defence)
		{
			btnStat_Defence.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnStat_Defence.onClick.AddListener(OnClick_defence);
		}
		
		if( null != btnStat_hp)
		{
			btnStat_hp.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnStat_hp.onClick.AddListener(OnClick_hp);		
		}
	}
	
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

}
