using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's shared state: the managers register here, and the player's progress that SerialData
/// saves lives here. Created on first use, before any Awake reaches it.
/// </summary>
public class GameData {

	private static GameData _instance;

	public static GameData Instance {
		get {
			if (_instance == null) {
				_instance = new GameData();
			}
			return _instance;
		}
	}

	// One saved item of the inventory; _num is the catalogue index (the item's _num - 1), 99999
	// in _myOwnerNum means nobody wears it.
	public struct _myItem {
		public int _lv;
		public float _at;
		public float _hp;
		public float _addBA, _addCR, _addST, _addAAT, _addAS, _addAR, _addDF, _addMF, _addDG, _addAHP;
		public int _order;
		public int _myOwnerNum;
		public int _num;
	}

	// One row of the server's unit table.
	public class UnitData {
		public int _number;
		public string _name;
		public string _class;
		public float _hp, _at, _as, _ar, _mv, _cr, _ba, _st, _dg;
		public float _ect1, _ect2, _ect3, _ect4, _ect5, _ect6;
	}

	// managers
	public GM _gmSt;
	public UIManager _uiMN;
	public ItemManager _itmeMN;
	public SerialData _serialData;
	public player _nowSelected;
	public player _nowBoss;
	public StartGameMN _startMN;
	public RewardMN _rewardMN;
	public ToxinRnDSkill _toxinRnDSkillMN;
	public TnkADMN _tnkAdMN;
	public AdmobMN _admobMN;
	public UIUnitInfo _uiUnitInfoMN;
	public SocialMN _socialMN;
	public PurchaseManager _purchaseMN;
	public BossAttackMN _bossAttackMN;
	public FacebookMN _facebookMN;
	public NoticeManager _noticeMN;
	public MenuSwitcher _menuMN;
	public OpenItemBox _openBoxMN;
	public OfferWall _offerWallMN;
	public SoundManager _soundMN;
	public UserData _userData;
	public ItemSwordMN _itemSwordMn;
	public AudioSource _audio;

	// currencies and counters
	public long _playerTotalGold;
	public long _playerTotalOrb;
	public long _playerTotalDiamond;
	public int _offerDiamond;
	public long _maxValueItems;
	public int _totSwordNum;
	public int _totArmorNum;
	public int _freeResetNumber;
	public int _resetItemNumber;
	public int _reccomendationNum;
	public int _avarageGold;

	// research, heroes (index = hero number 0..6), tutorials, rewards
	public List<int> _limitedLevel;
	public List<int> _adsResLevel;
	public List<int> _heroSkillLV;
	public List<int> _heroHaveChk;
	public List<int> _heroLV;
	public List<int> _heroAttackLV;
	public List<int> _heroHelathLV;
	public List<float> _heroAddAT;
	public List<float> _heroAddHP;
	public List<int> _tutorialChk;
	public List<int> _tutorialChkForReset;
	public List<int> _itemRewardChk;
	public List<int> _starterKit;
	public List<_myItem> _mySwordList;
	public List<_myItem> _myArmorList;
	public Dictionary<int, UnitData> _unitInfoList;

	// rates from the server
	public float _goldR, _diaR, _orbR, _s_orbR, _s_goldR, _a_orbR, _f_goldR, _st_goldR, _st_ortB, _st_diaR;
	public float _ect1R, _ect2R, _ect3R;
	public float _gameVersion;
	public bool _appReview;

	// ad boosts and bonuses (the research values start at their level 0 values)
	public float _goldRateForAds, _goldRateForAdsSave = 1f, _goldRateForAdsTimer = 10f;
	public float _damageRateForAds, _damageRateForAdsSave = 0.2f, _damageRateForAdsTimer = 10f;
	public float _bossTimerForAds = 2f;
	public float _idleGoldBonus = 1f;
	public float _allbonusAt;
	public float _allbonusHp;
	public float _itemSellPrice = 0.5f;
	public float _eventSkipSpeed = 2f; // seconds per story line

	// account, daily and offline
	public bool _starterChk;
	public bool _warningPass;
	public bool _socialLogin;
	public string _userNo;
	public string serverUrl;
	public long _tickTimerForGold;
	public int _serverCurrentTime;
	public int _lastPlayTime;
	public string _todayLog;
	public int _todayNumLog;
	public int _dailyRewardHave;

	// _itemRewardChk gets one entry per catalogue item when SerialData.Load finds the ItemManager.
	public GameData() {
		_limitedLevel = new List<int>(new int[10]);
		_adsResLevel = new List<int>(new int[4]);
		_heroSkillLV = new List<int> { 1, 1, 1, 1, 1, 1, 1 };
		_heroHaveChk = new List<int> { 1, 0, 0, 0, 0, 0, 0 };
		_heroLV = new List<int> { 1, 1, 1, 1, 1, 1, 1 };
		_heroAttackLV = new List<int> { 1, 1, 1, 1, 1, 1, 1 };
		_heroHelathLV = new List<int> { 1, 1, 1, 1, 1, 1, 1 };
		_heroAddAT = new List<float>(new float[7]);
		_heroAddHP = new List<float>(new float[7]);
		_tutorialChk = new List<int>(new int[17]);
		_tutorialChkForReset = new List<int>(new int[6]);
		_itemRewardChk = new List<int>();
		_starterKit = new List<int>(new int[4]);
		_mySwordList = new List<_myItem>();
		_myArmorList = new List<_myItem>();
		_unitInfoList = new Dictionary<int, UnitData>();
	}
}
