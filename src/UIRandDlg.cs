/*
 * Character selection screen whose single Enter button loads the land scene, but only once the
 * player reaches level 3.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 캐릭터 선택화면
/// </summary>
public class UIRandDlg : MonoBehaviour
{
    public Button  btnEnter;  //입장


    void OnClick_Enter()
    {
        // The gate is inclusive: levels 0 to 2 show a message and return, while level 3 or higher
        // reaches OpenLandScene.
        if(3  > XcSingleton<GameInfoMgr>.Instance.gameData.getLevel)
        {
            XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox("level need 3");
            return;
        }
        GameBaseMgr.Instance.OpenLandScene(); 

    }

    #region UNITY_CALL
    void Awake()
    {
        if (null != btnEnter)
        {
            btnEnter.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnEnter.onClick.AddListener(OnClick_Enter);
        }

    }

	void Start ()
    {

        }
	
	void Update ()
    {

    }

    #endregion
        
}
