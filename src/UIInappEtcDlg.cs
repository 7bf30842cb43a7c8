/*
 * Holds an extra shop page with ad and passive buttons whose handlers are empty, so a click only
 * plays the button sound. Open and Close show and hide the page's game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInappEtcDlg : MonoBehaviour
{
    public Button btnAdd;
    public Text textAd;

    public Button btnPassive;
    public Text textPassive;

    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    void OnClickAdd()
    {
    }

    void OnClickPassive()
    {
    }

    void Awake()
    {
        // Each button gets its own handler first and the click sound second.
        btnAdd.onClick.AddListener(OnClickAdd);
        btnAdd.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);

        btnPassive.onClick.AddListener(OnClickPassive);
        btnPassive.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
    }

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
