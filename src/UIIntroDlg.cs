/*
 * Intro screen singleton. Its Awake wires the start and language buttons, then starts the game
 * services in order: a load check, cloud init followed by login, then ads and analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIIntroDlg : MonoSingletonBase<UIIntroDlg>
{
    public Button btnStart;
    public Button btnLanguage;

    public Text textLanguage;

    private void OnClick_start()
    {
        GameBaseMgr.Instance.OpenMainScene();
    }

    private void OnClick_Language()
    {
        // Opens a one-button message box with string 10000 as its body, with no title and no
        // callbacks.
        XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(10000));
    }

    public override void Awake()
    {
        base.Awake();

        if( null != btnStart )
        {
            btnStart.onClick.AddListener( XcSingleton< SoundMgr >.Instance.PlayBtnSound );
            btnStart.onClick.AddListener(OnClick_start);
        }
        
        if( null != btnLanguage )
        {
            btnLanguage.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnLanguage.onClick.AddListener(OnClick_Language);
        }

        GameBaseMgr.Instance.CheckLoad();
        
        CloudMgr.Instance.Init();
        CloudMgr.Instance.Login();

        AdMgr.Instance.Init();

        AnalyticsMgr.Instance.Init();
    }

    void Start()
    {
        
    }
}
