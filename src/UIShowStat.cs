/*
 * Fills a stat panel with attack, defence, HP, a description and book slots from four sources.
 * OpenMonset builds the next stage's monster from its StageRecord. ShowTotal shows the player's
 * equipment values plus base stats. The two Open overloads show a single item from a table record
 * or from an inventory entry, and Reset puts the numbers back to "0".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShowStat : MonoBehaviour {
    public Text textAttack;
    public Text textDefence;
    public Text textHp;

    public Text textDest;

    public UIInvenSlot[] books;

    public GameObject statParent;

    public void OpenMonset() {

        // The record is chosen by score + 1, the same lookup UIResultDlg uses for its reward; if
        // there is no record, the panel is left unchanged.
        StageRecord record = XcSingleton<TableMgr>.Instance.stageTable.GetRecord((int)XcSingleton<GameInfoMgr>.Instance.gameData.getScore + 1);
        if (null == record) {
            return;
        }

        List<InvenData> listBooks = new List<InvenData>();

        for (int i = 0 ; i < record.mob_book_list.Count; ++i) {
            // Book i gets slot id eEQUIP.book + i; the grade list is read at the same index, so it
            // must hold at least as many entries as the book list.
            listBooks.Add(new InvenData(i + (int)eEQUIP.book, record.mob_book_list[i], 1, record.mob_book_grade_list[i]));
        }
        InvenData weapon = new InvenData((int)eEQUIP.weapon, record.mob_weapon, 1, record.mob_weapon_grade);
        InvenData armor = new InvenData((int)eEQUIP.armor, record.mob_armer, 1, record.mob_armer_grade);

        // The weapon's and armor's abilities are summed here, and the record's base stat is added
        // only for display: weapon attack 10, armor 5 and record 20 show 35.
        long attack = 0;
        long defence = 0;
        long hp = 0;
        
        attack += weapon.GetValue(eABILITY_TYPE.attack);
        defence += weapon.GetValue(eABILITY_TYPE.defence);
        hp += weapon.GetValue(eABILITY_TYPE.hp);

        attack += armor.GetValue(eABILITY_TYPE.attack);
        defence += armor.GetValue(eABILITY_TYPE.defence);
        hp += armor.GetValue(eABILITY_TYPE.hp);

        if (null != textAttack) {
            textAttack.text = MathUtil.GetlongGoldString(attack + record.attack);
        }
        if (null != textDefence) {
            textDefence.text = MathUtil.GetlongGoldString(defence+ record.defence);
        }
        if (null != textHp) {
            textHp.text = MathUtil.GetlongGoldString(hp + record.hp);
        }

        // Slots past the number of books are closed, and books beyond the slot count are not
        // shown.
        for (int i = 0; i < books.Length; ++i) {
            if (listBooks.Count <= i) {
                books[i].Close();
                continue;
            }

            books[i].Open_monster(listBooks[i]);
        }
    }

    /// <summary>
    /// Each shown value is the equipped items' total for that ability plus the player's stored base
    /// stat.
    /// </summary>
    public void ShowTotal() {
        if (null != textAttack) {
            textAttack.text = MathUtil.GetlongGoldString(XcSingleton<GameInfoMgr>.Instance.invenData.GetEquipValue(eABILITY_TYPE.attack) + XcSingleton<GameInfoMgr>.Instance.gameData.stat_attack);
        }
        if (null != textDefence) {
            textDefence.text = MathUtil.GetlongGoldString(XcSingleton<GameInfoMgr>.Instance.invenData.GetEquipValue(eABILITY_TYPE.defence) + XcSingleton<GameInfoMgr>.Instance.gameData.stat_defence);
        }
        if (null != textHp) {
            textHp.text = MathUtil.GetlongGoldString(XcSingleton<GameInfoMgr>.Instance.invenData.GetEquipValue(eABILITY_TYPE.hp) + XcSingleton<GameInfoMgr>.Instance.gameData.stat_hp);
        }
    }

	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Open(ItemRecord _record) {
        bool isShowStat = false;

        // Equipment other than books shows the stat block; anything else shows the description
        // text instead.
        if(_record.type == eITEM_TYPE.equip && _record.subType != (int)eEQUIP.book) {
            isShowStat = true;
        }
        if (null != statParent) {
            statParent.SetActive(isShowStat);
        }

        // Raw ability values are shown with ToString, while the InvenData overload formats them
        // with GetlongGoldString.
        if (null != textAttack) {
            textAttack.text = _record.GetAbilityData(eABILITY_TYPE.attack).ToString();
        }
        if (null != textDefence) {
            textDefence.text = _record.GetAbilityData(eABILITY_TYPE.defence).ToString();
        }
        if (null != textHp) {
            textHp.text = _record.GetAbilityData(eABILITY_TYPE.hp).ToString();
        }

        if (null != textDest) {
            textDest.text = _record.getDest;
            // The description text is always set but is visible only when the stat block is
            // hidden.
            textDest.gameObject.SetActive(!isShowStat);
        }
    }

    /// <summary>
    /// Applies the same stat-or-description rule as the ItemRecord overload, using the inventory
    /// item's record, with values from InvenData.GetValue.
    /// </summary>
    public void Open(InvenData _invenData) {
        bool isShowStat = false;

        if (_invenData.getItemRecord.type == eITEM_TYPE.equip && _invenData.getItemRecord.subType != (int)eEQUIP.book) {
            isShowStat = true;
        }
        if (null != statParent) {
            statParent.SetActive(isShowStat);
        }

        if (null != textAttack) {
            textAttack.text = MathUtil.GetlongGoldString(_invenData.GetValue(eABILITY_TYPE.attack));
        }
        if (null != textDefence) {
            textDefence.text = MathUtil.GetlongGoldString(_invenData.GetValue(eABILITY_TYPE.defence));
        }
        if (null != textHp) {
            textHp.text = MathUtil.GetlongGoldString(_invenData.GetValue(eABILITY_TYPE.hp));
        }

        if (null != textDest) {
            textDest.text = _invenData.getDest;
            textDest.gameObject.SetActive(!isShowStat);
        }
    }

    /// <summary>
    /// Only the texts are cleared; statParent and the book slots keep their current state.
    /// </summary>
    public void Reset() {
        if (null != textAttack) {
            textAttack.text = "0";
        }
        if (null != textDefence) {
            textDefence.text = "0";
        }
        if (null != textHp) {
            textHp.text = "0";
        }

        if (null != textDest) {
            textDest.text = string.Empty;
        }
    }
}
