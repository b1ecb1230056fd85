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
		GameData d = GameData.Instance;
		if (d._gmSt != null) {
			_stage = d._gmSt._nowStage;
		}
		Dictionary<string, object> s = new Dictionary<string, object>();
		s["_nowStage"] = _stage;
		s["_playerTotalGold"] = d._playerTotalGold;
		s["_playerTotalOrb"] = d._playerTotalOrb;
		s["_playerTotalDiamond"] = d._playerTotalDiamond;
		s["_maxValueItems"] = d._maxValueItems;
		s["_totSwordNum"] = d._totSwordNum;
		s["_totArmorNum"] = d._totArmorNum;
		s["_freeResetNumber"] = d._freeResetNumber;
		s["_resetItemNumber"] = d._resetItemNumber;
		s["_limitedLevel"] = d._limitedLevel;
		s["_adsResLevel"] = d._adsResLevel;
		s["_heroSkillLV"] = d._heroSkillLV;
		s["_heroHaveChk"] = d._heroHaveChk;
		s["_heroLV"] = d._heroLV;
		s["_heroAttackLV"] = d._heroAttackLV;
		s["_heroHelathLV"] = d._heroHelathLV;
		s["_heroAddAT"] = d._heroAddAT;
		s["_heroAddHP"] = d._heroAddHP;
		s["_tutorialChk"] = d._tutorialChk;
		s["_tutorialChkForReset"] = d._tutorialChkForReset;
		s["_itemRewardChk"] = d._itemRewardChk;
		s["_starterKit"] = d._starterKit;
		s["_mySwordList"] = WriteItems(d._mySwordList);
		s["_myArmorList"] = WriteItems(d._myArmorList);
		s["_goldRateForAdsSave"] = d._goldRateForAdsSave;
		s["_damageRateForAdsSave"] = d._damageRateForAdsSave;
		s["_damageRateForAdsTimer"] = d._damageRateForAdsTimer;
		s["_bossTimerForAds"] = d._bossTimerForAds;
		s["_allbonusAt"] = d._allbonusAt;
		s["_allbonusHp"] = d._allbonusHp;
		s["_tickTimerForGold"] = d._tickTimerForGold;
		s["_lastPlayTime"] = d._lastPlayTime;
		s["_todayLog"] = d._todayLog;
		s["_todayNumLog"] = d._todayNumLog;
		s["_dailyRewardHave"] = d._dailyRewardHave;

		string _text = Json.Serialize(s);
		File.WriteAllText(path, _text);
		if (PlayerPrefs.GetInt("UseCloud") == 1) {
			Directory.CreateDirectory(Path.GetDirectoryName(SocialMN.CloudPath));
			File.WriteAllText(SocialMN.CloudPath, _text);
		}
		d._warningPass = false;
	}

	// A damaged file throws here; StartGameMN.ReadyToStart reports it.
	public void Load () {
		GameData d = GameData.Instance;
		if (File.Exists(path)) {
			Dictionary<string, object> s = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(path));
			_stage = Convert.ToInt32(s["_nowStage"]);
			d._playerTotalGold = Convert.ToInt64(s["_playerTotalGold"]);
			d._playerTotalOrb = Convert.ToInt64(s["_playerTotalOrb"]);
			d._playerTotalDiamond = Convert.ToInt64(s["_playerTotalDiamond"]);
			d._maxValueItems = Convert.ToInt64(s["_maxValueItems"]);
			d._totSwordNum = Convert.ToInt32(s["_totSwordNum"]);
			d._totArmorNum = Convert.ToInt32(s["_totArmorNum"]);
			d._freeResetNumber = Convert.ToInt32(s["_freeResetNumber"]);
			d._resetItemNumber = Convert.ToInt32(s["_resetItemNumber"]);
			ReadList(d._limitedLevel, s["_limitedLevel"]);
			ReadList(d._adsResLevel, s["_adsResLevel"]);
			ReadList(d._heroSkillLV, s["_heroSkillLV"]);
			ReadList(d._heroHaveChk, s["_heroHaveChk"]);
			ReadList(d._heroLV, s["_heroLV"]);
			ReadList(d._heroAttackLV, s["_heroAttackLV"]);
			ReadList(d._heroHelathLV, s["_heroHelathLV"]);
			ReadList(d._heroAddAT, s["_heroAddAT"]);
			ReadList(d._heroAddHP, s["_heroAddHP"]);
			ReadList(d._tutorialChk, s["_tutorialChk"]);
			ReadList(d._tutorialChkForReset, s["_tutorialChkForReset"]);
			ReadList(d._itemRewardChk, s["_itemRewardChk"]);
			ReadList(d._starterKit, s["_starterKit"]);
			ReadItems(d._mySwordList, s["_mySwordList"]);
			ReadItems(d._myArmorList, s["_myArmorList"]);
			d._goldRateForAdsSave = Convert.ToSingle(s["_goldRateForAdsSave"]);
			d._damageRateForAdsSave = Convert.ToSingle(s["_damageRateForAdsSave"]);
			d._damageRateForAdsTimer = Convert.ToSingle(s["_damageRateForAdsTimer"]);
			d._bossTimerForAds = Convert.ToSingle(s["_bossTimerForAds"]);
			d._allbonusAt = Convert.ToSingle(s["_allbonusAt"]);
			d._allbonusHp = Convert.ToSingle(s["_allbonusHp"]);
			d._tickTimerForGold = Convert.ToInt64(s["_tickTimerForGold"]);
			d._lastPlayTime = Convert.ToInt32(s["_lastPlayTime"]);
			d._todayLog = s["_todayLog"] as string;
			d._todayNumLog = Convert.ToInt32(s["_todayNumLog"]);
			d._dailyRewardHave = Convert.ToInt32(s["_dailyRewardHave"]);
		}
		if (d._gmSt != null) {
			d._gmSt._nowStage = _stage;
		}

		// Hero levels live on the heroes; GameData's lists follow them.
		foreach (player p in d._startMN._heroPlayers) {
			p._charLV = d._heroLV[p._myHeroNum];
			p._charAtLV = d._heroAttackLV[p._myHeroNum];
			p._charHpLV = d._heroHelathLV[p._myHeroNum];
		}
		// Owned heroes as on purchase (UIButtonMN.BuyThisObjProcess): button unlocked, hero active.
		foreach (GameObject o in _heroUIList) {
			UIButtonMN b = o.GetComponent<UIButtonMN>();
			if (!b._purchased && d._heroHaveChk[b._num] != 0) {
				b.OpenLockUI();
				b._playerSt.gameObject.SetActive(true);
			}
		}

		if (d._itmeMN != null) {
			while (d._itemRewardChk.Count < d._itmeMN._ItemSourceList.Count) {
				d._itemRewardChk.Add(0);
			}
			LoadItems(d._mySwordList, d._itmeMN._itemParentAT, 0);
			LoadItems(d._myArmorList, d._itmeMN._itemParentHP, 1);
			d._itmeMN.SetItemSlots();
		}

		d._startMN.LoadingDoneStart();
	}

	// Makes the item objects of one saved list and puts each worn item back on its hero.
	void LoadItems (List<GameData._myItem> _list, Transform _parent, int _type) {
		ItemSwordMN _swordMN = GameData.Instance._itmeMN._itemSwordMN;
		for (int i = 0; i < _list.Count; i++) {
			GameData._myItem m = _list[i];
			GameObject _obj = Instantiate(GameData.Instance._itmeMN._ItemSourceList[m._num]);
			_obj.transform.parent = _parent;
			ItemSwordItem it = _obj.GetComponent<ItemSwordItem>();
			it._lv = m._lv; it._at = m._at; it._hp = m._hp; it._order = i;
			it._addBA = m._addBA; it._addCR = m._addCR; it._addST = m._addST; it._addAAT = m._addAAT; it._addAS = m._addAS;
			it._addAR = m._addAR; it._addDF = m._addDF; it._addMF = m._addMF; it._addDG = m._addDG; it._addAHP = m._addAHP;
			it.SetCostValue();
			foreach (player p in GameData.Instance._startMN._heroPlayers) {
				if (p._myHeroNum == m._myOwnerNum) {
					it._myOwer = p;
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
			_list.Add((T)Convert.ChangeType(o, typeof(T)));
		}
	}
}
