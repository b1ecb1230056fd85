using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One item (weapon or armor): its catalogue data, level and stats, its place in the saved list
/// (_order) and its wearer. Children: 1 the sell mark, 2 the "equipped" bar (its child 1 a UILabel
/// with the wearer's name). A click shows it in the detail panel (ItemSwordMN), or, on a blacksmith
/// copy, picks the original for a re-roll.
/// </summary>
public class ItemSwordItem : MonoBehaviour {

	public int _num;			// catalogue index + 1
	public string _name;		// localization key
	public int _type;			// 0 weapon, 1 armor
	public int _itemType;
	public int _equipType;		// 0 sword, 1 bow, 2 staff, 99 armor
	public int _grade;			// 1..5
	public int _lv;
	public int _order;
	public int _cost;
	public long _costValue;
	public float _at, _atSave, _atStat;
	public float _hp, _hpSave, _hpStat;
	public float _addBA, _addCR, _addST, _addAAT, _addAS, _addAR, _addDF, _addMF, _addDG, _addAHP;
	// Hidden stats, rolled at level 30: type codes 1 BA, 2 CR, 3 ST, 4 AAT, 5 AS, 6 AR, 7 DF, 8 MF,
	// 9 DG, 10 AHP, each up to its value.
	public int _add1Type, _add2Type, _add3Type;
	public float _add1TypeValue, _add2TypeValue, _add3TypeValue;
	public player _myOwer;
	public bool _blackSmithMode;
	public BlackSmithMN _blackSmithMN;
	public ItemSwordItem _backUpItem;

	void OnClick() {
		if (_blackSmithMode) {
			_blackSmithMN.SetPosResetMenu(_backUpItem);
		}
		else {
			SetItem();
		}
	}

	/// <summary>Shows this item in the detail panel, with the buttons and panels its state allows.</summary>
	public void SetItem() {
		ItemSwordMN panel = GameData.Instance._itmeMN._itemSwordMN;
		panel._itemMN = this;
		panel._nowSelected = _num;
		panel._type = _equipType == 99 ? 1 : 0;
		panel._Selected = gameObject;
		panel._lvBtn.GetComponent<BoxCollider>().enabled = true;

		panel._name.text = Localization.Get(_name);
		if (_equipType == 99) {
			panel._grade.text = string.Format(Localization.Get("GAMEMSG_TXT16"), string.Empty, _hp.ToString("N1"));
		}
		else {
			panel._grade.text = string.Format(Localization.Get("GAMEMSG_TXT15"), string.Empty, _at.ToString("N1"));
		}
		panel._lv.text = string.Format(Localization.Get("GAMEMSG_TXT10"), _lv);
		string text = string.Empty;
		text = Line(text, "GAMEMSG_TXT17", _addBA * 100, "N0");
		text = Line(text, "GAMEMSG_TXT18", _addCR * 100, "N0");
		text = Line(text, "GAMEMSG_TXT19", _addST * 100, "N0");
		text = Line(text, "GAMEMSG_TXT20", _addAAT * 100, "N0");
		text = Line(text, "GAMEMSG_TXT21", _addAS * 100, "N1");
		text = Line(text, "GAMEMSG_TXT22", _addDF, "N0");
		text = Line(text, "GAMEMSG_TXT23", _addMF * 100, "N0");
		text = Line(text, "GAMEMSG_TXT24", _addDG * 100, "N0");
		text = Line(text, "GAMEMSG_TXT25", _addAHP * 100, "N0");
		panel._value.text = text;
		panel._lvCost.text = string.Format("{0:#,###}", _costValue);
		panel.SetItemValue(_costValue);
		long sell = _lv > 1 ? (long)(_costValue * (_lv - 1) * GameData.Instance._itemSellPrice) : _costValue;
		panel._sellValue.text = string.Format("{0:#,###}", sell);

		for (int i = 0; i < panel._itemList.Count; i++) {
			panel._itemList[i].SetActive(i == _num - 1);
		}
		for (int i = 0; i < panel._starList.Count; i++) {
			panel._starList[i].SetActive(i < _grade);
		}
		panel._sellBTN.SetActive(true);
		panel._equipBTN.SetActive(_myOwer == null);
		panel._clearBTN.SetActive(_myOwer != null);

		// Level cap as in ItemSwordMN.ItemUpgrade: 30, plus the lab's extension for grades 4 and 5.
		int cap = 30;
		if (_grade > 3) {
			cap += GameData.Instance._limitedLevel[(_equipType == 99 ? 3 : _equipType) * 2 + _grade - 4] * 10;
		}
		bool absorb = _grade < 4 && _myOwer != null;
		panel._lvItems.SetActive(_lv < cap);
		panel._maxItems.SetActive(_lv >= cap && absorb);
		panel._maxValue.text = ((int)(_cost * 1.2f)).ToString("N0");
		panel._lvItems.transform.parent.gameObject.SetActive(_lv < cap || absorb);
		panel.CheckHiddenStatus();
	}

