/*
 * Small reward popup that shows an icon and a count, then hides itself after 1.5 seconds. Item
 * rewards use the item's icon. Gold and cash rewards use fixed sprite paths.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuilderReward : MonoBehaviour {

	public Image icon;
	public Text textCost;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Elapsed time since the last Open. Every Open resets it, so opening again restarts the full
	/// 1.5 seconds.
	/// </summary>
	float m_time = 0.0f;
	public void Open(ItemRecord _item, int _count)
	{
		m_time = 0.0f;
		gameObject.SetActive (true);
		textCost.text = _count.ToString ();

		icon.sprite = ResUtil.LoadSprite (_item.icon);
	}

	public void OpenGold(int _count)
	{
		m_time = 0.0f;
		gameObject.SetActive (true);
		textCost.text = _count.ToString ();
		
		icon.sprite = ResUtil.LoadSprite ("UI/icon_get_coin");
	}

	public void OpenCash(int _count)
	{
		m_time = 0.0f;
		gameObject.SetActive (true);
		textCost.text = _count.ToString ();
		
		icon.sprite = ResUtil.LoadSprite ("UI/UIP_Item_Gem01");
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_time += Time.deltaTime;
		// The time is counted with Time.deltaTime, so it runs with game time and uses a strict
		// greater-than.
		if (m_time > 1.5f)
			Close ();
	}
}
