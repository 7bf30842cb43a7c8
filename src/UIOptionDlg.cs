/*
 * Options popup that reports visibility through isOpen, replays its scale tween on every Open, and
 * writes the application version into its label once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIOptionDlg : MonoBehaviour {

	public Button	btnClose;
	public Text		textVersion;

	public uTools.uTweenScale	scaleTween;

	/// <summary>
	/// Mirrors the GameObject's own active flag, which Open and Close set.
	/// </summary>
	public bool isOpen {
		get {
			return gameObject.activeSelf;
		}
	}

	public void Open() {
		gameObject.SetActive(true);

		if(null != scaleTween) {
			scaleTween.ResetPosition();
		}
	}
	public void Close() {
		gameObject.SetActive(false);
	}

	void Awake() {
		if(null != btnClose) {
			btnClose.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnClose.onClick.AddListener(Close);
		}
	}

	// Use this for initialization
	void Start () {
		if(null != textVersion) {
			textVersion.text = string.Format("version({0})", Application.version);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
