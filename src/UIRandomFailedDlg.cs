/*
 * Failure dialog for the random game mode. Open shows it, replays its effect and fills the
 * description text. Awake wires each assigned button to play the button sound and then run its
 * handler. Reset restarts the RandomGameLogicMgr singleton before closing; Next only closes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
public class UIRandomFailedDlg : MonoBehaviour
{
    public Button btnReset;
    public Button btnNext;
    public GameObject effect;
    public Text textDest;

    void OnClick_Reset()
    {
        MonoSingletonBase<RandomGameLogicMgr>.Instance.Reset();
        Close();
    }

    void OnClick_Next()
    {
        Close();
    }

    void Awake()
    {
        if (null != btnReset)
        {
            // Listeners run in the order they were added, so the click sound plays before the
            // handler.
            btnReset.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnReset.onClick.AddListener(OnClick_Reset);
        }

        if (null != btnNext)
        {
            btnNext.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnNext.onClick.AddListener(OnClick_Next);
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
        if (null != effect)
        {
            // Turning the effect off and back on makes it replay on every open, even if it was
            // still active.
            effect.SetActive(false);
            effect.SetActive(true);
        }
        if(null != textDest)
        {
            // String table entry 32 is used as a format string, with 50 put into its placeholder.
            textDest.text = string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(32), 50);
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
