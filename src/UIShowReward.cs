/*
 * Popup that grants a random reward each time Open is called. Open picks gems or gold, shows the
 * icon and amount, credits the game data, saves it and raises the random stage level. Update
 * closes the popup once 1.5 seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
/// <summary>
/// UI随机奖励
/// </summary>
public class UIShowReward : MonoBehaviour
{
    public Image rewardImg;
    public Text textCount;
    public GameObject effect;
    /// <summary>
    /// Seconds since the last Open. Update reads it to close the popup automatically.
    /// </summary>
    private float m_time;

    public void Open()
    {
        gameObject.SetActive(true);
        m_time = 0f;
        // The integer Range excludes its maximum, so nRand is 0–99 and nRand < 5 happens 5 times
        // in 100.
        int nRand = UnityEngine.Random.Range(0, 100);
        // 0.05
        if (nRand < 5)
        {
            long nCash = 1;
            rewardImg.sprite = ResUtil.LoadSprite("UI/UIP_Item_Gem01");
            textCount.text = nCash.ToString();
            XcSingleton<GameInfoMgr>.Instance.gameData.AddCash(nCash);
        }
        else
        {
            // The upper bound is exclusive, so the gold amount is 10–14.
            long nGold = UnityEngine.Random.Range(10, 15);
            rewardImg.sprite = ResUtil.LoadSprite("UI/icon_get_coin");
            textCount.text = nGold.ToString();
            XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(nGold);
        }

        if (null != effect)
        {
            effect.SetActive(false);
            effect.SetActive(true);
        }
        XcSingleton<GameInfoMgr>.Instance.Save();
        // The stage level rises on every open, whichever reward was given.
        MonoSingletonBase<RandomGameLogicMgr>.Instance.stage_level++;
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
        m_time += Time.deltaTime;
        // Update runs only while the object is active, and Open resets m_time, so each showing
        // lasts about 1.5 seconds.
        if (m_time > 1.5f)
        {
            Close();
        }
    }
}
