/*
 * Main battle-menu panel. Awake wires each assigned button to play the button sound and then run
 * its own handler. Open shows the panel and enables or disables the start button from stage
 * progress, and Start fills the score, best-score and rank labels from GameInfoMgr's data. The
 * handlers pass the work to GameBaseMgr for scenes, CloudMgr for rank and achievement views, the
 * main dialog for options, and Application.OpenURL for links. Open can run many times, but it does
 * not refresh the labels set in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBattleDlg : MonoBehaviour 
{
	public	UnityEngine.UI.Button	btnStart;
	public	UnityEngine.UI.Button	btnRank;
	public	UnityEngine.UI.Button	btnAchievement;
		public	UnityEngine.UI.Button	btnMisstion;
	public	UnityEngine.UI.Button	btnOption;
	public	UnityEngine.UI.Button	btnFacebook;
	
	public	UnityEngine.UI.Text		textScore;
	public	UnityEngine.UI.Text		textBestScore;
	public	UnityEngine.UI.Text		textRank;
	
	public	UnityEngine.UI.Button	btnBuild;
	public	UnityEngine.UI.Button	btnRandom;
	
	public	UIShowStat				monsterShowStat;				
	public	UnityEngine.UI.Text		textMaxStageIdx;	
	
	void OnClick_Build()
	{
	}
	
	void OnClick_facebook()
	{
		Application.OpenURL(Define.facebookurl);
	}
	
	void OnClick_Random()
	{
		GameBaseMgr.Instance.OpenRandomPlay();	
	}
	
	void OnClick_Rank()
	{
		CloudMgr.Instance.ShowRank();
	}
	
	void OnClick_Achievement()
	{
		CloudMgr.Instance.ShowAchievement();
	}

	void OnClick_Misstion()
	{
		Application.OpenURL (Define.reviewUrl);
	}

	void OnClick_Option()
	{
		// The option dialog may be unassigned on the main dialog; in that case the click only
		// plays the sound added in Awake.
		if( null != MonoSingletonBase<UIMainDlg>.Instance.optionDlg)
		{
			MonoSingletonBase<UIMainDlg>.Instance.optionDlg.Open();
		}
	}
	
	void OnClick_Start()
	{
		GameBaseMgr.Instance.OpenGameScene();
		AnalyticsMgr.Instance.SendGamePlay();
	}
	
	public void Open()
	{
		this.gameObject.SetActive(true);	
		
		if( null != btnBuild)
		{
			btnBuild.gameObject.SetActive(false);
		}
		
		if( null != monsterShowStat)
		{
			monsterShowStat.OpenMonset();
		}
		
		// Start is disabled once the saved score reaches the last stage: with max_stage 50, a
		// score of 50 or more disables it and 49 enables it.
		if(StageTable.max_stage <= XcSingleton<GameInfoMgr>.Instance.gameData.getScore )
		{
			btnStart.interactable = false;
		}
		else
		{
			btnStart.interactable = true;
		}
		
		if( null != textMaxStageIdx)
		{
			// With max_stage 50 the label reads "max.50".
			textMaxStageIdx.text = string.Format("max.{0}",StageTable.max_stage);
		}
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);	
	}
	
	void Awake()
	{
		// Each button gets the sound listener first, so the click sound plays before the handler
		// runs; unassigned buttons are skipped.
		if( null != btnStart)
		{
			btnStart.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnStart.onClick.AddListener(OnClick_Start);	
		}
		
		if( null != btnRank)
		{
			btnRank.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnRank.onClick.AddListener(OnClick_Rank);	
		}
		
		if( null != btnAchievement)
		{
			btnAchievement.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnAchievement.onClick.AddListener(OnClick_Achievement);	
		}

		if( null != btnMisstion)
		{
			btnMisstion.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnMisstion.onClick.AddListener(OnClick_Misstion);	
		}

		if( null != btnOption)
		{
			btnOption.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnOption.onClick.AddListener(OnClick_Option);	
		}
		
		if( null != btnBuild)
		{
			btnBuild.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnBuild.onClick.AddListener(OnClick_Build);
		}
		
		if( null != btnRandom)
		{
			btnRandom.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnRandom.onClick.AddListener(OnClick_Random);
		}
		
		if( null != btnFacebook)
		{
			btnFacebook.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);	
			btnFacebook.onClick.AddListener(OnClick_facebook);
		}
	}

	void Start () 
	{
		// Start runs once, after Awake, so these labels show the data from the panel's first
		// activation.
		if( null != textScore)
		{
			textScore.text = XcSingleton<GameInfoMgr>.Instance.gameData.getScore.ToString();		
		}		
		
		if( null != textBestScore)
		{
			textBestScore.text = XcSingleton<GameInfoMgr>.Instance.gameData.getBestScore.ToString();		
		}
		
		if( null != textRank)
		{
			// A rank of -1 is shown as "?"; any other value prints as a number.
			if( -1 == XcSingleton<GameInfoMgr>.Instance.rank )
			{
				textRank.text =  "?";					
			}else
			{
				textRank.text = XcSingleton<GameInfoMgr>.Instance.rank.ToString();		
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