	/// <summary>
	/// The blacksmith's re-roll: the extra stats go back to the catalogue's and the hidden stats are
	/// rolled again; then the value, the saved entry, the wearer's stats and the save follow.
	/// </summary>
	public void resetItemAddStat() {
		ItemSwordItem source = GameData.Instance._itmeMN._ItemSourceList[_num - 1].GetComponent<ItemSwordItem>();
		_addBA = source._addBA; _addCR = source._addCR; _addST = source._addST; _addAAT = source._addAAT; _addAS = source._addAS;
		_addAR = source._addAR; _addDF = source._addDF; _addMF = source._addMF; _addDG = source._addDG; _addAHP = source._addAHP;
		AddStat(_add2Type, _add2TypeValue);
		if (_add2Type > 0) {
			AddStat(_add3Type, _add3TypeValue);
		}
		SetCostValue();

		List<GameData._myItem> list = _equipType == 99 ? GameData.Instance._myArmorList : GameData.Instance._mySwordList;
		GameData._myItem entry = list[_order];
		entry._addBA = _addBA; entry._addCR = _addCR; entry._addST = _addST; entry._addAAT = _addAAT; entry._addAS = _addAS;
		entry._addAR = _addAR; entry._addDF = _addDF; entry._addMF = _addMF; entry._addDG = _addDG; entry._addAHP = _addAHP;
		list[_order] = entry;

		if (_myOwer != null) {
			_myOwer.CalBonusStat();
			_myOwer.CalAttack();
			_myOwer.CalHelthPoint();
		}
		GameData.Instance._serialData.Save();
	}

	/// <summary>
	/// The item's value and next upgrade price for its level, as ItemSwordMN.ItemUpgrade sets it:
	/// _cost*lv², from level 30 on times the bonus of its extra stats.
	/// </summary>
	public void SetCostValue() {
		_costValue = (long)(_cost * Mathf.Pow(_lv, 2));
		if (_lv >= 30) {
			_costValue = (long)(_costValue * (1 + _addBA * 0.4f) * (1 + _addCR * 0.6f) * (1 + _addST * 0.8f) * (1 + _addAAT)
				* (1 + _addAS * 0.6f) * (1 + _addAR * 0.4f) * (1 + _addDF * 0.006f) * (1 + _addMF * 0.8f) * (1 + _addDG * 0.8f) * (1 + _addAHP * 0.8f));
		}
	}

	void AddStat(int type, float max) {
		float roll = Random.Range(0.01f, max);
		switch (type) {
		case 1: _addBA += roll; break;
		case 2: _addCR += roll; break;
		case 3: _addST += roll; break;
		case 4: _addAAT += roll; break;
		case 5: _addAS += roll; break;
		case 6: _addAR += roll; break;
		case 7: _addDF += roll; break;
		case 8: _addMF += roll; break;
		case 9: _addDG += roll; break;
		case 10: _addAHP += roll; break;
		}
	}

	// One stat line as ItemSwordMN writes them: each format wraps the text so far; zero adds none.
	static string Line(string text, string key, float value, string format) {
		return value == 0 ? text : string.Format(Localization.Get(key), text, value.ToString(format));
	}
}
