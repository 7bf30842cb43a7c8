/*
 * Fills one build option row in the builder popup with the fixed cost, build time and reward text
 * for a plot type, and remembers the action to run when its button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIBuilderPopupSlot : MonoBehaviour {
    public Text         textNeed_1;
    public Text         textNeed_2;
    public Text         textTime;
    public Text         textReward;

    public Button       btnClick;

    /// <summary>
    /// Replaced on every Open, so the button always runs the action from the latest Open; before
    /// any Open, a click does nothing.
    /// </summary>
    UnityAction         m_event;

    public void Open( eBUILDER_TYPE _type, UnityAction _action )
    {
        m_event = _action;
        switch( _type )
        {
            case eBUILDER_TYPE.house:
                {
                    textNeed_1.text = 10.ToString();
                    textNeed_2.text = 10.ToString();
                    // Build time is 60*60*3 = 10800 seconds, split into hour, minute and second
                    // fields and padded to two digits each.
                    textTime.text = string.Format("{0:00}:{1:00}:{2:00}", MathUtil.GetHour(60 * 60 *3), MathUtil.GetMinute(60 * 60 * 3), MathUtil.GetSecond(60 * 60 * 3));
                    textReward.text = string.Format("{0}/h", MathUtil.GetlongGoldString(500));
                }
                break;
            case eBUILDER_TYPE.stone:
                {
                    textNeed_1.text = 10.ToString();
                    // Stone and wood use 60*30 = 1800 seconds and set only the first cost field,
                    // so textNeed_2 keeps whatever it showed before.
                    textTime.text = string.Format("{0:00}:{1:00}:{2:00}", MathUtil.GetHour(60 * 30), MathUtil.GetMinute(60 * 30), MathUtil.GetSecond(60 * 30));
                    textReward.text = "1";
                }
                break;
            case eBUILDER_TYPE.wood:
                {
                    textNeed_1.text = 10.ToString();
                    textTime.text = string.Format("{0:00}:{1:00}:{2:00}", MathUtil.GetHour(60 * 30), MathUtil.GetMinute(60 * 30), MathUtil.GetSecond(60 * 30));
                    textReward.text = "1";
                }
                break;
        }
    }

    void OnClick_event()
    {
        if (m_event != null)
        {
            m_event.Invoke();
        }
    }

	// Use this for initialization
	void Awake () {
        if( null != btnClick )
        {
            btnClick.onClick.AddListener( OnClick_event );
        }
	}

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
