/*
 * Shows a countdown for one BuilderData. Open stores the data and activates the panel. Each frame,
 * Update turns the remaining time into whole seconds and writes it as hours, minutes and seconds.
 * The panel hides itself once the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuilderCompleteTime : MonoBehaviour {

	public Image timeBar;

	public Text textTime;

	public BuilderData builderData;

	public Button btnClose;

	// Use this for initialization
	void Awake () {

		if(btnClose != null)
		{
			btnClose.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnClose.onClick.AddListener(Close);
			// The close button starts hidden.
			btnClose.gameObject.SetActive(false);
		}
	}

	public void Open(BuilderData _data)
	{
		gameObject.SetActive(true);
		
		builderData = _data;
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The int cast drops any fraction, so less than one second left already counts as zero.
		int remainSec = (int)builderData.GetReaminTime();

		if(remainSec <= 0)
		{
			Close();
			return;
		}

		if(null != textTime)
		{
			// Each field is padded to two digits, so 1 h, 5 min, 9 s reads 01:05:09.
			textTime.text = string.Format("{0:00}:{1:00}:{2:00}", MathUtil.GetHour(remainSec), MathUtil.GetMinute(remainSec), MathUtil.GetSecond(remainSec));
		}

	}
}
