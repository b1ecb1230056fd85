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
		ItemSwordMN v = GameData.Instance._itmeMN._itemSwordMN;
		v._itemMN = this;
		v._nowSelected = _num;
		v._type = _equipType == 99 ? 1 : 0;
		v._Selected = gameObject;
		v._lvBtn.GetComponent<BoxCollider>().enabled = true;

		v._name.text = Localization.Get(_name);
		if (_equipType == 99) {
			v._grade.text = string.Format(Localization.Get("GAMEMSG_TXT16"), string.Empty, _hp.ToString("N1"));
		}
		else {
			v._grade.text = string.Format(Localization.Get("GAMEMSG_TXT15"), string.Empty, _at.ToString("N1"));
		}
		v._lv.text = string.Format(Localization.Get("GAMEMSG_TXT10"), _lv);
		string t = string.Empty;
		t = Line(t, "GAMEMSG_TXT17", _addBA * 100, "N0");
		t = Line(t, "GAMEMSG_TXT18", _addCR * 100, "N0");
		t = Line(t, "GAMEMSG_TXT19", _addST * 100, "N0");
		t = Line(t, "GAMEMSG_TXT20", _addAAT * 100, "N0");
		t = Line(t, "GAMEMSG_TXT21", _addAS * 100, "N1");
		t = Line(t, "GAMEMSG_TXT22", _addDF, "N0");
		t = Line(t, "GAMEMSG_TXT23", _addMF * 100, "N0");
		t = Line(t, "GAMEMSG_TXT24", _addDG * 100, "N0");
		t = Line(t, "GAMEMSG_TXT25", _addAHP * 100, "N0");
		v._value.text = t;
		v._lvCost.text = string.Format("{0:#,###}", _costValue);
		v.SetItemValue(_costValue);
		long sell = _lv > 1 ? (long)(_costValue * (_lv - 1) * GameData.Instance._itemSellPrice) : _costValue;
		v._sellValue.text = string.Format("{0:#,###}", sell);

		for (int i = 0; i < v._itemList.Count; i++) {
			v._itemList[i].SetActive(i == _num - 1);
		}
		for (int i = 0; i < v._starList.Count; i++) {
			v._starList[i].SetActive(i < _grade);
		}
		v._sellBTN.SetActive(true);
		v._equipBTN.SetActive(_myOwer == null);
		v._clearBTN.SetActive(_myOwer != null);

		// Level cap as in ItemSwordMN.ItemUpgrade: 30, plus the lab's extension for grades 4 and 5.
		int cap = 30;
		if (_grade > 3) {
			cap += GameData.Instance._limitedLevel[(_equipType == 99 ? 3 : _equipType) * 2 + _grade - 4] * 10;
		}
		bool absorb = _grade < 4 && _myOwer != null;
		v._lvItems.SetActive(_lv < cap);
		v._maxItems.SetActive(_lv >= cap && absorb);
		v._maxValue.text = ((int)(_cost * 1.2f)).ToString("N0");
		v._lvItems.transform.parent.gameObject.SetActive(_lv < cap || absorb);
		v.CheckHiddenStatus();
	}

	/// <summary>
	/// The blacksmith's re-roll: the extra stats go back to the catalogue's and the hidden stats are
	/// rolled again; then the value, the saved entry, the wearer's stats and the save follow.
	/// </summary>
	public void resetItemAddStat() {
		ItemSwordItem b = GameData.Instance._itmeMN._ItemSourceList[_num - 1].GetComponent<ItemSwordItem>();
		_addBA = b._addBA; _addCR = b._addCR; _addST = b._addST; _addAAT = b._addAAT; _addAS = b._addAS;
		_addAR = b._addAR; _addDF = b._addDF; _addMF = b._addMF; _addDG = b._addDG; _addAHP = b._addAHP;
		AddStat(_add2Type, _add2TypeValue);
		if (_add2Type > 0) {
			AddStat(_add3Type, _add3TypeValue);
		}
		SetCostValue();

		List<GameData._myItem> list = _equipType == 99 ? GameData.Instance._myArmorList : GameData.Instance._mySwordList;
		GameData._myItem m = list[_order];
		m._addBA = _addBA; m._addCR = _addCR; m._addST = _addST; m._addAAT = _addAAT; m._addAS = _addAS;
		m._addAR = _addAR; m._addDF = _addDF; m._addMF = _addMF; m._addDG = _addDG; m._addAHP = _addAHP;
		list[_order] = m;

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
		float v = Random.Range(0.01f, max);
		switch (type) {
		case 1: _addBA += v; break;
		case 2: _addCR += v; break;
		case 3: _addST += v; break;
		case 4: _addAAT += v; break;
		case 5: _addAS += v; break;
		case 6: _addAR += v; break;
		case 7: _addDF += v; break;
		case 8: _addMF += v; break;
		case 9: _addDG += v; break;
		case 10: _addAHP += v; break;
		}
	}

	// One stat line as ItemSwordMN writes them: each format wraps the text so far; zero adds none.
	static string Line(string t, string key, float value, string format) {
		return value == 0 ? t : string.Format(Localization.Get(key), t, value.ToString(format));
	}
}
