/*
 * Sets up the builder screen: wires the close button, makes sure game data is loaded, then hands
 * each plot view its builder record by position and closes the reward and house popups. Update
 * keeps the worker label current.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuilderDlg : MonoSingletonBase<UIBuilderDlg> {
    public UIBuilderPopup builderpopup;

    public Button btnClose;

    public UIBuilderObject[] builderList;  

    public UIBuilderReward  reward;
    public UIBuilderHousePopup housePopup;

    public Text                 textWorker;

    void OnClick_Close()
    {
        GameBaseMgr.Instance.OpenMainScene();
    }

    public override void Awake()
    {
        base.Awake();
        if( null != btnClose )
        {
            btnClose.onClick.AddListener( XcSingleton<SoundMgr>.Instance.PlayBtnSound );
            btnClose.onClick.AddListener( OnClick_Close );
        }

        GameBaseMgr.Instance.CheckLoad();

        // Slot i in builderList shows builder item i, so the array order decides which plot each
        // view represents.
        for( int i = 0; i < builderList.Length; ++i )
        {
            builderList[i].Open( XcSingleton<GameInfoMgr>.Instance.builderData.GetItem( i ) ); 
        }

        reward.Close();
        housePopup.Close();

        // Integer Range excludes 100, so 30 of the 100 possible values open the ad popup, a 30
        // percent chance.
        if( Random.Range( 0, 100) < 30 )
        {
            AdMgr.Instance.OpenPopup();
        }
    } 

	// Use this for initialization
	void Start () {
        if( null != builderpopup )
        {
            builderpopup.Close();
        }
    }

    // Update is called once per frame
    void Update () {
        if( null != textWorker )
        {
            textWorker.text = string.Format("{0}/{1}", XcSingleton<GameInfoMgr>.Instance.builderData.GetWorkerCount(), 2 );
        }
    }
}
