using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle's game manager: puts the owned heroes and the stage's enemies on the field, counts the
/// fallen on each side and goes on to the next stage, or plays the stage again.
/// The stage's units live under StageMN: its child 0 holds the normal enemies (used on every stage
/// that is not a boss stage), its child 1 one template per _bossStage entry, in the same order. A
/// boss stage clones its template; a story scene (EventManager) active in the clone holds the
/// battle until it ends in StageStart.
/// </summary>
public class GM : MonoBehaviour {

	public enum GameMode2 { Norml }

	public GameMode2 _gameMode;
	public UIManager _uiMN;
	public MenuSwitcher _menuMN;
	public CameraManager _camMN;
	public SoundManager _soundMN;
	public CoinManager _coinMN;
	public WeaponListManager _weaponListMN;
	public StageMN _stageMN;
	public GMMapMN _gmMapMN;
	public TweenPosition _camTween;
	// Units keep these lists as their _targetList, so they are only ever cleared and refilled.
	public List<GameObject> _playerList = new List<GameObject>();
	public List<GameObject> _enemyList = new List<GameObject>();
	public int _nowStage = 1;
	public int _nowEnemyScore;
	public float _gameSkipSpeed = 1f;
	public bool _gamePuase = true;
	public bool _targetChk;
	public bool _goldAvrChk;
	public GameObject _goldPopUp;
	public UILabel _goldPopUpText;
	public GameObject _fireRainForHero;
	public player _bossPlayer;
	// Idle mode (the bottom banner and its gold bonus) starts after this many seconds of play without a touch.
	public ClickTargetChange _clickMN;
	public float _idleTimeLim = 30f;

	// 1 = stage won, 2 = stage lost. GameOver runs on the next frame, after the unit that died has
	// been put away by its own SetDie.
	int _overChk;
	bool _moving;
	float _bossTime;
	bool _noticeAsked;
	GameObject _bossObj;
	Dictionary<player, Vector3> _startPos = new Dictionary<player, Vector3>();

	void Awake() {
		GameData.Instance._gmSt = this;
	}

	void Update() {
		if (_gamePuase) {
			return;
		}
		// The server's notices once play has begun (Start on the start screen would resume time under one).
		if (!_noticeAsked) {
			_noticeAsked = true;
			CallNotifi();
		}
		// ClickTargetChange zeroes _timer at every touch and ends idle mode at the first one.
		_clickMN._timer += Time.deltaTime;
		if (!_clickMN._showBottomView && _clickMN._timer >= _idleTimeLim) {
			_clickMN._showBottomView = true;
			GameData.Instance._admobMN.ShowBottomBanner();
		}
		// A story zoom lets go of the camera once it has played.
		if (_camMN._chk) {
			_camMN._reposition = true;
		}
		if (_overChk != 0) {
			GameOver(_overChk == 1);
			return;
		}
		// Units a new stage shows or hides in its first frames are counted when the map stops.
		if (_moving && !_gmMapMN._move) {
			_moving = false;
			SetEnemyPool();
			// The map has stopped (units stand idle while it moves): both sides set off.
			foreach (GameObject o in _playerList) o.GetComponent<player>()._playerState = player.PlayerState.walk;
			foreach (GameObject o in _enemyList) o.GetComponent<player>()._playerState = player.PlayerState.walk;
		}
		// _timerForBossLim is the time the boss has left; BossAttackMN's ad adds to it.
		if (_stageMN._bossLive && _targetChk && !_gmMapMN._move) {
			_stageMN._timerForBossLim -= Time.deltaTime;
			if (_stageMN._timerForBossLim <= 0) {
				_nowStage--;
				GameOver(false);
			}
		}
	}

