/*
 * Runs the detail panel for the one weapon or armor piece held in _itemMN. From that panel the
 * piece can be equipped on the selected hero, unequipped, levelled with gold, absorbed into its
 * wearer for orbs, or sold. Each action updates three things together: the live ItemSwordItem and
 * player objects, the matching entry in GameData.Instance._mySwordList or _myArmorList, and the
 * NGUI labels and panels; most actions then call GameData.Instance._serialData.Save(). Removing an
 * item destroys its GameObject and rebuilds the whole saved list from the grid's remaining
 * children, renumbering _order so list index and _order stay equal. The level cap is 30 plus a
 * bonus for grades 4 and 5, and SetEquip, SetClear and ItemUpgrade each recompute it with the same
 * table lookup.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every public method acts on whatever _itemMN points at, so callers must set _itemMN, and _type
/// to match it, before calling. Only SellItem and DellItems check _itemMN for null; SetEquip,
/// SetClear, ItemUpgrade, ItemAbsorb, PopUpAbsorbObj and CheckHiddenStatus dereference it directly.
/// </summary>
public class ItemSwordMN : MonoBehaviour
{
	public ItemSwordItem _itemMN;
	/// <summary>
	/// Passed to the attack or health slot as its _num when SetEquip equips the item; LoadEquip
	/// passes the item's own _num instead.
	/// </summary>
	public int _nowSelected;
	public int _cost;
	
	public List<GameObject> _itemList = new List<GameObject>();
	/// <summary>
	/// Star objects of the panel, hidden by SetInitial and again after a successful absorb.
	/// </summary>
	public List<GameObject> _starList = new List<GameObject>();

	/// <summary>
	/// Shows the sell price, using the same formula as SellItem and PopUpSellObj.
	/// </summary>
	public UILabel _sellValue;
	
	public UILabel _name;
	public UISprite _icon;
	public UILabel _grade;
	public UILabel _value;
	public UILabel _hiddenText;
	public int _gradeValue;

	
	public GameObject _lvBtn;
	public UILabel _lv;
	public UILabel _lvCost;
	
	public GameObject _Selected;
	
	/// <summary>
	/// Picks the branch in SetEquip, LoadEquip and SetClear: 0 works on the sword slot,
	/// _mySwordList and _ATSlot, and 1 on the armor slot, _myArmorList and _HPSlot. Any other value
	/// skips the slot work, but the rest of those methods still runs. Other methods branch on
	/// _itemMN._equipType instead, where 99 takes the armor path, so _type must agree with the
	/// item.
	/// </summary>
	public int _type;
	
	/// <summary>
	/// Set by ItemUpgrade to the item's current attack for weapons or health for armor, with the
	/// other one set to zero.
	/// </summary>
	public float _nowAT;
	public float _nowHP;
	
	public ItemSeletor _ATSlot;
	public ItemSeletor _HPSlot;
	
	/// <summary>
	/// _lvItems holds the levelling controls. _maxItems is shown instead once a worn item below
	/// grade 4 reaches its cap, and _maxValue shows the orb cost of absorbing it.
	/// </summary>
	public GameObject _lvItems;
	public GameObject _maxItems;
	public UILabel _maxValue;

	public GameObject _sellBTN;
	public GameObject _equipBTN;
	public GameObject _clearBTN;
	public UILabel _title;
	public UILabel _itemNumber;
	
	/// <summary>
	/// Receives the price colored by SetItemValue.
	/// </summary>
	public UILabel _costValueText;
	
	/// <summary>
	/// Scratch state shared between calls. ItemUpgrade fills _tmpUserName and _playerTmpST for its
	/// stat text. SellItem and DellItems reuse _tmpItemObj as the record each remaining item is
	/// copied into, so a field they don't set keeps its value from the previous item.
	/// </summary>
	string _tmpUserName;
	player _playerTmpST;
	GameData._myItem _tmpItemObj;
	
	void Start()
	{
		// Registers this panel on GameData.Instance so other code can reach it through
		// _itemSwordMn.
		GameData.Instance._itemSwordMn = this;
	}
	
	/// <summary>
	/// Equips _itemMN on GameData.Instance._nowSelected. Nothing is equipped unless the hero is
	/// owned (its _heroHaveChk entry is non-zero) and the item fits. An item fits when its
	/// _equipType matches the hero's attack type (sword 0, arrow 1, magic 2) or its _type is 1; an
	/// owned hero with a mismatched item gets a message box. Either way, the hidden-stat text and
	/// unit info are refreshed at the end.
	/// </summary>
	public void SetEquip()
	{
		// Holds the extra levels above 30 for this item. It stays 0 when the hero isn't owned, the
		// item doesn't fit, or _Selected is null.
		int _defalt = 0;
		if (GameData.Instance._heroHaveChk[GameData.Instance._nowSelected.GetComponent<player>()._myHeroNum] != 0)
		{
			// Stays 99 for any other attack type, which then matches only an item whose _equipType
			// is 99.
			int _tmpEquipType = 99;
			
			switch (GameData.Instance._nowSelected._attackType)
			{
			case player.AttackType.sword :
				_tmpEquipType = 0;
				break;
				
			case player.AttackType.arrow :
				_tmpEquipType = 1;
				break;
				
			case player.AttackType.magic :
				_tmpEquipType = 2;
				break;
			}
			
			if (_itemMN._equipType == _tmpEquipType || _itemMN._type == 1)
			{
				// With no _Selected object the equip steps are skipped, but the level panel's
				// parent is still shown and the game still saves below.
				if (_Selected != null)
				{
					int _tmpOrder;
					GameData._myItem _tempStruct;

					switch (_type)
					{
					case 0 :
						// Takes off the sword the hero already wears: hides its owner badge (child
						// 2), clears its owner and marks its saved entry with 99999, the value
						// this file uses for no owner.
						if (GameData.Instance._nowSelected._mySword != null)
						{
							GameData.Instance._nowSelected._mySword.transform.GetChild(2).gameObject.SetActive(false);
							GameData.Instance._nowSelected._mySword._myOwer = null;
							_tmpOrder = GameData.Instance._nowSelected._mySword._order;
							// The entry is read, changed and written back whole. This file uses
							// that pattern for every list entry, so the change reaches the stored
							// list even if _myItem is a value type.
							_tempStruct = GameData.Instance._mySwordList[_tmpOrder];
							_tempStruct._myOwnerNum = 99999;
							GameData.Instance._mySwordList[_tmpOrder] = _tempStruct;
						}
						
						// The new sword is assigned before CalBonusStat and CalAttack run, so the
						// recalculation sees it. The saved entry then records the hero number as
						// owner.
						GameData.Instance._nowSelected._mySword = _itemMN;
						GameData.Instance._nowSelected.CalBonusStat();
						GameData.Instance._nowSelected.CalAttack();
						
						_tmpOrder = _itemMN._order;
						_tempStruct = GameData.Instance._mySwordList[_tmpOrder];
						_tempStruct._myOwnerNum = GameData.Instance._nowSelected._myHeroNum;
						GameData.Instance._mySwordList[_tmpOrder] = _tempStruct;
						
						// The attack slot shows _nowSelected and the item's grade; SetItem redraws
						// it.
						_ATSlot._num = _nowSelected;
						_ATSlot._grade = _itemMN._grade;
						_ATSlot.SetItem();
						break;

						
					case 1 :
						// Same steps as the sword case, using the armor slot, the armor list and
						// CalHelthPoint.
						if (GameData.Instance._nowSelected._myArmor != null)
						{
							GameData.Instance._nowSelected._myArmor.transform.GetChild(2).gameObject.SetActive(false);
							GameData.Instance._nowSelected._myArmor._myOwer = null;
							_tmpOrder = GameData.Instance._nowSelected._myArmor._order;
							_tempStruct = GameData.Instance._myArmorList[_tmpOrder];
							_tempStruct._myOwnerNum = 99999;
							GameData.Instance._myArmorList[_tmpOrder] = _tempStruct;
						}
						
						GameData.Instance._nowSelected._myArmor = _itemMN;
						GameData.Instance._nowSelected.CalBonusStat();
						GameData.Instance._nowSelected.CalHelthPoint();

						_tmpOrder = _itemMN._order;
						_tempStruct = GameData.Instance._myArmorList[_tmpOrder];
						_tempStruct._myOwnerNum = GameData.Instance._nowSelected._myHeroNum;
						GameData.Instance._myArmorList[_tmpOrder] = _tempStruct;

						_HPSlot._num = _nowSelected;
						_HPSlot._grade = _itemMN._grade;
						_HPSlot.SetItem();
						break;
					}

					
					// Marks the item as worn: sets the owner reference, shows the badge (child 2)
					// and writes the hero's name into the badge label (child 1 of child 2).
					_itemMN._myOwer = GameData.Instance._nowSelected;
					_itemMN.transform.GetChild(2).gameObject.SetActive(true);
					_itemMN.transform.GetChild(2).GetChild(1).GetComponent<UILabel>().text = _itemMN._myOwer.name;

					// Once the item is worn, the equip button hides and the sell and unequip
					// buttons show.
					_sellBTN.SetActive(true);
					_equipBTN.SetActive(false);
					_clearBTN.SetActive(true);

					_lvItems.SetActive(true);

					// Only grades 4 and 5 raise the cap. The value is read from _limitedLevel at
					// index 2 × equipType + (grade − 4) for equip types 0 to 2, or index 6 or 7
					// for equip type 99, then multiplied by 10. Example: equip type 1, grade 5
					// reads _limitedLevel[3]; if it holds 2, the cap is 30 + 20 = 50. Every other
					// grade or equip type leaves _defalt at 0, so the cap is 30.
					if (_itemMN._grade > 3)
					{
						switch (_itemMN._equipType)
						{
						case 0 :
							switch (_itemMN._grade)
							{
							case 4 :
								_defalt = GameData.Instance._limitedLevel[0] * 10;
								break;

							case 5 :
								_defalt = GameData.Instance._limitedLevel[1] * 10;
								break;
							}
							break;
							
						case 1 :
							switch (_itemMN._grade)
							{
							case 4 :
								_defalt = GameData.Instance._limitedLevel[2] * 10;
								break;
								
							case 5 :
								_defalt = GameData.Instance._limitedLevel[3] * 10;
								break;
							}
							break;
							
						case 2 :
							switch (_itemMN._grade)
							{
							case 4 :
								_defalt = GameData.Instance._limitedLevel[4] * 10;
								break;
								
							case 5 :
								_defalt = GameData.Instance._limitedLevel[5] * 10;
								break;
							}
							break;

						case 99 :
							switch (_itemMN._grade)
							{
							case 4 :
								_defalt = GameData.Instance._limitedLevel[6] * 10;
								break;
								
							case 5 :
								_defalt = GameData.Instance._limitedLevel[7] * 10;
								break;
							}
							break;
						}
					}

					// At the cap, an item below grade 4 swaps to the max panel, and a grade 4 or
					// higher item hides both panels and their parent. _maxValue is (int)(_cost ×
					// 1.2): a _cost of 1000 shows 1,200, the same cost ItemAbsorb charges.
					if (_itemMN._lv == 30 + _defalt)
					{
						Debug.Log("MAX");
						_lvItems.SetActive(false);

						if (_itemMN._grade < 4)
						{
							_maxItems.SetActive(true);
						}
						else
						{
							_lvItems.SetActive(false);
							_maxItems.SetActive(false);
							_lvItems.transform.parent.gameObject.SetActive(false);
						}

						_maxValue.text = ((int)(_itemMN._cost * 1.2f)).ToString("N0");
					}
				}

				// The parent is shown again here in every case, so the check below is what finally
				// hides it for a grade 4 or higher item at its cap.
				_lvItems.transform.parent.gameObject.SetActive(true);

				if (_itemMN._lv == 30 + _defalt)
				{
					if (_itemMN._grade < 4)
					{
						_lvItems.transform.parent.gameObject.SetActive(true);
					}
					else
					{
						_lvItems.transform.parent.gameObject.SetActive(false);
					}
				}

				
				// Saves even when _Selected was null and nothing changed.
				Debug.Log("SAVE 18");
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._uiMN.MessageBox(Localization.Get("GAMEMSG_TXT26"));	// 이 장비는 해당 캐릭터가 사용할 수 없습니다.
			}
		}
		
		
		// Runs whether or not anything was equipped, including when the hero isn't owned.
		CheckHiddenStatus();
		GameData.Instance._uiUnitInfoMN.StatusNowUI();
	}
	
	public void DeleteItem()
	{

	}
	
	/// <summary>
	/// Puts an already saved pairing of _owner and _item back onto the live objects, with _type
	/// picking the slot. Unlike SetEquip, it skips the compatibility check, leaves the saved lists
	/// alone and doesn't save. The badge label is filled from _itemMN's owner, so _itemMN must
	/// already be set and have an owner when this runs.
	/// </summary>
	public void LoadEquip(player _owner, ItemSwordItem _item)
	{
		switch (_type)
		{
		case 0 :
			_owner._mySword = _item;
			_owner.CalBonusStat();
			_owner.CalAttack();
			_ATSlot._num = _item._num;
			_ATSlot._grade = _item._grade;
			_ATSlot.SetItem();
			break;
			
		case 1 :
			_owner._myArmor = _item;
			_owner.CalBonusStat();
			_owner.CalHelthPoint();
			_HPSlot._num = _item._num;
			_HPSlot._grade = _item._grade;
			_HPSlot.SetItem();
			break;
		}

		
		_item.transform.GetChild(2).gameObject.SetActive(true);
		_item.transform.GetChild(2).GetChild(1).GetComponent<UILabel>().text = _itemMN._myOwer.name;
		_lvItems.transform.parent.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Takes _itemMN off its owner, which must not be null. The saved entry gets owner 99999, the
	/// hero's slot is emptied and its stats are recalculated. The on-screen slot is blanked only if
	/// that hero is the selected one, because the slots show the selected hero. The buttons then
	/// switch back to equip, the level panel is re-evaluated and the game saves.
	/// </summary>
	public void SetClear()
	{
		int _tmpOrder;
		// This local hides the _tmpItemObj field; the armor case uses its own separate locals.
		GameData._myItem _tmpItemObj = new GameData._myItem();;
		switch (_type)
		{
		case 0 :
			_tmpOrder = _itemMN._order;
			_tmpItemObj = GameData.Instance._mySwordList[_tmpOrder];
			_tmpItemObj._myOwnerNum = 99999;
			GameData.Instance._mySwordList[_tmpOrder] = _tmpItemObj;

			_itemMN._myOwer._mySword = null;
			_itemMN._myOwer.CalBonusStat();
			_itemMN._myOwer.CalAttack();
			if (_itemMN._myOwer == GameData.Instance._nowSelected)
			{
				_ATSlot._num = 0;
				_ATSlot._grade = 0;
				_ATSlot.SetItem();
			}
			break;
			
		case 1 :
			int _tmpOrder1 = _itemMN._order;
			GameData._myItem _tmpItemObj1 = GameData.Instance._myArmorList[_tmpOrder1];
			_tmpItemObj1._myOwnerNum = 99999;
			GameData.Instance._myArmorList[_tmpOrder1] = _tmpItemObj1;

			_itemMN._myOwer._myArmor = null;
			_itemMN._myOwer.CalBonusStat();
			_itemMN._myOwer.CalHelthPoint();
			if (_itemMN._myOwer == GameData.Instance._nowSelected)
			{
				_HPSlot._num = 0;
				_HPSlot._grade = 0;
				_HPSlot.SetItem();
			}
			break;
		}

		
		// The owner reference is cleared only here, after both cases have used it for the
		// recalculation.
		_itemMN._myOwer = null;
		_itemMN.transform.GetChild(2).gameObject.SetActive(false);
		
		_sellBTN.SetActive(true);
		_equipBTN.SetActive(true);
		_clearBTN.SetActive(false);
		_maxItems.SetActive(false);
		
		// Same cap table as in SetEquip: grades 4 and 5 add a _limitedLevel entry × 10 levels
		// above 30.
		int _defalt = 0;
		if (_itemMN._grade > 3)
		{
			switch (_itemMN._equipType)
			{
			case 0 :
				switch (_itemMN._grade)
				{
				case 4 :
					_defalt = GameData.Instance._limitedLevel[0] * 10;
					break;
					
				case 5 :
					_defalt = GameData.Instance._limitedLevel[1] * 10;
					break;
				}
				break;
				
			case 1 :
				switch (_itemMN._grade)
				{
				case 4 :
					_defalt = GameData.Instance._limitedLevel[2] * 10;
					break;
					
				case 5 :
					_defalt = GameData.Instance._limitedLevel[3] * 10;
					break;
				}
				break;
				
			case 2 :
				switch (_itemMN._grade)
				{
				case 4 :
					_defalt = GameData.Instance._limitedLevel[4] * 10;
					break;
					
				case 5 :
					_defalt = GameData.Instance._limitedLevel[5] * 10;
					break;
				}
				break;

			case 99 :
				switch (_itemMN._grade)
				{
				case 4 :
					_defalt = GameData.Instance._limitedLevel[6] * 10;
					break;
					
				case 5 :
					_defalt = GameData.Instance._limitedLevel[7] * 10;
					break;
				}
				break;
			}
		}
		
		// At the cap, the level panel's parent hides. Below the cap, only items below grade 4
		// re-show it, so a grade 4 or higher item below its cap keeps whatever visibility it had.
		if (_itemMN._lv == 30 + _defalt)
		{
			_lvItems.transform.parent.gameObject.SetActive(false);
		}
		else if (_itemMN._grade < 4)
		{
			_lvItems.transform.parent.gameObject.SetActive(true);
		}

		CheckHiddenStatus();
		GameData.Instance._uiUnitInfoMN.StatusNowUI();
		
		Debug.Log("SAVE 17");		
		GameData.Instance._serialData.Save();
	}
	
	/// <summary>
	/// Raises _itemMN one level for gold. Below the cap, it charges _costValue, recomputes the
	/// item's attack (weapon) or health (armor), saves, rebuilds the stat text for the wearer or
	/// the selected hero, and prices the next level. Reaching exactly level 30 also rolls the
	/// hidden bonus stats. At or above the cap, it only toggles the absorb popup. Every path ends
	/// by saving and refreshing the hidden-stat text and unit info.
	/// </summary>
	public void ItemUpgrade()
	{
		// Same cap table as in SetEquip.
		int _defalt = 0;
		if (_itemMN._grade > 3)
		{
			switch (_itemMN._equipType)
			{
			case 0 :
				switch (_itemMN._grade)
				{
				case 4 :
					_defalt = GameData.Instance._limitedLevel[0] * 10;
					break;
					
				case 5 :
					_defalt = GameData.Instance._limitedLevel[1] * 10;
					break;
				}
				break;
				
			case 1 :
				switch (_itemMN._grade)
				{
				case 4 :
					_defalt = GameData.Instance._limitedLevel[2] * 10;
					break;
					
				case 5 :
					_defalt = GameData.Instance._limitedLevel[3] * 10;
					break;
				}
				break;
				
			case 2 :
				switch (_itemMN._grade)
				{
				case 4 :
					_defalt = GameData.Instance._limitedLevel[4] * 10;
					break;
					
				case 5 :
					_defalt = GameData.Instance._limitedLevel[5] * 10;
					break;
				}
				break;

			case 99 :
				switch (_itemMN._grade)
				{
				case 4 :
					_defalt = GameData.Instance._limitedLevel[6] * 10;
					break;
				
				case 5 :
					_defalt = GameData.Instance._limitedLevel[7] * 10;
					break;
				}
				break;
			}
		}
		
		
		// The item may level only while below its cap; _costValue is the price of this step.
		if (_itemMN._lv < 30 + _defalt)
		{
			_lvItems.SetActive(true);
			_maxItems.SetActive(false);

			// When gold is short, only a toast appears; the save at the end still runs.
			if (GameData.Instance._playerTotalGold >= _itemMN._costValue)
			{
				GameData.Instance._playerTotalGold -= _itemMN._costValue;
				// The gold total is shown in the UI label at index 3.
				GameData.Instance._gmSt._uiMN._UILabelList[3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
				GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>();
				
				_itemMN._lv++;
				
				if (_itemMN._equipType != 99)
				{
					// Weapon attack grows by a tenth of _atStat for each level above 1: _atSave 10
					// and _atStat 5 at level 3 give 10 + 5 × 2 × 0.1 = 11.
					_itemMN._at = _itemMN._atSave + _itemMN._atStat * (_itemMN._lv - 1) * 0.1f;
					GameData._myItem _tmpSwordStruct = GameData.Instance._mySwordList[_itemMN._order];
					_tmpSwordStruct._lv = _itemMN._lv;
					_tmpSwordStruct._at = _itemMN._at;
					GameData.Instance._mySwordList[_itemMN._order] = _tmpSwordStruct;

					string _grade_buff = string.Empty;
					// _grade_buff is empty, so {0} in the localized pattern gets nothing and {1}
					// gets the attack to one decimal.
					_grade.text = string.Format(Localization.Get("GAMEMSG_TXT15"), _grade_buff, _itemMN._at.ToString("N1"));  // "ATK "
				}
				else
				{
					// Armor health grows by the full _hpStat for each level above 1: _hpSave 100
					// and _hpStat 20 at level 3 give 100 + 20 × 2 = 140.
					_itemMN._hp = _itemMN._hpSave + _itemMN._hpStat * (_itemMN._lv - 1);
					GameData._myItem _tmpArmorStruct = GameData.Instance._myArmorList[_itemMN._order];
					_tmpArmorStruct._lv = _itemMN._lv;
					_tmpArmorStruct._hp = _itemMN._hp;
					GameData.Instance._myArmorList[_itemMN._order] = _tmpArmorStruct;

					string _grade_buff = string.Empty;
					_grade.text = string.Format(Localization.Get("GAMEMSG_TXT16"), _grade_buff, _itemMN._hp.ToString("N1"));	// "HP "
				}


				
				// Saves the paid level right away, before the text and price work below.
				GameData.Instance._serialData.Save();

				// The stat preview is for the wearer, or for the selected hero when nobody wears
				// the item.
				if (_itemMN._myOwer == null)
				{
					_playerTmpST = GameData.Instance._nowSelected;
				}
				else
				{
					_playerTmpST = _itemMN._myOwer;
				}
				
				// Hero numbers 0 to 6 have localized names; any other number leaves _tmpUserName
				// as an earlier call set it.
				switch (_playerTmpST._myHeroNum)
				{
				case 0 :
					_tmpUserName = Localization.Get("HERO_DARKMIRROR");	//  다크1
					break;
					
				case 1 :
					_tmpUserName = Localization.Get("HERO_CUDA");	// "해룡이";
					break;
					
				case 2 :
					_tmpUserName = Localization.Get("HERO_YHP");	// "용혈참이";
					break;
					
				case 3 :
					_tmpUserName = Localization.Get("HERO_ANOLTA");	// "아노루타";
					break;
					
				case 4 :
					_tmpUserName = Localization.Get("HERO_SHADOL"); 	// "샤돌이";
					break;
					
				case 5 :
					_tmpUserName = Localization.Get("HERO_TOXIN");  // "독사몬";
					break;
					
				case 6 :
					_tmpUserName = Localization.Get("HERO_HOLYSHIELD");  // "신성방패";
					break;
				}

				// Weapon text: _tmpChk turns false when the previewed hero's attack type doesn't
				// match the weapon's _equipType. The attack line then shows only the hero name
				// through GAMEMSG_TXT82 instead of a computed bonus.
				if (_itemMN._equipType != 99)
				{
					string _tmpValueBuff = string.Empty;
					bool _tmpChk = true;
					
					switch (_itemMN._equipType)
					{
					case 0 :
						if (_playerTmpST._attackType == player.AttackType.sword)
						{
							_tmpChk = true;
						}
						else
						{
							_tmpChk = false;
						}
						break;
						
					case 1 :
						if (_playerTmpST._attackType == player.AttackType.arrow)
						{
							_tmpChk = true;
						}
						else
						{
							_tmpChk = false;
						}
						break;
						
					case 2 :
						if (_playerTmpST._attackType == player.AttackType.magic)
						{
							_tmpChk = true;
						}
						else
						{
							_tmpChk = false;
						}
						break;
					}

					
					if (!_tmpChk)
					{
						// "공격력 "
						if (_itemMN._at != 0)
						{
							// Each segment is wrapped in an NGUI color tag and closed with [-].
							// The buffer built so far goes in front of the new text, so lines pile
							// up in order.
							_tmpValueBuff = "[FF0000FF]" + _tmpValueBuff + string.Format(Localization.Get("GAMEMSG_TXT82"), _tmpUserName) + "[-]";
						}
					}
					else
					{
						// "공격력 "
						float _tmpAT = (_playerTmpST._StatAT * _playerTmpST._charAtLV) * 0.02f * _itemMN._at;
						
						// The preview above scales the item's attack by the hero's stat and level:
						// _StatAT 10, _charAtLV 5 and _at 4 give 10 × 5 × 0.02 × 4 = 4.0.
						if (_itemMN._at != 0)
						{
							
							_tmpValueBuff = "[FF0000FF]" + _tmpValueBuff + string.Format(Localization.Get("GAMEMSG_TXT80"), _tmpUserName, _tmpAT.ToString("N1")) + "[-]";
						}
					}
					
					// Health preview: _StatHp 200, _charHpLV 5 and _hp 140 give 200 × 5 × 0.001 ×
					// 140 = 140.0. It is computed for weapons too, but shown only when _hp is
					// non-zero.
					float _tmpHP = (_playerTmpST._StatHp * _playerTmpST._charHpLV) * 0.001f * _itemMN._hp;
					// "체력 "
					if (_itemMN._hp != 0)
					{
						_tmpValueBuff = "[FF0000FF]" + _tmpValueBuff + string.Format(Localization.Get("GAMEMSG_TXT81"), _tmpUserName, _tmpHP.ToString("N1")) + "[-]";
					}
					// "치명타 "
					if (_itemMN._addBA != 0)
					{
						// Each non-zero bonus passes the buffer so far into a localized pattern as
						// {0} and its value as {1}. Most values are × 100 with no decimals (0.15
						// shows as 15); _addAS keeps one decimal and _addDF is shown unscaled. The
						// order of these checks sets the order of the lines.
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT17"), _tmpValueBuff, (_itemMN._addBA * 100).ToString("N0"));
					}
					// 빠른 공격 
					if (_itemMN._addCR != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT18"), _tmpValueBuff, (_itemMN._addCR * 100).ToString("N0"));
					}
					// 강타
					if (_itemMN._addST != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT19"), _tmpValueBuff, (_itemMN._addST * 100).ToString("N0"));
					}
					// 물리 증가 
					if (_itemMN._addAAT != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT20"), _tmpValueBuff, (_itemMN._addAAT * 100).ToString("N0"));
					}
					// 마법 증가
					if (_itemMN._addAS != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT21"), _tmpValueBuff, (_itemMN._addAS * 100).ToString("N1"));
					}
					// 치명 저항
					if (_itemMN._addDF != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT22"), _tmpValueBuff, _itemMN._addDF.ToString("N0"));
					}
					// 물리 방어
					if (_itemMN._addMF != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT23"), _tmpValueBuff, (_itemMN._addMF * 100).ToString("N0"));
					}
					// 마법 방어
					if (_itemMN._addDG != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT24"), _tmpValueBuff, (_itemMN._addDG * 100).ToString("N0"));
					}
					// 신속
					if (_itemMN._addAHP != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT25"), _tmpValueBuff, (_itemMN._addAHP * 100).ToString("N0"));
					}


					_value.text = _tmpValueBuff;
					
					// The wearer's _bonusAT takes the new attack; the attack label is written
					// before the recalculation below runs.
					_nowAT = _itemMN._at;
					_nowHP = 0;
					
					if (_itemMN._myOwer != null)
					{
						_itemMN._myOwer._bonusAT = _nowAT;
						
						GameData.Instance._uiUnitInfoMN._at.text = _itemMN._myOwer._charAT.ToString("N1");
						
						_itemMN._myOwer.CalBonusStat();
						_itemMN._myOwer.CalAttack();
					}
				}
				else
				{
					// Armor text uses the same lines as a matching weapon, with no attack-type
					// check.
					string _tmpValueBuff = string.Empty;

					float _tmpAT = (_playerTmpST._StatAT * _playerTmpST._charAtLV) * 0.02f * _itemMN._at;
					
					if (_itemMN._at != 0)
					{
						_tmpValueBuff = "[FF0000FF]" + _tmpValueBuff + string.Format(Localization.Get("GAMEMSG_TXT80"), _tmpUserName, _tmpAT.ToString("N1")) + "[-]";
					}
					
					float _tmpHP = (_playerTmpST._StatHp * _playerTmpST._charHpLV) * 0.001f * _itemMN._hp;
					if (_itemMN._hp != 0)
					{
						_tmpValueBuff = "[FF0000FF]" + _tmpValueBuff + string.Format(Localization.Get("GAMEMSG_TXT81"), _tmpUserName, _tmpHP.ToString("N1")) + "[-]";
					}
					// 치명타 
					if (_itemMN._addBA != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT17"), _tmpValueBuff, (_itemMN._addBA * 100).ToString("N0"));
					}
					// 빠른 공격 
					if (_itemMN._addCR != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT18"), _tmpValueBuff, (_itemMN._addCR * 100).ToString("N0"));
					}
					// 강타
					if (_itemMN._addST != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT19"), _tmpValueBuff, (_itemMN._addST * 100).ToString("N0"));
					}
					// 물리 증가 
					if (_itemMN._addAAT != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT20"), _tmpValueBuff, (_itemMN._addAAT * 100).ToString("N0"));
					}
					// 마법 증가 
					if (_itemMN._addAS != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT21"), _tmpValueBuff, (_itemMN._addAS * 100).ToString("N1"));
					}
					// 치명 저항
					if (_itemMN._addDF != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT22"), _tmpValueBuff, _itemMN._addDF.ToString("N0"));
					}
					// 물리 방어
					if (_itemMN._addMF != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT23"), _tmpValueBuff, (_itemMN._addMF * 100).ToString("N0"));
					}
					// 마법 방어
					if (_itemMN._addDG != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT24"), _tmpValueBuff, (_itemMN._addDG * 100).ToString("N0"));
					}
					// 신속
					if (_itemMN._addAHP != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT25"), _tmpValueBuff, (_itemMN._addAHP * 100).ToString("N0"));
					}

					_value.text = _tmpValueBuff;

					
					// The wearer's _bonusHP takes the new health before its health is
					// recalculated.
					_nowHP = _itemMN._hp;
					_nowAT = 0;
					
					if (_itemMN._myOwer != null)
					{
						_itemMN._myOwer._bonusHP = _nowHP;
						_itemMN._myOwer.CalBonusStat();
						_itemMN._myOwer.CalHelthPoint();
					}
				}


				// MAX 수치 확인
				if (_itemMN._lv == 30)
				{
					// Runs at exactly level 30 for any item, whatever its cap. The level label and
					// absorb cost update, and the hidden bonuses roll once, because the level
					// passes 30 only one time.
					_lv.text = string.Format (Localization.Get("GAMEMSG_TXT10"), _itemMN._lv);
					_maxValue.text = ((int)(_itemMN._cost * 1.2f)).ToString("N0");
			
					// 30레벨 업그레이드 시 능력치 추가
					if (_itemMN._add2Type > 0)
					{
						// _add2Type 1 to 10 picks which bonus gains Random.Range(0.01,
						// _add2TypeValue), a float range that includes both ends; a value of 0.05
						// adds between 0.01 and 0.05. Any other type number adds nothing.
						switch (_itemMN._add2Type)
						{
						case 1 :
							_itemMN._addBA += Random.Range(0.01f, _itemMN._add2TypeValue);
							break;
							
						case 2 :
							_itemMN._addCR += Random.Range(0.01f, _itemMN._add2TypeValue);
							break;
							
						case 3 :
							_itemMN._addST += Random.Range(0.01f, _itemMN._add2TypeValue);
							break;
							
						case 4 :
							_itemMN._addAAT += Random.Range(0.01f, _itemMN._add2TypeValue);
							break;
							
						case 5 :
							_itemMN._addAS += Random.Range(0.01f, _itemMN._add2TypeValue);
							break;
							
						case 6 :
							_itemMN._addAR += Random.Range(0.01f, _itemMN._add2TypeValue);
							break;
							
						case 7 :
							_itemMN._addDF += Random.Range(0.01f, _itemMN._add2TypeValue);
							break;
							
						case 8 :
							_itemMN._addMF += Random.Range(0.01f, _itemMN._add2TypeValue);
							break;
							
						case 9 :
							_itemMN._addDG += Random.Range(0.01f, _itemMN._add2TypeValue);
							break;
							
						case 10 :
							_itemMN._addAHP += Random.Range(0.01f, _itemMN._add2TypeValue);
							break;
						}
					

						// 30레벨 업그레이드 시 능력치 추가
						if (_itemMN._add3Type > 0)
						{
							// The second hidden bonus sits inside the first, so it rolls only when
							// _add2Type is above 0.
							switch (_itemMN._add3Type)
							{
							case 1 :
								_itemMN._addBA += Random.Range(0.01f, _itemMN._add3TypeValue);
								break;
								
							case 2 :
								_itemMN._addCR += Random.Range(0.01f, _itemMN._add3TypeValue);
								break;
								
							case 3 :
								_itemMN._addST += Random.Range(0.01f, _itemMN._add3TypeValue);
								break;
								
							case 4 :
								_itemMN._addAAT += Random.Range(0.01f, _itemMN._add3TypeValue);
								break;
								
							case 5 :
								_itemMN._addAS += Random.Range(0.01f, _itemMN._add3TypeValue);
								break;
								
							case 6 :
								_itemMN._addAR += Random.Range(0.01f, _itemMN._add3TypeValue);
								break;
								
							case 7 :
								_itemMN._addDF += Random.Range(0.01f, _itemMN._add3TypeValue);
								break;
								
							case 8 :
								_itemMN._addMF += Random.Range(0.01f, _itemMN._add3TypeValue);
								break;
								
							case 9 :
								_itemMN._addDG += Random.Range(0.01f, _itemMN._add3TypeValue);
								break;
								
							case 10 :
								_itemMN._addAHP += Random.Range(0.01f, _itemMN._add3TypeValue);
								break;
							}
						}

						// Copies all ten bonus fields into the saved entry. Here the list is
						// picked by _itemMN._type (0 for the sword list), not by _equipType as in
						// the level write above.
						if (_itemMN._type == 0)
						{
							GameData._myItem _tmpItemStruct = GameData.Instance._mySwordList[_itemMN._order];
							_tmpItemStruct._addAAT = _itemMN._addAAT;
							_tmpItemStruct._addAR = _itemMN._addAR;
							_tmpItemStruct._addAS = _itemMN._addAS;
							_tmpItemStruct._addBA = _itemMN._addBA;
							_tmpItemStruct._addCR = _itemMN._addCR;
							_tmpItemStruct._addST = _itemMN._addST;
							_tmpItemStruct._addDG = _itemMN._addDG;
							_tmpItemStruct._addAHP = _itemMN._addAHP;
							_tmpItemStruct._addDF = _itemMN._addDF;
							_tmpItemStruct._addMF = _itemMN._addMF;
							GameData.Instance._mySwordList[_itemMN._order] = _tmpItemStruct;
						}
						else
						{
							GameData._myItem _tmpItemStruct = GameData.Instance._myArmorList[_itemMN._order];
							_tmpItemStruct._addAAT = _itemMN._addAAT;
							_tmpItemStruct._addAR = _itemMN._addAR;
							_tmpItemStruct._addAS = _itemMN._addAS;
							_tmpItemStruct._addBA = _itemMN._addBA;
							_tmpItemStruct._addCR = _itemMN._addCR;
							_tmpItemStruct._addST = _itemMN._addST;
							_tmpItemStruct._addDG = _itemMN._addDG;
							_tmpItemStruct._addAHP = _itemMN._addAHP;
							_tmpItemStruct._addDF = _itemMN._addDF;
							_tmpItemStruct._addMF = _itemMN._addMF;
							GameData.Instance._myArmorList[_itemMN._order] = _tmpItemStruct;
						}
					}


					// Recalculates both attack and health of the wearer, since a rolled bonus may
					// affect either.
					if (_itemMN._myOwer != null)
					{
						_itemMN._myOwer.CalBonusStat();
						_itemMN._myOwer.CalAttack();
						_itemMN._myOwer.CalHelthPoint();
					}

					// 공격력
					string _tmpValueBuff = string.Empty;
					// Rebuilds the same text as above with the new bonuses, for weapons and armor
					// alike; the switch leaves _tmpChk true for equip type 99.
					bool _tmpChk = true;
					
					switch (_itemMN._equipType)
					{
					case 0 :
						if (_playerTmpST._attackType == player.AttackType.sword)
						{
							_tmpChk = true;
						}
						else
						{
							_tmpChk = false;
						}
						break;
						
					case 1 :
						if (_playerTmpST._attackType == player.AttackType.arrow)
						{
							_tmpChk = true;
						}
						else
						{
							_tmpChk = false;
						}
						break;
						
					case 2 :
						if (_playerTmpST._attackType == player.AttackType.magic)
						{
							_tmpChk = true;
						}
						else
						{
							_tmpChk = false;
						}
						break;
					}
					
					if (!_tmpChk)
					{
						// "공격력 "
						if (_itemMN._at != 0)
						{
							_tmpValueBuff = "[FF0000FF]" + _tmpValueBuff + string.Format(Localization.Get("GAMEMSG_TXT82"), _tmpUserName) + "[-]";
						}
					}
					else
					{
						// "공격력 "
						float _tmpAT = (_playerTmpST._StatAT * _playerTmpST._charAtLV) * 0.02f * _itemMN._at;
						
						if (_itemMN._at != 0)
						{
							_tmpValueBuff = "[FF0000FF]" + _tmpValueBuff + string.Format(Localization.Get("GAMEMSG_TXT80"), _tmpUserName, _tmpAT.ToString("N1")) + "[-]";
						}
					}
					
					float _tmpHP = (_playerTmpST._StatHp * _playerTmpST._charHpLV) * 0.001f * _itemMN._hp;
					// "체력 "
					if (_itemMN._hp != 0)
					{
						_tmpValueBuff = "[FF0000FF]" + _tmpValueBuff + string.Format(Localization.Get("GAMEMSG_TXT81"), _tmpUserName, _tmpHP.ToString("N1")) + "[-]";
					}
					// "치명타 "
					if (_itemMN._addBA != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT17"), _tmpValueBuff, (_itemMN._addBA * 100).ToString("N0"));
					}
					// 빠른 공격 
					if (_itemMN._addCR != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT18"), _tmpValueBuff, (_itemMN._addCR * 100).ToString("N0"));
					}
					// 강타
					if (_itemMN._addST != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT19"), _tmpValueBuff, (_itemMN._addST * 100).ToString("N0"));
					}
					// 물리 증가 
					if (_itemMN._addAAT != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT20"), _tmpValueBuff, (_itemMN._addAAT * 100).ToString("N0"));
					}
					// 마법 증가
					if (_itemMN._addAS != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT21"), _tmpValueBuff, (_itemMN._addAS * 100).ToString("N1"));
					}
					// 치명 저항
					if (_itemMN._addDF != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT22"), _tmpValueBuff, _itemMN._addDF.ToString("N0"));
					}
					// 물리 방어
					if (_itemMN._addMF != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT23"), _tmpValueBuff, (_itemMN._addMF * 100).ToString("N0"));
					}
					// 마법 방어
					if (_itemMN._addDG != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT24"), _tmpValueBuff, (_itemMN._addDG * 100).ToString("N0"));
					}
					// 신속
					if (_itemMN._addAHP != 0)
					{
						_tmpValueBuff = string.Format(Localization.Get("GAMEMSG_TXT25"), _tmpValueBuff, (_itemMN._addAHP * 100).ToString("N0"));
					}
					
					_value.text = _tmpValueBuff;

					// 강화 수치 재설정
					_itemMN._costValue = (long)(_itemMN._cost * Mathf.Pow(_itemMN._lv, 2));
					// Next-level price: _cost × level², then multiplied by (1 + bonus × weight)
					// for each bonus. At level 30 with _cost 100 the base is 90,000, and an _addBA
					// of 0.1 alone raises it by 4% to about 93,600. The cast to long drops the
					// fraction.
					_itemMN._costValue = (long)(_itemMN._costValue * 
					                                          (1 + (_itemMN._addBA * 0.4f)) * 
					                                          (1 + (_itemMN._addCR * 0.6f)) * 
					                                          (1 + (_itemMN._addST * 0.8f)) * 
					                                          (1 + (_itemMN._addAAT * 1)) *
					                                          (1 + (_itemMN._addAS * 0.6f)) * 
					                                          (1 + (_itemMN._addAR * 0.4f)) * 
					                                          (1 + (_itemMN._addDF * 0.006f)) * 
					                                          (1 + (_itemMN._addMF * 0.8f)) * 
					                                          (1 + (_itemMN._addDG * 0.8f)) * 
					                                          (1 + (_itemMN._addAHP * 0.8f)));
					
					// The "#,###" format prints 0 as an empty string.
					_lvCost.text = string.Format("{0:#,###}", _itemMN._costValue);					
					
					
					SetItemValue(_itemMN._costValue);

					// _maxValueItems keeps the highest price seen across items; this code only
					// ever raises it.
					if (_itemMN._costValue > GameData.Instance._maxValueItems)
					{
						GameData.Instance._maxValueItems = _itemMN._costValue;
					}

					
					Debug.Log(_defalt);

					// At level 30, a worn item below grade 4 switches to the absorb panel. Any
					// other item with no extra cap (_defalt 0) hides the level panel and its
					// parent. A grade 4 or 5 item with a higher cap keeps levelling.
					if (_itemMN._grade < 4 && _itemMN._myOwer != null)
					{
						_lvItems.SetActive(false);
						_maxItems.SetActive(true);
					}
					else if (_defalt == 0)
					{
						_lvItems.SetActive(false);
						_maxItems.SetActive(false);
						_lvItems.transform.parent.gameObject.SetActive(false);
					}
				}
				else
				{
					if (_itemMN._lv < 30)
					{
						// Below 30, the toast object (UI object 2) fades in with GAMEMSG_TXT27.
						// The price is just _cost × level², with no bonus multipliers: _cost 100
						// at level 5 gives 2,500.
						GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
						GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT27");

						// 강화 수치 재설정
						_itemMN._costValue = (long)(_itemMN._cost * Mathf.Pow(_itemMN._lv, 2));
						_lvCost.text = string.Format("{0:#,###}", _itemMN._costValue);
						
						_lv.text = string.Format (Localization.Get("GAMEMSG_TXT10"), _itemMN._lv);
						
						SetItemValue(_itemMN._costValue);
						
						if (_itemMN._costValue > GameData.Instance._maxValueItems)
						{
							GameData.Instance._maxValueItems = _itemMN._costValue;
						}		
						
					}
					else if (_itemMN._lv <= 30 + _defalt && _itemMN._lv > 30)
					{
						// 강화 수치 재설정
						_itemMN._costValue = (long)(_itemMN._cost * Mathf.Pow(_itemMN._lv, 2));
						// Between level 31 and the cap, the bonus multipliers apply to the price
						// just as at level 30.
						_itemMN._costValue = (long)(_itemMN._costValue * 
						                       (1 + (_itemMN._addBA * 0.4f)) * 
						                       (1 + (_itemMN._addCR * 0.6f)) * 
						                       (1 + (_itemMN._addST * 0.8f)) * 
						                       (1 + (_itemMN._addAAT * 1)) *
						                       (1 + (_itemMN._addAS * 0.6f)) * 
						                       (1 + (_itemMN._addAR * 0.4f)) * 
						                       (1 + (_itemMN._addDF * 0.006f)) * 
						                       (1 + (_itemMN._addMF * 0.8f)) * 
						                       (1 + (_itemMN._addDG * 0.8f)) * 
						                       (1 + (_itemMN._addAHP * 0.8f)));
						_lvCost.text = string.Format("{0:#,###}", _itemMN._costValue);
						
						_lv.text = string.Format (Localization.Get("GAMEMSG_TXT10"), _itemMN._lv);
						
						SetItemValue(_itemMN._costValue);

						if (_itemMN._costValue > GameData.Instance._maxValueItems)
						{
							GameData.Instance._maxValueItems = _itemMN._costValue;
						}
						
						// MAX 수치 확인
						if (_itemMN._lv == 30 + _defalt)
						{	
							// On reaching a raised cap, a worn item below grade 4 shows the absorb
							// panel; otherwise the whole level panel hides.
							if (_itemMN._grade < 4 && _itemMN._myOwer != null)
							{
								_lvItems.SetActive(false);
								_maxItems.SetActive(true);
							}
							else
							{
								_lvItems.SetActive(false);
								_maxItems.SetActive(false);
								_lvItems.transform.parent.gameObject.SetActive(false);
							}
						}
					}
					else
					{
						if (_itemMN._grade < 4)
						{
							_lvItems.SetActive(false);
							_maxItems.SetActive(true);
						}
						else
						{
							_lvItems.SetActive(false);
							_maxItems.SetActive(false);
							_lvItems.transform.parent.gameObject.SetActive(false);
						}
					}
				}

				// Sell value at the new level: _costValue × (level − 1) × _itemSellPrice. A
				// _costValue of 2,500 at level 5 with a sell price of 0.1 gives 1,000. At level 1
				// the full _costValue is shown.
				if (_itemMN._lv > 1)
				{
					_sellValue.text = string.Format("{0:#,###}", ((long)(_itemMN._costValue * (_itemMN._lv - 1) * GameData.Instance._itemSellPrice)));
				}
				else
				{
					_sellValue.text = string.Format("{0:#,###}", _itemMN._costValue);
				}
			}
			else
			{
				// Not enough gold: only the GAMEMSG_TXT58 toast is shown.
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT58");
			}
		}
		else
		{
			// At or above the cap, the purchase is replaced by the absorb popup toggle.
			PopUpAbsorbObj();
		}
		
		// Saves on every path, including a failed purchase.
		GameData.Instance._serialData.Save();

		CheckHiddenStatus();
		GameData.Instance._uiUnitInfoMN.StatusNowUI();
	}
	
	/// <summary>
	/// Absorbs the worn item into its wearer for orbs. 75% of its attack (weapons) or health
	/// (armor) is added for good to the hero's entry in _heroAddAT or _heroAddHP, then DellItems
	/// removes the item. The popup toggle runs first, which closes the confirmation this call
	/// normally comes from. The cost is (int)(_cost × 1.2), e.g. 1,200 orbs for a _cost of 1,000.
	/// Without enough orbs or without a wearer, only a toast shows. SetInitial resets the panel in
	/// every case.
	/// </summary>
	public void ItemAbsorb()
	{
		PopUpAbsorbObj();
		
		int _tmpCost = (int)(_itemMN._cost * 1.2f); 
		if (GameData.Instance._playerTotalOrb >= _tmpCost)
		{
			// The orbs are paid only when a wearer absorbs the item.
			if (_itemMN._myOwer != null)
			{
				GameData.Instance._playerTotalOrb -= _tmpCost;
				// The orb total's label is found through the UILabelIndex.orb slot.
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>();
				
				if (_itemMN._equipType != 99)
				{
					// An _at of 40 gives 30 permanent attack to that hero.
					float _tmpAT = _itemMN._at * 0.75f;
					GameData.Instance._heroAddAT[_itemMN._myOwer._myHeroNum] += _tmpAT;
					
					// DellItems destroys the item and empties the hero's slot but leaves
					// _itemMN._myOwer set, so the former wearer can still be reached for the
					// recalculation below.
					DellItems();
					
					_itemMN._myOwer.CalBonusStat();
					_itemMN._myOwer.CalAttack();

					GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
					GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("GAMEMSG_TXT28"), _tmpAT.ToString("N1"));
				}
				else
				{
					// An _hp of 200 gives 150 permanent health to that hero.
					float _tmpHP = _itemMN._hp * 0.75f;
					GameData.Instance._heroAddHP[_itemMN._myOwer._myHeroNum] += _tmpHP;
					
					DellItems();
					
					_itemMN._myOwer.CalBonusStat();
					_itemMN._myOwer.CalHelthPoint();
					
					GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
					GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format (Localization.Get("GAMEMSG_TXT29"), _tmpHP.ToString("N1"));
				}
				
				for (int i = 0; i < _starList.Count; i++)
				{
					_starList[i].SetActive(false);
				}
				
				Debug.Log("SAVE 14");
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT30");	// 장착중인 캐릭터가 없습니다.
			}
		}
		else
		{
			GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
			GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT31");	// 보유 오브가 부족합니다.
		}
		
		// Runs on every path, so a failed absorb also blanks the panel.
		SetInitial();
		GameData.Instance._uiUnitInfoMN.StatusNowUI();
	}
	
	/// <summary>
	/// Empties the detail panel. It turns off the level button's collider so it can't be tapped,
	/// clears the text labels, and hides every object in _itemList, both action panels, all three
	/// buttons and the stars. _costValueText, _hiddenText and _maxValue keep their text.
	/// </summary>
	public void SetInitial()
	{
		_lvBtn.GetComponent<BoxCollider>().enabled = false;
		
		_name.text = string.Empty;
		_grade.text = string.Empty;
		_lv.text = string.Empty;
		
		_value.text = string.Empty;
		_sellValue.text = string.Empty;

		
		for (int i = 0; i < _itemList.Count; i++)
		{
			_itemList[i].SetActive(false);
		}
		
		_sellBTN.SetActive(false);
		_equipBTN.SetActive(false);
		_clearBTN.SetActive(false);
		_lvItems.SetActive(false);
		_maxItems.SetActive(false);
		
		for (int i = 0; i < _starList.Count; i++)
		{
			_starList[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Sells _itemMN for gold and removes it; when _itemMN is null, it only refreshes unit info.
	/// The popup toggle normally closes the sell confirmation. The price uses the same formula as
	/// the panel's sell label: above level 1, _costValue × (level − 1) × _itemSellPrice, otherwise
	/// _costValue.
	/// </summary>
	public void SellItem()
	{
		if (_itemMN != null)
		{
			PopUpSellObj();
			
			Debug.Log(_itemMN._lv);
			long _tmpValue = 0;
			if (_itemMN._lv > 1)
			{
				_tmpValue = (long)(_itemMN._costValue * (_itemMN._lv - 1) * GameData.Instance._itemSellPrice);
			}
			else
			{
				_tmpValue = _itemMN._costValue;
			}
			Debug.Log(_tmpValue);
			
			GameData.Instance._playerTotalGold += _tmpValue;
			GameData.Instance._gmSt._uiMN._UILabelList[3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
			GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>();
			GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
			GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT32");	// 아이템을 판매했습니다.
			
			// Weapon: takes it off any wearer, zeroes that hero's _bonusAT and recalculates,
			// blanking the attack slot only for the selected hero.
			if (_itemMN._equipType != 99)
			{
				if (_itemMN._myOwer != null)
				{
					_itemMN._myOwer._bonusAT = 0;
					_itemMN._myOwer._mySword = null;
					_itemMN._myOwer.CalBonusStat();
					_itemMN._myOwer.CalAttack();
					if (_itemMN._myOwer == GameData.Instance._nowSelected)
					{
						_ATSlot._num = 0;
						_ATSlot._grade = 0;
						_ATSlot.SetItem();
					}
				}
				
				// The sword list is emptied and rebuilt below from the grid's children.
				GameData.Instance._mySwordList.Clear();
				// DestroyImmediate takes the item out of the grid's children at once, so the loop
				// below counts and indexes only the items that remain; a plain Destroy would leave
				// it there until the end of the frame.
				DestroyImmediate(_itemMN.gameObject);
				for (int i = 0; i < GameData.Instance._itmeMN._itemParentAT.childCount ; i++)
				{
					ItemSwordItem _childrenHC = GameData.Instance._itmeMN._itemParentAT.GetChild(i).GetComponent<ItemSwordItem>();
					// Each item's _order is reset to its child index, keeping list index and
					// _order equal. Selling the item at index 2 of 5 moves the items at 3 and 4 to
					// orders 2 and 3.
					_childrenHC._order = i;

					_tmpItemObj._lv = _childrenHC._lv;
					_tmpItemObj._at = _childrenHC._at;
					_tmpItemObj._addBA = _childrenHC._addBA;
					_tmpItemObj._addCR = _childrenHC._addCR;
					_tmpItemObj._addST = _childrenHC._addST;
					_tmpItemObj._addAAT = _childrenHC._addAAT;
					_tmpItemObj._addAS = _childrenHC._addAS;
					_tmpItemObj._addAR = _childrenHC._addAR;
					_tmpItemObj._addDG = _childrenHC._addDG;
					_tmpItemObj._hp = _childrenHC._hp;
					_tmpItemObj._addDF = _childrenHC._addDF;
					_tmpItemObj._addMF = _childrenHC._addMF;
					_tmpItemObj._addAHP = _childrenHC._addAHP;
					_tmpItemObj._order = _childrenHC._order;

					// Owners are saved by hero number, and unworn items by 99999.
					if (_childrenHC._myOwer != null)
					{
						_tmpItemObj._myOwnerNum = _childrenHC._myOwer._myHeroNum;
					}
					else
					{
						_tmpItemObj._myOwnerNum = 99999;
					}
					
					// The saved _num is one less than the item's _num.
					_tmpItemObj._num = _childrenHC._num - 1;
					
					GameData.Instance._mySwordList.Add(_tmpItemObj);
				}
				
				GameData.Instance._itmeMN._itemParentAT.GetComponent<UIGrid>().enabled = true;
				// The item count drops by one and its label updates.
				GameData.Instance._totSwordNum --;
				GameData.Instance._itmeMN._itemNumber.text = GameData.Instance._totSwordNum.ToString();
			}
			else
			{
				// Armor: takes it off any wearer and recalculates health, blanking the health slot
				// only for the selected hero.
				if (_itemMN._myOwer != null)
				{
					_itemMN._myOwer._myArmor = null;
					_itemMN._myOwer.CalBonusStat();
					_itemMN._myOwer.CalHelthPoint();
					if (_itemMN._myOwer == GameData.Instance._nowSelected)
					{
						_HPSlot._num = 0;
						_HPSlot._grade = 0;
						_HPSlot.SetItem();
					}
				}
				
				// Destroyed before the list rebuild for the same reason as the weapon branch.
				DestroyImmediate(_itemMN.gameObject);
				
				
				GameData.Instance._myArmorList.Clear();
				for (int i = 0; i < GameData.Instance._itmeMN._itemParentHP.childCount ; i++)
				{
					ItemSwordItem _childrenHC = GameData.Instance._itmeMN._itemParentHP.GetChild(i).GetComponent<ItemSwordItem>();
					_childrenHC._order = i;

					_tmpItemObj._lv = _childrenHC._lv;
					_tmpItemObj._at = _childrenHC._at;
					_tmpItemObj._addBA = _childrenHC._addBA;
					_tmpItemObj._addCR = _childrenHC._addCR;
					_tmpItemObj._addST = _childrenHC._addST;
					_tmpItemObj._addAAT = _childrenHC._addAAT;
					_tmpItemObj._addAS = _childrenHC._addAS;
					_tmpItemObj._addAR = _childrenHC._addAR;
					_tmpItemObj._addDG = _childrenHC._addDG;
					_tmpItemObj._hp = _childrenHC._hp;
					_tmpItemObj._addDF = _childrenHC._addDF;
					_tmpItemObj._addMF = _childrenHC._addMF;
					_tmpItemObj._addAHP = _childrenHC._addAHP;
					_tmpItemObj._order = _childrenHC._order;
					
					if (_childrenHC._myOwer != null)
					{
						_tmpItemObj._myOwnerNum = _childrenHC._myOwer._myHeroNum;
					}
					else
					{
						_tmpItemObj._myOwnerNum = 99999;
					}
					
					_tmpItemObj._num = _childrenHC._num - 1;
					
					GameData.Instance._myArmorList.Add(_tmpItemObj);
				}
				
				GameData.Instance._itmeMN._itemParentHP.GetComponent<UIGrid>().enabled = true;
				GameData.Instance._totArmorNum--;
				GameData.Instance._itmeMN._itemNumber.text = GameData.Instance._totArmorNum.ToString();
			}
			
			// Blanks the panel, since the shown item no longer exists, then saves.
			SetInitial();

			Debug.Log("SAVE 13");
			GameData.Instance._serialData.Save();
		}
		
		GameData.Instance._uiUnitInfoMN.StatusNowUI();
	}
	
	/// <summary>
	/// Removes _itemMN the same way SellItem does, but pays nothing, skips the wearer's stat
	/// recalculation and doesn't save; ItemAbsorb does those steps after calling it. It also zeroes
	/// the wearer's _bonusAT or _bonusHP.
	/// </summary>
	public void DellItems()
	{
		if (_itemMN != null)
		{
			if (_itemMN._equipType != 99)
			{
				if (_itemMN._myOwer != null)
				{
					_itemMN._myOwer._bonusAT = 0;
					_itemMN._myOwer._mySword = null;
					
					if (_itemMN._myOwer == GameData.Instance._nowSelected)
					{
						_ATSlot._num = 0;
						_ATSlot._grade = 0;
						_ATSlot.SetItem();
					}
				}
				
				GameData.Instance._mySwordList.Clear();
				DestroyImmediate(_itemMN.gameObject);
				for (int i = 0; i < GameData.Instance._itmeMN._itemParentAT.childCount ; i++)
				{
					ItemSwordItem _childrenHC = GameData.Instance._itmeMN._itemParentAT.GetChild(i).GetComponent<ItemSwordItem>();
					_childrenHC._order = i;

					_tmpItemObj._lv = _childrenHC._lv;
					_tmpItemObj._at = _childrenHC._at;
					_tmpItemObj._addBA = _childrenHC._addBA;
					_tmpItemObj._addCR = _childrenHC._addCR;
					_tmpItemObj._addST = _childrenHC._addST;
					_tmpItemObj._addAAT = _childrenHC._addAAT;
					_tmpItemObj._addAS = _childrenHC._addAS;
					_tmpItemObj._addAR = _childrenHC._addAR;
					_tmpItemObj._addDG = _childrenHC._addDG;
					_tmpItemObj._hp = _childrenHC._hp;
					_tmpItemObj._addDF = _childrenHC._addDF;
					_tmpItemObj._addMF = _childrenHC._addMF;
					_tmpItemObj._addAHP = _childrenHC._addAHP;
					_tmpItemObj._order = _childrenHC._order;

					if (_childrenHC._myOwer != null)
					{
						_tmpItemObj._myOwnerNum = _childrenHC._myOwer._myHeroNum;
					}
					else
					{
						_tmpItemObj._myOwnerNum = 99999;
					}
					
					_tmpItemObj._num = _childrenHC._num - 1;
					
					GameData.Instance._mySwordList.Add(_tmpItemObj);
				}
				
				GameData.Instance._itmeMN._itemParentAT.GetComponent<UIGrid>().enabled = true;
				GameData.Instance._totSwordNum --;
				GameData.Instance._itmeMN._itemNumber.text = string.Format("{0}", GameData.Instance._totSwordNum);
			}
			else
			{
				if (_itemMN._myOwer != null)
				{
					_itemMN._myOwer._bonusHP = 0;
					_itemMN._myOwer._myArmor = null;
					
					if (_itemMN._myOwer == GameData.Instance._nowSelected)
					{
						_HPSlot._num = 0;
						_HPSlot._grade = 0;
						_HPSlot.SetItem();
					}
				}

				DestroyImmediate(_itemMN.gameObject);
				
				GameData.Instance._myArmorList.Clear();
				for (int i = 0; i < GameData.Instance._itmeMN._itemParentHP.childCount ; i++)
				{
					ItemSwordItem _childrenHC = GameData.Instance._itmeMN._itemParentHP.GetChild(i).GetComponent<ItemSwordItem>();
					_childrenHC._order = i;

					_tmpItemObj._lv = _childrenHC._lv;
					_tmpItemObj._at = _childrenHC._at;
					_tmpItemObj._addBA = _childrenHC._addBA;
					_tmpItemObj._addCR = _childrenHC._addCR;
					_tmpItemObj._addST = _childrenHC._addST;
					_tmpItemObj._addAAT = _childrenHC._addAAT;
					_tmpItemObj._addAS = _childrenHC._addAS;
					_tmpItemObj._addAR = _childrenHC._addAR;
					_tmpItemObj._addDG = _childrenHC._addDG;
					_tmpItemObj._hp = _childrenHC._hp;
					_tmpItemObj._addDF = _childrenHC._addDF;
					_tmpItemObj._addMF = _childrenHC._addMF;
					_tmpItemObj._addAHP = _childrenHC._addAHP;
					_tmpItemObj._order = _childrenHC._order;
					
					if (_childrenHC._myOwer != null)
					{
						_tmpItemObj._myOwnerNum = _childrenHC._myOwer._myHeroNum;
					}
					else
					{
						_tmpItemObj._myOwnerNum = 99999;
					}
					
					_tmpItemObj._num = _childrenHC._num - 1;
					
					GameData.Instance._myArmorList.Add(_tmpItemObj);
				}
				
				GameData.Instance._itmeMN._itemParentHP.GetComponent<UIGrid>().enabled = true;
				GameData.Instance._totArmorNum--;
				GameData.Instance._itmeMN._itemNumber.text = string.Format("{0}", GameData.Instance._totArmorNum);
			}
		}
	}
	
	public void PopUpSellObj()
	{
		// Toggles the sell confirmation. Opening it shows the price from the same formula SellItem
		// pays.
		if (GameData.Instance._itmeMN._popUpSellObj.activeInHierarchy)
		{
			GameData.Instance._uiMN._uiState = 4;	// UI팝업 없음

			GameData.Instance._itmeMN._popUpSellObj.SetActive(false);
		}
		else
		{
			GameData.Instance._uiMN._uiState = 6;	// UI팝업 판매중
			GameData.Instance._itmeMN._popUpSellObj.SetActive(true);
			
			long _tmpValue = 0;
			if (_itemMN._lv > 1)
			{
				_tmpValue = (long)(_itemMN._costValue * (_itemMN._lv - 1) * GameData.Instance._itemSellPrice);
			}
			else
			{
				_tmpValue = _itemMN._costValue;
			}

			GameData.Instance._itmeMN._popUpSellText.text = string.Format(Localization.Get("UI_MENT_1"), _tmpValue);
		}
	}
	
	public void PopUpAbsorbObj()
	{
		
		// Toggles the absorb confirmation. Opening it needs _itemMN._myOwer set, because the
		// wearer's name goes into the text. It shows the same 75% gain and 1.2 × _cost orb price
		// ItemAbsorb applies: _hp 200 and _cost 500 show 150 and 600.
		if (GameData.Instance._itmeMN._popUpAbsorbObj.activeInHierarchy)
		{
			GameData.Instance._uiMN._uiState = 4;	// UI팝업 없음
			GameData.Instance._itmeMN._popUpAbsorbObj.SetActive(false);
		}
		else
		{
			GameData.Instance._uiMN._uiState = 7;	// UI팝업 흡수중
			GameData.Instance._itmeMN._popUpAbsorbObj.SetActive(true);
			
			if (_itemMN._equipType != 99)
			{
				float _tmpAT = _itemMN._at * 0.75f;
				long _tmpCost = (long)(_itemMN._cost * 1.2f);

				GameData.Instance._itmeMN._popUpAbsorbText.text = string.Format(Localization.Get("GAMEMSG_TXT33"),_tmpAT, _tmpCost, _itemMN._myOwer.name);
			}
			else
			{
				float _tmpHP = _itemMN._hp * 0.75f;
				long _tmpCost = (long)(_itemMN._cost * 1.2f);
				
				GameData.Instance._itmeMN._popUpAbsorbText.text = string.Format(Localization.Get("GAMEMSG_TXT34"),_tmpHP, _tmpCost, _itemMN._myOwer.name);
			}
		}
	}
	
	
	/// <summary>
	/// Picks an NGUI color tag by the size of _value, one tier per power of ten from 100,000 up,
	/// and no tag below 100,000. It prints _itemMN._costValue, which every caller here also passes
	/// as _value. Example: 2,500,000 lands in the 1,000,000 to 9,999,999 tier. Zero prints as an
	/// empty string.
	/// </summary>
	public void SetItemValue(long _value)
	{
		string _tmpValueStr = string.Empty;
			
		if (_value >= 100000 && _value < 1000000)
		{
			_tmpValueStr = string.Format("[FFD800FF]{0:#,###}[-]", _itemMN._costValue);
		}
		else if (_value >= 1000000 && _value < 10000000)
		{
			_tmpValueStr = string.Format("[FF5900FF]{0:#,###}[-]", _itemMN._costValue);
		}
		else if (_value >= 10000000 && _value < 100000000)
		{
			_tmpValueStr = string.Format("[FF00D8FF]{0:#,###}[-]", _itemMN._costValue);
		}
		else if (_value >= 100000000)
		{
			_tmpValueStr = string.Format("[00FFFFFF]{0:#,###}[-]", _itemMN._costValue);
		}
		else
		{
			_tmpValueStr = string.Format("{0:#,###}", _itemMN._costValue);
		}
		
		_costValueText.text = _tmpValueStr;
	}
	
	/// <summary>
	/// Sets the hidden-stat hint. When either hidden bonus value is non-zero, level 30 or higher
	/// shows GAMEMSG_TXT160 and lower levels show GAMEMSG_TXT159 with the number of pending
	/// bonuses. With both values zero it shows GAMEMSG_TXT161.
	/// </summary>
	public void CheckHiddenStatus()
	{
		if (_itemMN._add2TypeValue != 0 || _itemMN._add3TypeValue != 0)
		{
			if (_itemMN._lv >= 30) // 히든
			{
				_hiddenText.text = Localization.Get("GAMEMSG_TXT160");
			}
			else
			{
				// The count is 2 whenever _add3TypeValue is non-zero, even if _add2TypeValue is
				// zero; ItemUpgrade rolls by _add2Type and _add3Type, not by these values.
				int _tmpNum = 1;
				
				if (_itemMN._add3TypeValue != 0)  // 만약 2개가 체크되었으면
				{
					_tmpNum = 2;
				}
				
				_hiddenText.text = string.Format(Localization.Get("GAMEMSG_TXT159"), _tmpNum);
			}
		}
		else
		{
			_hiddenText.text = Localization.Get("GAMEMSG_TXT161");
		}
	}
}
