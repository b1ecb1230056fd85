using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The item inventory: makes item objects from the catalogue (_ItemSourceList, one prefab with
/// ItemSwordItem per item) under the weapon or armor grid, keeps GameData's saved lists in step,
/// opens the item boxes and switches the item list's mode.
/// _itemMessageBox: child 0 a UILabel, child 1 the icons (0 item, 1 gold, 2 orb, 3 diamond).
/// </summary>
public class ItemManager : MonoBehaviour {

	public GameObject _itemMessageBox;
	public Transform _itemParentAT;
	public Transform _itemParentHP;
	public bool _logUse;
	public ItemSwordMN _itemSwordMN;
	public List<GameObject> _ItemSourceList = new List<GameObject>();
	public GameObject _itemView;
	public UILabel _itmeMenuTitle;
	public UILabel _itemNumber;
	public GameObject _popUpSellObj;
	public UILabel _popUpSellText;
	public GameObject _popUpAbsorbObj;
	public UILabel _popUpAbsorbText;
	// The collection: one slot per catalogue item, in catalogue order.
	public List<ItemSlotMN> _itemSlotList = new List<ItemSlotMN>();

	void Awake() {
		GameData.Instance._itmeMN = this;
	}

	// The weapon list (filtered by UIButtonMN.ShowSwordIconList): the detail panel works on weapons.
	public void itemMenuForAttack() {
		_itemSwordMN._type = 0;
	}

	public void itemMenuForBow() {
		_itemSwordMN._type = 0;
	}

	public void itemMenuForStaff() {
		_itemSwordMN._type = 0;
	}

	// The armor list: every armor shown, the detail panel works on armor.
	public void itemMenuForArmor() {
		_itemSwordMN._type = 1;
		for (int i = 0; i < _itemParentHP.childCount; i++) {
			_itemParentHP.GetChild(i).gameObject.SetActive(true);
		}
		_itemParentHP.GetComponent<UIGrid>().enabled = true;
	}

	// Box results: a random catalogue item of the box's kind and grades.
	public void OpenNormalSword() {
		OpenBox(false, 1, 2);
	}

	public void OpenGoodSword() {
		OpenBox(false, 2, 3);
	}

	public void OpenBestSword() {
		OpenBox(false, 3, 5);
	}

	public void OpenGoodArmor() {
		OpenBox(true, 1, 3);
	}

	public void OpenBestArmor() {
		OpenBox(true, 3, 5);
	}

	/// <summary>The collection after a load: each slot gets a picture of its item and shows it (SetValue); slots already shown refresh their reward button.</summary>
	public void SetItemSlots() {
		for (int i = 0; i < _itemSlotList.Count; i++) {
			ItemSlotMN slot = _itemSlotList[i];
			if (slot._itemMN == null) {
				slot._icon = Instantiate(_ItemSourceList[i]);
				slot._itemMN = slot._icon.GetComponent<ItemSwordItem>();
				slot.SetValue();
			}
			else {
				slot.SlotChkBtn();
			}
		}
	}

	/// <summary>Shows only icon _type of the message box (0 item, 1 gold, 2 orb, 3 diamond).</summary>
	public void ItemIconOpen(int _type) {
		Transform icons = _itemMessageBox.transform.GetChild(1);
		for (int i = 0; i < icons.childCount; i++) {
			icons.GetChild(i).gameObject.SetActive(i == _type);
		}
	}

	/// <summary>
	/// Gives catalogue item _index at level 1: its object under the weapon or armor grid, its entry in
	/// the saved list, the count, the collection mark, and the message box text. A hero number in
	/// _owner (99999 = nobody) equips it on that hero at once.
	/// </summary>
	public void RewardItem(int _index, int _owner) {
		GameData data = GameData.Instance;
		GameObject obj = Instantiate(_ItemSourceList[_index]);
		ItemSwordItem item = obj.GetComponent<ItemSwordItem>();
		bool armor = item._equipType == 99;
		List<GameData._myItem> list = armor ? data._myArmorList : data._mySwordList;
		Transform parent = armor ? _itemParentHP : _itemParentAT;
		obj.transform.parent = parent;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.SetActive(true);
		item._num = _index + 1;
		item._lv = 1;
		item._order = list.Count;

		GameData._myItem entry = new GameData._myItem();
		entry._num = _index;
		entry._lv = 1;
		entry._at = item._at;
		entry._hp = item._hp;
		entry._addBA = item._addBA; entry._addCR = item._addCR; entry._addST = item._addST; entry._addAAT = item._addAAT; entry._addAS = item._addAS;
		entry._addAR = item._addAR; entry._addDF = item._addDF; entry._addMF = item._addMF; entry._addDG = item._addDG; entry._addAHP = item._addAHP;
		entry._order = item._order;
		entry._myOwnerNum = 99999;
		list.Add(entry);

		if (armor) {
			data._totArmorNum++;
			_itemNumber.text = data._totArmorNum.ToString();
		}
		else {
			data._totSwordNum++;
			_itemNumber.text = data._totSwordNum.ToString();
		}
		if (data._itemRewardChk[_index] == 0) {
			data._itemRewardChk[_index] = 1;
			_itemSlotList[_index].SlotChkBtn();
		}
		if (_owner != 99999) {
			foreach (player p in data._startMN._heroPlayers) {
				if (p._myHeroNum == _owner) {
					Equip(p, item, list);
				}
			}
		}
		parent.GetComponent<UIGrid>().enabled = true;

		_itemMessageBox.transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get(item._name);
		ItemIconOpen(0);
		if (_logUse) {
			Debug.Log("reward item " + _index);
			_logUse = false;
		}
	}

	// Puts item in its slot on the hero; the hero's previous item there is taken off.
	void Equip(player p, ItemSwordItem item, List<GameData._myItem> list) {
		bool armor = item._equipType == 99;
		ItemSwordItem old = armor ? p._myArmor : p._mySword;
		if (old != null) {
			SetOwner(old, null, list);
		}
		if (armor) {
			p._myArmor = item;
		}
		else {
			p._mySword = item;
		}
		SetOwner(item, p, list);
		p.CalBonusStat();
		if (armor) {
			p.CalHelthPoint();
		}
		else {
			p.CalAttack();
		}
	}

	// The owner on the item, its "equipped" bar (child 2, child 1 the name) and its saved entry.
	void SetOwner(ItemSwordItem item, player p, List<GameData._myItem> list) {
		item._myOwer = p;
		item.transform.GetChild(2).gameObject.SetActive(p != null);
		if (p != null) {
			item.transform.GetChild(2).GetChild(1).GetComponent<UILabel>().text = p.name;
		}
		GameData._myItem entry = list[item._order];
		entry._myOwnerNum = p != null ? p._myHeroNum : 99999;
		list[item._order] = entry;
	}

	// OpenItemBox has taken the price and closed its popup: the item is given and shown, time and the
	// back key's state return to the shop (as OpenItemBox.CloseItemBox does), and it is saved.
	void OpenBox(bool armor, int minGrade, int maxGrade) {
		List<int> pick = new List<int>();
		for (int i = 0; i < _ItemSourceList.Count; i++) {
			ItemSwordItem it = _ItemSourceList[i].GetComponent<ItemSwordItem>();
			if ((it._equipType == 99) == armor && it._grade >= minGrade && it._grade <= maxGrade) {
				pick.Add(i);
			}
		}
		RewardItem(pick[Random.Range(0, pick.Count)], 99999);
		TweenAlpha tween = _itemMessageBox.GetComponent<TweenAlpha>();
		tween.ResetToBeginning();
		tween.enabled = true;
		Time.timeScale = 1f;
		GameData.Instance._uiMN._uiState = (int)UINowState.shop;
		GameData.Instance._serialData.Save();
	}
}