	/// <summary>
	/// After the save is loaded: the owned heroes, the pools, stage 1 ready to play (later stages start
	/// from StartGameMN.LoginGift through GameOver), the labels and the idle-mode banner (hidden). Time stays as StartGameMN holds it.
	/// </summary>
	public void SetStartGame() {
		_gamePuase = true;
		_bossTime = _stageMN._timerForBossLim;
		foreach (player h in GameData.Instance._startMN._heroPlayers) {
			_startPos[h] = h.transform.position;
		}
		Transform pool = _stageMN.transform.GetChild(0);
		for (int i = 0; i < pool.childCount; i++) {
			player p = pool.GetChild(i).GetComponent<player>();
			_startPos[p] = p.transform.position;
			p.gameObject.SetActive(false);
		}
		SetPlayerStage();
		if (_nowStage == 1) {
			SetEnemyStage();
		}
		SetPlayerPool();
		SetEnemyPool();
		ShowStage();
		_uiMN._UILabelList[3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
		_uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
		_uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
		GameData.Instance._admobMN.InitialAdmobBottom();
	}

	/// <summary>
	/// Won: the next stage (the stage number goes up at once). Lost: this stage again. Heroes are
	/// revived at their places, the stage's enemies set up and the map moves in.
	/// </summary>
	public void GameOver(bool _chk) {
		_overChk = 0;
		if (_chk) {
			_nowStage++;
		}
		SetPlayerStage();
		SetEnemyStage();
		SetPlayerPool();
		ShowStage();
		_gmMapMN._move = true;
		_moving = true;
		if (_chk) {
			GameData.Instance._serialData.Save();
		}
	}

	/// <summary>A fallen unit: the last hero loses the stage, the last enemy wins it.</summary>
	public void UnityCountDown(bool _player) {
		if (_player) {
			foreach (GameObject o in _playerList) {
				player p = o.GetComponent<player>();
				if (p._skillDummy && o.activeInHierarchy && !p._dieChk) {
					return;
				}
			}
			_overChk = 2;
		}
		else {
			_nowEnemyScore--;
			if (GameData.Instance._nowBoss != null && GameData.Instance._nowBoss._dieChk) {
				_stageMN._bossLive = false;
			}
			if (_nowEnemyScore <= 0) {
				_stageMN._bossLive = false;
				_overChk = 1;
			}
		}
	}

	/// <summary>The story scene is over: the battle begins and time runs again.</summary>
	public void StageStart() {
		_camMN._first = true;
		Time.timeScale = _gameSkipSpeed;
		_targetChk = true;
	}

	/// <summary>Every active enemy unit of the stage; the score counts the living ones.</summary>
	public void SetEnemyPool() {
		_enemyList.Clear();
		Collect(_stageMN.transform, "Enemy", _enemyList);
		_nowEnemyScore = 0;
		foreach (GameObject o in _enemyList) {
			if (!o.GetComponent<player>()._dieChk) {
				_nowEnemyScore++;
			}
		}
	}

	/// <summary>The owned heroes, their clones on the field and any hero-side unit of the stage.</summary>
	public void SetPlayerPool() {
		_playerList.Clear();
		foreach (player h in GameData.Instance._startMN._heroPlayers) {
			if (GameData.Instance._heroHaveChk[h._myHeroNum] != 0) {
				_playerList.Add(h.gameObject);
			}
			if (h._dummy1 != null && h._dummy1.activeInHierarchy) {
				_playerList.Add(h._dummy1);
			}
			if (h._dummy2 != null && h._dummy2.activeInHierarchy) {
				_playerList.Add(h._dummy2);
			}
		}
		Collect(_stageMN.transform, "Player", _playerList);
	}

	/// <summary>Owned heroes stand revived at their start places, the others are off the field.</summary>
	public void SetPlayerStage() {
		foreach (player h in GameData.Instance._startMN._heroPlayers) {
			bool own = GameData.Instance._heroHaveChk[h._myHeroNum] != 0;
			h.gameObject.SetActive(own);
			if (own) {
				ResetUnit(h);
			}
			if (h._dummy1 != null) {
				h._dummy1.SetActive(false);
			}
			if (h._dummy2 != null) {
				h._dummy2.SetActive(false);
			}
		}
	}

	/// <summary>Asks the notice manager for the server's notices.</summary>
	public void CallNotifi() {
		StartCoroutine(GameData.Instance._noticeMN.GetNotification());
	}

	// The enemies of _nowStage at their level: the normal ones, or the clone of the stage's boss.
	void SetEnemyStage() {
		if (_bossObj != null) {
			_bossObj.SetActive(false);
			Destroy(_bossObj);
		}
		int boss = _stageMN._bossStage.IndexOf(_nowStage);
		Transform pool = _stageMN.transform.GetChild(0);
		for (int i = 0; i < pool.childCount; i++) {
			player p = pool.GetChild(i).GetComponent<player>();
			p.gameObject.SetActive(boss < 0);
			if (boss < 0) {
				p._charLV = _nowStage;
				ResetUnit(p);
			}
		}
		_targetChk = true;
		_stageMN._bossLive = boss >= 0;
		if (boss >= 0) {
			_stageMN._bossNum = boss;
			_stageMN._timerForBossLim = _bossTime;
			Transform t = _stageMN.transform.GetChild(1).GetChild(boss);
			_bossObj = Instantiate(t.gameObject);
			_bossObj.transform.parent = _stageMN.transform;
			_bossObj.transform.localScale = t.localScale;
			_bossObj.transform.position = t.position;
			_bossObj.SetActive(true);
			GameData.Instance._nowBoss = null;
			SetBossUnits(_bossObj.transform);
			if (GameData.Instance._bossAttackMN != null) {
				GameData.Instance._bossAttackMN.ShowSkillIcon();
			}
		}
		SetEnemyPool();
	}

	// Units of a boss clone get the stage's level; the unit marked _eventBoss (else the first) is the
	// boss. A story scene in it holds the battle.
	void SetBossUnits(Transform t) {
		player p = t.GetComponent<player>();
		if (p != null) {
			p._charLV = _nowStage;
			if (GameData.Instance._nowBoss == null || p._eventBoss) {
				GameData.Instance._nowBoss = p;
			}
		}
		if (t.GetComponent<EventManager>() != null && t.gameObject.activeInHierarchy) {
			_targetChk = false;
		}
		for (int i = 0; i < t.childCount; i++) {
			SetBossUnits(t.GetChild(i));
		}
	}

	void ResetUnit(player p) {
		Vector3 pos;
		if (_startPos.TryGetValue(p, out pos)) {
			p._iniPos = pos;
		}
		p.ResetHero(true);
	}

	// Active units with the tag under t (inactive branches are skipped).
	void Collect(Transform t, string tag, List<GameObject> list) {
		if (!t.gameObject.activeInHierarchy) {
			return;
		}
		if (t.CompareTag(tag) && t.GetComponent<player>() != null) {
			list.Add(t.gameObject);
		}
		for (int i = 0; i < t.childCount; i++) {
			Collect(t.GetChild(i), tag, list);
		}
	}

	void ShowStage() {
		_uiMN._UILabelList[0].text = _nowStage.ToString();
	}
}
