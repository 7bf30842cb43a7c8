/*
 * Runs the strengthening popup for one inventory item, showing its grade, strengthening cost and
 * sale value, with two buttons of which one succeeds. The winning button index, 0 or 1, is drawn
 * when the popup opens and again after every attempt, so the outcome is fixed before the click.
 * SetMake checks the grade cap and the gold balance. It then either raises the grade, moving to
 * the next item at +12, or plays the break effect or opens the destroy dialog. Gold is charged
 * either way, the data is saved, and any open equipment or shop dialog is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMakePopup : MonoBehaviour {

	public UIInvenSlot	m_selectInvenSlot;

	public Button		btnClose;
	public Button		btnMake;
	public Button		btnMake_1;
	public Button		btnEquip;
	public Text			textName;
	public Text			textSuccess;
	public Text			textNeedCost;
	public Text			textSellCost;
	public UIShowStat	showStat;
	public GameObject	attachPosition;
	public GameObject	attachPosition_armor;
	public Image		icon;

	GameObject			m_attachObject;

	/// <summary>
	/// Grade shown on screen and used by SetMake for costs and caps; it is set only through
	/// SetStrengthenGrade.
	/// </summary>
	int					m_grade = 1;

	/// <summary>
	/// Index of the button that wins the next attempt. Random.Range with int arguments excludes the
	/// upper bound, so the value is 0 or 1.
	/// </summary>
	int					m_makeResult;

	public GameObject	brokeEffect;
	public GameObject	SuccEffect;

	public uTools.uTweenScale	scaleTween;

	public GameObject[]	buttonEffect;

	/// <summary>
	/// With a null slot, the popup stays closed. Otherwise the effects are hidden, a new winning
	/// button is drawn and the destroy dialog is closed before the item is shown.
	/// </summary>
	public void Open(UIInvenSlot _invenSlot) {
		if(null == _invenSlot)
			return;

		gameObject.SetActive(true);

		for(int i=0; i < buttonEffect.Length; ++i) {
			buttonEffect[i].SetActive(false);
		}

		if(null != brokeEffect) {
			brokeEffect.SetActive(false);
		}

		if(null != SuccEffect) {
			SuccEffect.SetActive(false);
		}

		m_makeResult = UnityEngine.Random.Range(0, 2);

		if(null != scaleTween) {
			scaleTween.ResetPosition();
		}

		m_selectInvenSlot = _invenSlot;
		MonoSingletonBase<UIMainDlg>.Instance.destoryDlg.Close();

		Reset();
	}
	public void Close() {
		gameObject.SetActive(false);
	}


	/// <summary>
	/// Needs m_selectInvenSlot set; redraws the popup from the grade stored on the item.
	/// </summary>
	public void Reset() {
		SetStrengthenGrade(m_selectInvenSlot.invenData.grade);
	}


	/// <summary>
	/// Deactivating and then reactivating the matching effect restarts it. Button 0 plays one hit
	/// sound and any other index plays the other.
	/// </summary>
	public void PlayStrengthenEffect(int _index) {

		for(int i=0; i < buttonEffect.Length; ++i) {
			if(_index == i) {
				buttonEffect[i].SetActive(false);
				buttonEffect[i].SetActive(true);
			}
		}

		if(_index == 0) {
			XcSingleton<SoundMgr>.Instance.PlaySound("Sound/LightHit_01");
		}else {
			XcSingleton<SoundMgr>.Instance.PlaySound("Sound/WaterHit_01");
		}

	}

	/// <summary>
	/// Toggled off and on so that repeated breaks replay the effect.
	/// </summary>
	public void PlayBrokeEffect() {
		if(null == brokeEffect)
			return;

		brokeEffect.SetActive(false);
		brokeEffect.SetActive(true);
	}


	/// <summary>
	/// The name label appends the grade; grade 3 shows as name(+3). Both cost labels use this
	/// grade. Any attached object is destroyed and the item icon is shown in its place.
	/// </summary>
	public void SetStrengthenGrade(int _grade) {

		if(null == m_selectInvenSlot)
			return;

		m_grade = _grade;
		showStat.Open(m_selectInvenSlot.invenData);

		ItemRecord itemRecord = m_selectInvenSlot.invenData.getItemRecord;

		if(null != textSellCost) {
			textSellCost.text = MathUtil.GetMoney(Define.GetStgSellCost(itemRecord, m_grade));
		}

		if(null != textNeedCost) {
			textNeedCost.text = MathUtil.GetMoney(Define.GetStgNeedGold(itemRecord, _grade));
		}

		if(null != textName) {
			textName.text = string.Format("{0}(+{1})", itemRecord.getName, _grade);
		}

		if(null != m_attachObject) {
			GameObject.Destroy(m_attachObject);
		}
		icon.gameObject.SetActive(true);
		icon.sprite = ResUtil.LoadSprite(itemRecord.icon, itemRecord.icon_index);
	}


	void OnClickMake() {
		SetMake(0);
	}

	void OnClickMake_1() {
		SetMake(1);
	}


	/// <summary>
	/// Resets the grade to 1 for weapon, book and armor items, then redraws at +1, saves, and
	/// refreshes whichever of the equipment and shop dialogs are active.
	/// </summary>
	public void ResetItem() {
		if(null == m_selectInvenSlot)
			return;

		ItemRecord itemRecord = m_selectInvenSlot.invenData.getItemRecord;

		eEQUIP equip = (eEQUIP )itemRecord.subType;
		switch(equip) {
		case eEQUIP.weapon:
			m_selectInvenSlot.invenData.grade = 1;
			break;
		case eEQUIP.book:
			m_selectInvenSlot.invenData.grade = 1;
			break;
		case eEQUIP.armor:
			m_selectInvenSlot.invenData.grade = 1;
			break;
		}
		
		SetStrengthenGrade(1);
		XcSingleton<GameInfoMgr>.Instance.Save();

		if(MonoSingletonBase<UIMainDlg>.Instance.makeDlg.gameObject.activeSelf) {
			MonoSingletonBase<UIMainDlg>.Instance.makeDlg.ResetEquipList();
		}

		if(MonoSingletonBase<UIMainDlg>.Instance.shopDlg.gameObject.activeSelf) {
			MonoSingletonBase<UIMainDlg>.Instance.shopDlg.Reset();
		}


	}

	void SetMake(int _index) {
		ItemRecord itemRecord = m_selectInvenSlot.invenData.getItemRecord;
		if(null == itemRecord)
			return;


		eEQUIP equip = (eEQUIP )itemRecord.subType;
		// The grade cap is 12. Books are always blocked at or above it, while weapons and armor
		// are blocked only when their index is at or beyond the table's max count. A blocked
		// attempt shows text 17 and costs nothing.
		switch(equip) {
		case eEQUIP.weapon:
			if(m_grade >= 12 && itemRecord.index >= ItemTable.max_weapon_count) {
				XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_BTN , string.Empty, XcSingleton<TableMgr>.Instance.stringTable.GetText(17));
				return;
			}
			break;
		case eEQUIP.book:
			if(m_grade >= 12) {
				XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_BTN , string.Empty, XcSingleton<TableMgr>.Instance.stringTable.GetText(17));
				return;
			}
			break;
		case eEQUIP.armor:
			if(m_grade >= 12 && itemRecord.index >= ItemTable.max_armor_count) {
				XcSingleton<UIMsgBoxMgr>.Instance.OpenMsgBox(UIMsgBox.eBTN_TYPE.OK_BTN , string.Empty, XcSingleton<TableMgr>.Instance.stringTable.GetText(17));
				return;
			}
			break;
		}
		// The cost is taken at the current grade. With too little gold, the gold purchase dialog
		// opens and nothing is charged.
		long nNeedGold = Define.GetStgNeedGold(itemRecord, m_grade);
		if(XcSingleton<GameInfoMgr>.Instance.gameData.getGold < nNeedGold) {
			UIInappDlg.OpenDlg(UIInappDlg.eSTATE.GOLD);
			return;
		}

		// On success the grade rises by one, for example from +5 to +6. At +12 or above, the item
		// index advances by one and the grade restarts at 1. Reset then runs while the stored
		// grade is still the old one, and the following two steps bring both the display and the
		// data to +1.
		if(_index == m_makeResult) {
			int grade = m_grade + 1;
            if(m_grade >= 12) {
                m_selectInvenSlot.invenData.itemIdx = itemRecord.index + 1;
                grade = 1;
                Reset();
            }

			SetStrengthenGrade(grade);
			m_selectInvenSlot.invenData.grade = grade;

			if(null != SuccEffect) {
				SuccEffect.SetActive(false);
				SuccEffect.SetActive(true);
				XcSingleton<SoundMgr>.Instance.PlaySound("Sound/WindMagic_02");
			}

		}else {

			// A miss at +1 on item index 1 or 100, or on a book, only plays the break effect.
			// Every other miss opens the destroy dialog.
			if(m_grade == 1) {
				if(itemRecord.index == 1 || itemRecord.index == 100 || itemRecord.subType == (int)eEQUIP.book ) {
					PlayBrokeEffect();
				}else {
					MonoSingletonBase<UIMainDlg>.Instance.destoryDlg.Open(itemRecord.grade_cash, m_selectInvenSlot.invenData);
				}
			}else {
				MonoSingletonBase<UIMainDlg>.Instance.destoryDlg.Open(itemRecord.grade_cash, m_selectInvenSlot.invenData);
			}
		}

		// The winning button for the next attempt is drawn here; gold is deducted on success and
		// failure alike.
		m_makeResult = UnityEngine.Random.Range(0, 2);

		XcSingleton<GameInfoMgr>.Instance.gameData.SetGold(XcSingleton<GameInfoMgr>.Instance.gameData.getGold - nNeedGold);
		XcSingleton<GameInfoMgr>.Instance.Save();
		PlayStrengthenEffect(_index);

		// Only dialogs that are currently active are refreshed.
		if(MonoSingletonBase<UIMainDlg>.Instance.makeDlg.gameObject.activeSelf) {
			MonoSingletonBase<UIMainDlg>.Instance.makeDlg.ResetEquipList();
		}

		if(MonoSingletonBase<UIMainDlg>.Instance.shopDlg.gameObject.activeSelf) {
			MonoSingletonBase<UIMainDlg>.Instance.shopDlg.Reset();
		}

	}


	void OnClickSell() {
	}

	void OnClickEquip() {
		
	}

	/// <summary>
	/// Handlers are added before the button sound; the Equip button starts hidden.
	/// </summary>
	void Awake() {
		if(null != btnMake) {
			btnMake.onClick.AddListener(OnClickMake);
			btnMake.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
		}

		if(null != btnMake_1) {
			btnMake_1.onClick.AddListener(OnClickMake_1);
			btnMake_1.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
		}

		if(null != btnEquip) {
			btnEquip.onClick.AddListener(OnClickEquip);
			btnEquip.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
			btnEquip.gameObject.SetActive(false);
		}

		if(null != btnClose) {
			btnClose.onClick.AddListener(Close);
			btnClose.onClick.AddListener(XcSingleton<SoundMgr>.Instance.PlayBtnSound);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
