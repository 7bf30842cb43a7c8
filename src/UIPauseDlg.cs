/*
 * Pause dialog whose open state is simply whether its GameObject is active; opening also resets
 * the scale tween so the popup animation replays.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPauseDlg : MonoBehaviour
{
	public uTools.uTweenScale tscale;

	public Button btnHome;
	public Button btnReStart;

	public bool isOpen
	{
		get {
			return gameObject.activeSelf;
		}
	}

	public void Open()
	{
		gameObject.SetActive( true);
		tscale.ResetPosition();
	}

	public void Close()
	{
		gameObject.SetActive( false);
	}

	void Awake()
	{
		if( null != btnHome)
		{
			btnHome.onClick.AddListener( XcSingleton< SoundMgr>.Instance.PlayBtnSound);
			btnHome.onClick.AddListener( GameBaseMgr.Instance.OpenMainScene);
		}

		if( null != btnReStart)
		{
			btnReStart.onClick.AddListener( XcSingleton< SoundMgr>.Instance.PlayBtnSound);
			// Restart only hides the dialog, after the button sound listener added just above has
			// run.
			btnReStart.onClick.AddListener( Close);
		}
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
