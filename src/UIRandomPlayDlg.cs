/*
 * Runs a dice round: a button press rolls one number for the player and one for the monster, shows
 * them in two UIShowTalk popups, and tells RandomGameLogicMgr who attacks. A higher player roll
 * sets the user as target and switches to attack state, and a lower roll sets the monster. On a
 * tie, both attack animations play and a flag makes Update wait until both popups reach state
 * none, then switch to attack_ready. A separate panel spends gold to raise random HP and refreshes
 * its labels through ResetRandoemLevel. Update also redraws the stage label and HP bar every
 * frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIRandomPlayDlg : MonoSingletonBase<UIRandomPlayDlg> {
    public Button btnPause;
    public UIPauseDlg pauseDlg;
    
    public Button btnClick_1;

    public Button btnHpUp;
    public Text textState;
    public Image hpBar;
    public Text textHplevel;
    public Text textHpNeedgold;
    public GameObject hpParent;

    public UIShowTalk playerNumber;
    public UIShowTalk monsterNumber;
    public UIShowReward showReward;
    public UIRandomFailedDlg failed;

    private int m_playerNumber;
    private int m_monsterNumber;
    private bool m_isSameNumber;

    
    /// <summary>
    /// Toggles the HP-upgrade panel, refreshing its labels only when it is about to be shown, so it
    /// opens with current values.
    /// </summary>
    public void OnClick_hpOpen() {
        if (null == hpParent) {
            return;
        }

        bool isOpen = !hpParent.activeSelf;
        if (isOpen) {
            ResetRandoemLevel();
        }

        hpParent.SetActive(isOpen);
    }


    /// <summary>
    /// Gold is checked before availability, so a player short of gold is sent to the gold shop even
    /// if the upgrade would also be refused.
    /// </summary>
    public void OnClick_hpup() {
        if (XcSingleton<GameInfoMgr>.Instance.gameData.getGold < XcSingleton<GameInfoMgr>.Instance.gameData.getNeedRandomHp) {
            UIInappDlg.OpenDlg(UIInappDlg.eSTATE.GOLD);
            return;
        }

        if (!XcSingleton<GameInfoMgr>.Instance.gameData.IsRandomHpEnable()) {
            XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(33));
            return;
        }
        
        // The cost is read before randomhp is incremented, so the player pays the price that was
        // displayed, and the new price is shown after the refresh below.
        XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(-XcSingleton<GameInfoMgr>.Instance.gameData.getNeedRandomHp);
        XcSingleton<GameInfoMgr>.Instance.gameData.randomhp++;
        XcSingleton<GameInfoMgr>.Instance.Save();
        
        ResetRandoemLevel();
    }

    /// <summary>
    /// With getRandomHp 3 and getLevel 10 the level label reads "3/10"; the second label shows the
    /// cost of the next upgrade.
    /// </summary>
    public void ResetRandoemLevel() {
        if (null != textHplevel) {
            textHplevel.text = string.Format("{0}/{1}", XcSingleton<GameInfoMgr>.Instance.gameData.getRandomHp, XcSingleton<GameInfoMgr>.Instance.gameData.getLevel);
        }
        if (null != textHpNeedgold) {
            textHpNeedgold.text = MathUtil.GetGoldString(XcSingleton<GameInfoMgr>.Instance.gameData.getNeedRandomHp);
        }
    }

    /// <summary>
    /// The integer Random.Range excludes its maximum, so every roll is 1 to 6; on stage 1 the
    /// monster rolls 1 to 3 and the player 4 to 6, so the player always wins that stage.
    /// </summary>
    public void OnClick_1() {
        m_isSameNumber = false;

        if (MonoSingletonBase<RandomGameLogicMgr>.Instance.stage_level == 1) {
            m_monsterNumber = UnityEngine.Random.Range(1, 4);
            m_playerNumber = UnityEngine.Random.Range(4, 7);
        }
        else {
            m_playerNumber = UnityEngine.Random.Range(1, 7);
            m_monsterNumber = UnityEngine.Random.Range(1, 7);
        }
        
        // Only one reroll is made, so a tie can remain and is handled by the last branch below; on
        // stage 1 the ranges cannot overlap, so this never fires there.
        if (m_playerNumber == m_monsterNumber) {
            m_playerNumber = UnityEngine.Random.Range(1, 7);
        }
        
        playerNumber.Open_user(m_playerNumber.ToString(), Color.white);
        monsterNumber.Open_monster(m_monsterNumber.ToString(), Color.white);
        
        // Hiding the roll button stops a second roll while this result plays out; nothing in this
        // class shows it again.
        if (null != btnClick_1) {
            btnClick_1.gameObject.SetActive(false);
        }

        // isEndActionClose chooses each popup's ending: the loser's number slides back after its
        // delay, and the winner's stays and plays its end effect.
        if (m_playerNumber > m_monsterNumber) {
            playerNumber.isEndActionClose = false;
            monsterNumber.isEndActionClose = true;
            
            MonoSingletonBase<RandomGameLogicMgr>.Instance.SetTarget(MonoSingletonBase<RandomGameLogicMgr>.Instance.user);
            MonoSingletonBase<RandomGameLogicMgr>.Instance.SetState(eRANDOMGAME_STATE.attack);
        }
        else if (m_playerNumber < m_monsterNumber) {
            playerNumber.isEndActionClose = true;
            monsterNumber.isEndActionClose = false;
            
            MonoSingletonBase<RandomGameLogicMgr>.Instance.SetTarget(MonoSingletonBase<RandomGameLogicMgr>.Instance.monster);
            MonoSingletonBase<RandomGameLogicMgr>.Instance.SetState(eRANDOMGAME_STATE.attack);
        }
        else {
            // Both popups close, and the flag lets Update move to attack_ready once both have
            // finished closing.
            m_isSameNumber = true;
            playerNumber.isEndActionClose = true;
            monsterNumber.isEndActionClose = true;
            
            MonoSingletonBase<RandomGameLogicMgr>.Instance.user.entityAnimation.Play(MonoSingletonBase<RandomGameLogicMgr>.Instance.user.selectBook.getItemRecord.attack_ani, 1f);
            MonoSingletonBase<RandomGameLogicMgr>.Instance.monster.entityAnimation.Play(MonoSingletonBase<RandomGameLogicMgr>.Instance.monster.selectBook.getItemRecord.attack_ani, 1f);
        }
    }

    private void OnClick_Pause() {
        GameBaseMgr.Instance.OpenMainScene();
    }

    /// <summary>
    /// Each button gets the click sound before its handler, and listeners run in the order they
    /// were added.
    /// </summary>
    public override void Awake() {
        base.Awake();

        GameBaseMgr.Instance.CheckLoad();
        
        if (null != btnPause) {
            btnPause.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnPause.onClick.AddListener(OnClick_Pause);
        }
        if (null != btnClick_1) {
            btnClick_1.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnClick_1.onClick.AddListener(OnClick_1);
        }

        if (null != btnHpUp) {
            btnHpUp.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
            btnHpUp.onClick.AddListener(OnClick_hpup);
        }

        if (null != showReward) {
            showReward.Close();
        }
    }
    
	// Use this for initialization
	void Start () {
        if (null != failed) {
            failed.Close();
        }

        pauseDlg.Close();

        // Start shows the opening talk line and then puts the logic manager in the ready state.
        MonoSingletonBase<UITalkDlg>.Instance.Open_user(XcSingleton<TableMgr>.Instance.stringTable.GetText(21));

        MonoSingletonBase<RandomGameLogicMgr>.Instance.SetState(eRANDOMGAME_STATE.ready);
    }

    // Update is called once per frame
    void Update () {

        // Clearing the flag makes the attack_ready transition happen only once per tie.
        if (m_isSameNumber && playerNumber.m_state == UIShowTalk.eSTATE.none && monsterNumber.m_state == UIShowTalk.eSTATE.none) {
            MonoSingletonBase<RandomGameLogicMgr>.Instance.SetState(eRANDOMGAME_STATE.attack_ready);
            m_isSameNumber = false;
        }
        
        if (null != textState) {
            textState.text = string.Format("stage.{0}", MonoSingletonBase<RandomGameLogicMgr>.Instance.stage_level);
        }

        if (null != hpBar) {
            // The fill is current hp over the random-HP maximum, so 30 of 60 gives 0.5.
            hpBar.fillAmount = (float)MonoSingletonBase<RandomGameLogicMgr>.Instance.hp / (float)XcSingleton<GameInfoMgr>.Instance.gameData.getRandomHp;
        }
            
        ExitUpdate();
    }
    
    public void ExitUpdate() {

        if (!Input.GetKeyDown(KeyCode.Escape)) {
            return;
        }
    }
}
