/*
 * Moves the player's progress between GameData and one JSON document and rebuilds the scene from
 * it. Save packs the scalars, the number lists and the two item lists into one dictionary keyed by
 * GameData field name, then writes it to path and, if cloud saving is on, also to
 * SocialMN.CloudPath. Load fills GameData from the file if there is one, or else keeps GameData's
 * constructor defaults. It then applies the values to GM, the heroes, the hero buttons and
 * ItemManager, and always ends with StartGameMN.LoadingDoneStart. Load needs GameData._startMN to
 * be registered already; items are rebuilt only if an ItemManager has registered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using MiniJSON;

/// <summary>
/// The save: the player's progress kept in GameData goes to a JSON file at path (keys are the
/// GameData field names) and, with cloud saving on, to the cloud copy too. Load reads it back or
/// starts a new player, then lets StartGameMN go on.
/// </summary>
public class SerialData : MonoBehaviour {

	public string path;
	// The hero buttons (UIButtonMN); owned heroes are unlocked on load.
	public List<GameObject> _heroUIList = new List<GameObject>();

	// The stage of the save, kept while no GM is in the scene.
	int _stage = 1;

	void Awake () {
		GameData.Instance._serialData = this;
		path = Application.persistentDataPath + "/e_1.json";
	}

	public void Save () {
		GameData _data = GameData.Instance;
		// With no GM in the scene, the stage last loaded or saved is written again, so leaving a
		// scene without GM keeps the stage the save had.
		if (_data._gmSt != null) {
			_stage = _data._gmSt._nowStage;
		}
		Dictionary<string, object> _save = new Dictionary<string, object>();
		_save["_nowStage"] = _stage;
		_save["_playerTotalGold"] = _data._playerTotalGold;
		_save["_playerTotalOrb"] = _data._playerTotalOrb;
		_save["_playerTotalDiamond"] = _data._playerTotalDiamond;
		_save["_maxValueItems"] = _data._maxValueItems;
		_save["_totSwordNum"] = _data._totSwordNum;
		_save["_totArmorNum"] = _data._totArmorNum;
		_save["_freeResetNumber"] = _data._freeResetNumber;
		_save["_resetItemNumber"] = _data._resetItemNumber;
		_save["_limitedLevel"] = _data._limitedLevel;
		_save["_adsResLevel"] = _data._adsResLevel;
		_save["_heroSkillLV"] = _data._heroSkillLV;
		_save["_heroHaveChk"] = _data._heroHaveChk;
		_save["_heroLV"] = _data._heroLV;
		_save["_heroAttackLV"] = _data._heroAttackLV;
		_save["_heroHelathLV"] = _data._heroHelathLV;
		_save["_heroAddAT"] = _data._heroAddAT;
		_save["_heroAddHP"] = _data._heroAddHP;
		_save["_tutorialChk"] = _data._tutorialChk;
		_save["_tutorialChkForReset"] = _data._tutorialChkForReset;
		_save["_itemRewardChk"] = _data._itemRewardChk;
		_save["_starterKit"] = _data._starterKit;
		// MiniJSON writes only dictionaries, lists, strings and primitives, so each item struct
		// has to go through WriteItems first.
		_save["_mySwordList"] = WriteItems(_data._mySwordList);
		_save["_myArmorList"] = WriteItems(_data._myArmorList);
		_save["_goldRateForAdsSave"] = _data._goldRateForAdsSave;
		_save["_damageRateForAdsSave"] = _data._damageRateForAdsSave;
		_save["_damageRateForAdsTimer"] = _data._damageRateForAdsTimer;
		_save["_bossTimerForAds"] = _data._bossTimerForAds;
		_save["_allbonusAt"] = _data._allbonusAt;
		_save["_allbonusHp"] = _data._allbonusHp;
		_save["_tickTimerForGold"] = _data._tickTimerForGold;
		_save["_lastPlayTime"] = _data._lastPlayTime;
		_save["_todayLog"] = _data._todayLog;
		_save["_todayNumLog"] = _data._todayNumLog;
		_save["_dailyRewardHave"] = _data._dailyRewardHave;

		string _text = Json.Serialize(_save);
		File.WriteAllText(path, _text);
		// PlayerPrefs.GetInt returns 0 for a key that was never set, so cloud saving stays off
		// until something stores 1. CreateDirectory does nothing if the folder already exists.
		if (PlayerPrefs.GetInt("UseCloud") == 1) {
			Directory.CreateDirectory(Path.GetDirectoryName(SocialMN.CloudPath));
			File.WriteAllText(SocialMN.CloudPath, _text);
		}
		_data._warningPass = false;
	}

	// A damaged file throws here; StartGameMN.ReadyToStart reports it.
	public void Load () {
		GameData _data = GameData.Instance;
		// With no file, this is a new player: stage 1, only hero 0 owned, no items, and every
		// other field at its GameData default.
		if (File.Exists(path)) {
			// Every key below is read with the dictionary indexer, so a file missing any one of
			// them throws KeyNotFoundException.
			Dictionary<string, object> _save = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(path));
			// The stage is held in _stage rather than written to GM straight away, because GM may
			// not exist yet; it is applied after the file is read.
			_stage = Convert.ToInt32(_save["_nowStage"]);
			_data._playerTotalGold = Convert.ToInt64(_save["_playerTotalGold"]);
			_data._playerTotalOrb = Convert.ToInt64(_save["_playerTotalOrb"]);
			_data._playerTotalDiamond = Convert.ToInt64(_save["_playerTotalDiamond"]);
			_data._maxValueItems = Convert.ToInt64(_save["_maxValueItems"]);
			_data._totSwordNum = Convert.ToInt32(_save["_totSwordNum"]);
			_data._totArmorNum = Convert.ToInt32(_save["_totArmorNum"]);
			_data._freeResetNumber = Convert.ToInt32(_save["_freeResetNumber"]);
			_data._resetItemNumber = Convert.ToInt32(_save["_resetItemNumber"]);
			ReadList(_data._limitedLevel, _save["_limitedLevel"]);
			ReadList(_data._adsResLevel, _save["_adsResLevel"]);
			ReadList(_data._heroSkillLV, _save["_heroSkillLV"]);
			ReadList(_data._heroHaveChk, _save["_heroHaveChk"]);
			ReadList(_data._heroLV, _save["_heroLV"]);
			ReadList(_data._heroAttackLV, _save["_heroAttackLV"]);
			ReadList(_data._heroHelathLV, _save["_heroHelathLV"]);
			ReadList(_data._heroAddAT, _save["_heroAddAT"]);
			ReadList(_data._heroAddHP, _save["_heroAddHP"]);
			ReadList(_data._tutorialChk, _save["_tutorialChk"]);
			ReadList(_data._tutorialChkForReset, _save["_tutorialChkForReset"]);
			// The saved list replaces the current one, so its length is whatever the file holds;
			// the padding below brings it up to the catalogue size.
			ReadList(_data._itemRewardChk, _save["_itemRewardChk"]);
			ReadList(_data._starterKit, _save["_starterKit"]);
			ReadItems(_data._mySwordList, _save["_mySwordList"]);
			ReadItems(_data._myArmorList, _save["_myArmorList"]);
			_data._goldRateForAdsSave = Convert.ToSingle(_save["_goldRateForAdsSave"]);
			_data._damageRateForAdsSave = Convert.ToSingle(_save["_damageRateForAdsSave"]);
			_data._damageRateForAdsTimer = Convert.ToSingle(_save["_damageRateForAdsTimer"]);
			_data._bossTimerForAds = Convert.ToSingle(_save["_bossTimerForAds"]);
			_data._allbonusAt = Convert.ToSingle(_save["_allbonusAt"]);
			_data._allbonusHp = Convert.ToSingle(_save["_allbonusHp"]);
			_data._tickTimerForGold = Convert.ToInt64(_save["_tickTimerForGold"]);
			_data._lastPlayTime = Convert.ToInt32(_save["_lastPlayTime"]);
			_data._todayLog = _save["_todayLog"] as string;
			_data._todayNumLog = Convert.ToInt32(_save["_todayNumLog"]);
			_data._dailyRewardHave = Convert.ToInt32(_save["_dailyRewardHave"]);
		}
		// Both paths end here, so a new player's heroes, buttons and items go through the same
		// steps as a loaded player's.
		if (_data._gmSt != null) {
			_data._gmSt._nowStage = _stage;
		}

		// Hero levels live on the heroes; GameData's lists follow them.
		foreach (player p in _data._startMN._heroPlayers) {
			// The hero lists are indexed by _myHeroNum, so each list needs an entry for every hero
			// number in use (seven by default).
			p._charLV = _data._heroLV[p._myHeroNum];
			p._charAtLV = _data._heroAttackLV[p._myHeroNum];
			p._charHpLV = _data._heroHelathLV[p._myHeroNum];
		}
		// Owned heroes as on purchase (UIButtonMN.BuyThisObjProcess): button unlocked, hero active.
		foreach (GameObject o in _heroUIList) {
			UIButtonMN b = o.GetComponent<UIButtonMN>();
			// Buttons already marked purchased are skipped; the others unlock only if the saved
			// ownership flag for their number is nonzero.
			if (!b._purchased && _data._heroHaveChk[b._num] != 0) {
				b.OpenLockUI();
				b._playerSt.gameObject.SetActive(true);
			}
		}

		if (_data._itmeMN != null) {
			// RewardItem indexes _itemRewardChk by catalogue index. For example, a save with 40
			// entries and a catalogue of 45 gets five 0 entries appended; a longer list is kept as
			// it is.
			while (_data._itemRewardChk.Count < _data._itmeMN._ItemSourceList.Count) {
				_data._itemRewardChk.Add(0);
			}
			// Weapons go under the attack grid with panel type 0 and armor under the health grid
			// with type 1, matching ItemManager.RewardItem.
			LoadItems(_data._mySwordList, _data._itmeMN._itemParentAT, 0);
			LoadItems(_data._myArmorList, _data._itmeMN._itemParentHP, 1);
			_data._itmeMN.SetItemSlots();
		}

		_data._startMN.LoadingDoneStart();
	}

	// Makes the item objects of one saved list and puts each worn item back on its hero.
	void LoadItems (List<GameData._myItem> _list, Transform _parent, int _type) {
		ItemSwordMN _swordMN = GameData.Instance._itmeMN._itemSwordMN;
		for (int i = 0; i < _list.Count; i++) {
			GameData._myItem m = _list[i];
			// m._num is the 0-based catalogue index, one less than the item's own _num.
			GameObject _obj = Instantiate(GameData.Instance._itmeMN._ItemSourceList[m._num]);
			_obj.transform.parent = _parent;
			ItemSwordItem it = _obj.GetComponent<ItemSwordItem>();
			// _order is set to the position in the list and not to the saved _order, because
			// SetOwner and resetItemAddStat use it as the index into this same list.
			it._lv = m._lv; it._at = m._at; it._hp = m._hp; it._order = i;
			it._addBA = m._addBA; it._addCR = m._addCR; it._addST = m._addST; it._addAAT = m._addAAT; it._addAS = m._addAS;
			it._addAR = m._addAR; it._addDF = m._addDF; it._addMF = m._addMF; it._addDG = m._addDG; it._addAHP = m._addAHP;
			// The value is recomputed from the level, not saved. For example, _cost 100 at level 3
			// gives 100*3² = 900; from level 30 it is also multiplied by the extra-stat factors.
			it.SetCostValue();
			foreach (player p in GameData.Instance._startMN._heroPlayers) {
				// An entry owned by nobody (99999) matches no hero number and stays unequipped.
				if (p._myHeroNum == m._myOwnerNum) {
					it._myOwer = p;
					// The panel is pointed at this item and its kind before LoadEquip is called
					// with the hero.
					_swordMN._type = _type;
					_swordMN._itemMN = it;
					_swordMN.LoadEquip(p, it);
				}
			}
		}
	}

	static List<object> WriteItems (List<GameData._myItem> _list) {
		List<object> _out = new List<object>();
		foreach (GameData._myItem m in _list) {
			_out.Add(new Dictionary<string, object> {
				{ "_lv", m._lv }, { "_at", m._at }, { "_hp", m._hp },
				{ "_addBA", m._addBA }, { "_addCR", m._addCR }, { "_addST", m._addST }, { "_addAAT", m._addAAT }, { "_addAS", m._addAS },
				{ "_addAR", m._addAR }, { "_addDF", m._addDF }, { "_addMF", m._addMF }, { "_addDG", m._addDG }, { "_addAHP", m._addAHP },
				{ "_order", m._order }, { "_myOwnerNum", m._myOwnerNum }, { "_num", m._num } });
		}
		return _out;
	}

	static void ReadItems (List<GameData._myItem> _list, object _from) {
		// Clearing first means calling Load again replaces the items and does not append
		// duplicates.
		_list.Clear();
		foreach (Dictionary<string, object> e in (List<object>)_from) {
			GameData._myItem m = new GameData._myItem();
			m._lv = Convert.ToInt32(e["_lv"]); m._at = Convert.ToSingle(e["_at"]); m._hp = Convert.ToSingle(e["_hp"]);
			m._addBA = Convert.ToSingle(e["_addBA"]); m._addCR = Convert.ToSingle(e["_addCR"]); m._addST = Convert.ToSingle(e["_addST"]);
			m._addAAT = Convert.ToSingle(e["_addAAT"]); m._addAS = Convert.ToSingle(e["_addAS"]); m._addAR = Convert.ToSingle(e["_addAR"]);
			m._addDF = Convert.ToSingle(e["_addDF"]); m._addMF = Convert.ToSingle(e["_addMF"]); m._addDG = Convert.ToSingle(e["_addDG"]);
			m._addAHP = Convert.ToSingle(e["_addAHP"]);
			m._order = Convert.ToInt32(e["_order"]); m._myOwnerNum = Convert.ToInt32(e["_myOwnerNum"]); m._num = Convert.ToInt32(e["_num"]);
			_list.Add(m);
		}
	}

	// Numbers come back as long or double; each becomes the list's own type.
	static void ReadList<T> (List<T> _list, object _from) {
		_list.Clear();
		foreach (object o in (List<object>)_from) {
			// Convert.ChangeType turns each parsed long or double into the list's type. For
			// example, a float 2 is written as "2", comes back as long 2, and becomes 2f in a
			// float list.
			_list.Add((T)Convert.ChangeType(o, typeof(T)));
		}
	}
}
