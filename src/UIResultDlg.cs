/*
 * Fills the end-of-stage result panel. On Open, a user with HP left gets the reward from the stage
 * record at score + 1 as cash or gold, gains exp equal to the score, has the score raised by one,
 * saves, and sends the score to CloudMgr. A defeated user sees no reward or exp, and the score is
 * loaded from CloudMgr instead. The success and failure images follow the user's HP, and a random
 * roll may open an ad popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIResultDlg : MonoBehaviour {

    public GameObject successImg;
    public GameObject failedImg;
    public Button btnHome;

    public uTools.uTweenScale scaletween;

    public GameObject reward_parent;
    public Image reward_type;
    public Text textReward;

    public Text textExp;

    public GameObject expParent;

    public GameObject levelup;

    public void Open() {
        gameObject.SetActive(true);
        
        if (null != scaletween) {
            scaletween.ResetPosition();
        }

        if (MonoSingletonBase<GameLogicMgr>.Instance.user.getHp > 0) {
            // This is the same score + 1 record that UIShowStat.OpenMonset uses to build the
            // monster.
            StageRecord record = XcSingleton<TableMgr>.Instance.stageTable.GetRecord((int)XcSingleton<GameInfoMgr>.Instance.gameData.getScore + 1);
            if (null != record) {
                if (null != reward_parent) {
                    reward_parent.SetActive(true);
                }
                    
                if (null != reward_type) {
                    // The icon and the granted currency are picked together: cash gets the gem
                    // sprite, and any other reward type counts as gold.
                    if (record.reward_type == eREWARD_TYPE.cash) {
                        reward_type.sprite = ResUtil.LoadSprite("UI/UIP_Item_Gem01");
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddCash(record.reward_amount);
                    }
                    else {
                        reward_type.sprite = ResUtil.LoadSprite("UI/icon_get_coin");
                        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(record.reward_amount);
                    }
                }

                if (null != expParent) {
                    expParent.SetActive(true);
                }
                if (null != textExp) {
                    textExp.text = MathUtil.GetlongGoldString(XcSingleton<GameInfoMgr>.Instance.gameData.getScore);
                }

                if (null != textReward) {
                    textReward.text = MathUtil.GetlongGoldString(record.reward_amount);
                }
            }

            // The level is saved before exp is added so it can be compared afterwards to decide
            // whether to show the level-up mark.
            int level = XcSingleton<GameInfoMgr>.Instance.gameData.getLevel;
            
            // Exp grows by the score before it is raised, so a score of 4 adds 4 exp and then
            // becomes 5; swapping these two lines would change the exp gained.
            XcSingleton<GameInfoMgr>.Instance.gameData.SetExp(XcSingleton<GameInfoMgr>.Instance.gameData.getExp + XcSingleton<GameInfoMgr>.Instance.gameData.getScore);
            XcSingleton<GameInfoMgr>.Instance.gameData.SetScore(XcSingleton<GameInfoMgr>.Instance.gameData.getScore + 1);
            XcSingleton<GameInfoMgr>.Instance.Save();


            if (level < XcSingleton<GameInfoMgr>.Instance.gameData.getLevel) {
                levelup.SetActive(true);
            }
            else {
                levelup.SetActive(false);
            }

            CloudMgr.Instance.SetScore(XcSingleton<GameInfoMgr>.Instance.gameData.getScore);
        }
        else {
            if (null != expParent) {
                expParent.SetActive(false);
            }

            if (null != reward_parent) {
                reward_parent.SetActive(false);
            }

            levelup.SetActive(false);
            
            CloudMgr.Instance.LoadScore();
        }


        successImg.SetActive(MonoSingletonBase<GameLogicMgr>.Instance.user.getHp > 0);
        failedImg.SetActive(MonoSingletonBase<GameLogicMgr>.Instance.user.getHp <= 0);

        // The integer roll gives 0 to 99, so 30 of the 100 values open the popup.
        if (Random.Range(0, 100) < 30) {
            AdMgr.Instance.OpenPopup();
        }
    }

    public void Close() {
        gameObject.SetActive(false);
    }

	// Use this for initialization
    void Awake () {
        // The click sound plays before the return to the main scene.
        if (null != btnHome) {
            btnHome.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnHome.onClick.AddListener(GameBaseMgr.Instance.OpenMainScene);
        }
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
