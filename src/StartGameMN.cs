/*
 * Drives the title screen's startup and account flow, and bridges it into play. Start sets frame
 * options, then chains GetUnitInfo, GetRateInfo and NickNameChk; the social manager's check then
 * leads to NickNameChk2, and from there GetUserInfo registers or loads the server account before
 * ReadyToStart loads local save data. StartGame fetches network time, updates the seven-day daily
 * reward counter and calls LoginGift, which unpauses play and offers gold for time away. The rest
 * handles coupons, a queue of server-sent rewards, referrals, language choice, a frame-rate option
 * and error logging. Nearly every step writes to the shared GameData singleton, and most requests
 * go through RequestServer, whose error branch quits the app.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using MiniJSON;

using System;

using System.Text;

public class StartGameMN : MonoBehaviour {
	
	/// <summary>
	/// Shown on the title label in Awake, and parsed as an invariant-culture float in GetRateInfo
	/// to compare with the server's version number.
	/// </summary>
	public string GameVersion;
	
	public UILabel _gameVerUI;
	
	public TweenPosition _tween;
	
	/// <summary>
	/// While true, Update sets timeScale to 0 on every frame, so the scene stays paused until
	/// LoginGift clears it.
	/// </summary>
	public bool _use = true;
	
	public List<player> _heroPlayers = new List<player>();

	public UILabel _loadingMSG, _userNickName, _userCode;

	public GameObject _startBTN;

	public string path;

	/// <summary>
	/// Address of the unit stats JSON that GetUnitInfo fetches first.
	/// </summary>
	public string _sendURL;
	/// <summary>
	/// Base address for the device, user, coupon, reward, referral and log routes that are built
	/// with string.Format.
	/// </summary>
	public string _mainURL;
	/// <summary>
	/// Address of the rate table that GetRateInfo reads after the unit stats.
	/// </summary>
	public string _GameDataURL;
	/// <summary>
	/// Base address for save file uploads in UploadFile.
	/// </summary>
	public string _fileUrl;

	/// <summary>
	/// Server account index; together with _userNo it forms the path of every per-user request. It
	/// stays 0 until GetUserInfo or CallbackAddUser fills it.
	/// </summary>
	public int _index;
	public int _result;

	public string _userNo;

	public GameObject _makeNickname;
	public GameObject _makePopUP;
	public GameObject _makeING;
	public UILabel _makeMSG;
	/// <summary>
	/// Set true whenever the nickname panel is shown for a new account, and set false once
	/// CallbackAddUser succeeds.
	/// </summary>
	public bool _nowNameMakeChk;

	public UILabel _nowSeletedLanugauge;
	public GameObject _popUpLanguage;

	// dailyReward

	public GameObject DailyRewardObj;
	public UILabel _rewardDay;
	public List<GameObject> _dailyRewardCoverList = new List<GameObject>();

	/// <summary>
	/// Short input lock started by GameStartDelay: Update counts _moveStopTimer up to
	/// _moveStopTimerLim and then clears the flag.
	/// </summary>
	public bool _moveStop;
	public float _moveStopTimer, _moveStopTimerLim;

	/// <summary>
	/// Offline gold computed in LoginGift and held until CloseGoldPopUp adds it to the player's
	/// total.
	/// </summary>
	long _averageGoldAdd;

	/// <summary>
	/// Set by LoadingDoneStart; it makes ReadyToStart skip a second Load and lets CloseManagerGame
	/// save on quit.
	/// </summary>
	public bool _loadingDone = false;

	/// <summary>
	/// Login case picked by NickNameChk: 0 means no stored userNo, 1 means cloud declined (UseCloud
	/// 2), 2 means userNo with no cloud choice, 3 means cloud in use (UseCloud 1). NickNameChk2
	/// branches on it.
	/// </summary>
	public int _socialType;
	/// <summary>
	/// Social sign-in result read by NickNameChk2 and SwitchSocialData; nothing in this class sets
	/// it.
	/// </summary>
	public bool _socialAuth;

	public UIInput _inputText;
	public string _nickname;
	public GameObject _socialPopObj;
	public GameObject _socialWarning;

	public UIInput _couponInput;

	public GameObject _openMssageBox;

	public int _postDoneIndex;

	/// <summary>
	/// Parent of the reward entries; its child count drives the _rewardNumber badge here and in
	/// Update.
	/// </summary>
	public Transform _rewardMsgPool;

	public GameObject _rewardPrefab;

	public GameObject _rewardNumber;

	//spec Option

	public int SpecOption;
	public GameObject _gameQuality;
	public UILabel _valueText;

	//recommand
	public UIInput _reccomandInput;
	public GameObject _reccomendObj, _reccomendObjDone;
	public UILabel _reccomadationLabel;
	/// <summary>
	/// Name of the player who referred this account, as last reported by GetUserInfo; empty when
	/// there is none.
	/// </summary>
	public string _reccomendID;
	public int _reccomendNum;
	public UILabel _reccomendedNum;
	public UILabel _reccomendationLabel;
	
	
	/// <summary>
	/// Runs before Start, so GameData._startMN is set before any other script reaches it through
	/// GameData.
	/// </summary>
	void Awake () {
		_loadingDone = false;
		GameData.Instance._startMN = this;
		_gameVerUI.text = GameVersion;
		// 언어 설정.
		if (PlayerPrefs.GetInt("language") != 1) {
			AutoSetLanguage();
		}

		Debug.Log(PlayerPrefs.GetString("UUID").ToString());
		// The device id is stored once and then reused; every device, user and nickname request
		// uses this stored value and does not read the hardware id again.
		if (PlayerPrefs.GetString("UUID").ToString() == string.Empty) {
			string _uuidText = string.Empty;
			_uuidText = SystemInfo.deviceUniqueIdentifier;
			Debug.Log("UUID: " + _uuidText);
			PlayerPrefs.SetString("UUID", _uuidText);
		}
	}

	//Language

	//Open Language
	public void OpenLanguage() {
		_popUpLanguage.SetActive(true);
		Time.timeScale = 0f;
	}
	//Close Languange.
	public void CloseLanguage() {
		_popUpLanguage.SetActive(false);
		Time.timeScale = 1f;
	}
	//Auto SetLanguage
	public void AutoSetLanguage() {
		if (Application.systemLanguage == SystemLanguage.Korean) {
			Localization.language = "Korean";
		}
		else if (Application.systemLanguage == SystemLanguage.Japanese) {
			Localization.language = "Japanese";
		}
		else if (Application.systemLanguage == SystemLanguage.Portuguese) {
			Localization.language = "Portuguese";
		}
		else if (Application.systemLanguage == SystemLanguage.French) {
			Localization.language = "French";
		}
		else if (Application.systemLanguage == SystemLanguage.Spanish) {
			Localization.language = "Portuguese";
		}
		else if (Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			Localization.language = "ChineseSimplified";
		}
		else if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			Localization.language = "ChineseTraditional";
		}
		else if (Application.systemLanguage == SystemLanguage.German) {
			Localization.language = "German";
		}
		else if (Application.systemLanguage == SystemLanguage.Italian) {
			Localization.language = "Italian";
		}
		else {
			Localization.language = "English";
		}

		_nowSeletedLanugauge.text = Localization.language;
		PlayerPrefs.SetInt("language" , 0);
	}
	//English
	public void LanguagEnglish() {
		Localization.language = "English";
		PlayerPrefs.SetInt("language" , 1);
		_nowSeletedLanugauge.text = "English";
	}
		//Korean
	public void LanguagKorean() {
		Localization.language = "Korean";
		PlayerPrefs.SetInt("language" , 1);
		_nowSeletedLanugauge.text = "한국어";
	}
	//Japanese
	public void LanguagJapaness() {
		Localization.language = "Japanese";
		PlayerPrefs.SetInt("language" , 1);
		_nowSeletedLanugauge.text = "日本語";
	}
	//ChineseSimplified
	public void LanguagChineseSimplified() {
		Localization.language = "ChineseSimplified";
		PlayerPrefs.SetInt("language" , 1);
		_nowSeletedLanugauge.text = "简体中文";
	}
	//ChineseTraditional
	public void LanguagChineseTraditional() {
		Localization.language = "ChineseTraditional";
		PlayerPrefs.SetInt("language" , 1);
		_nowSeletedLanugauge.text = "中国传统的";
	}
	//Portuguese
	public void LanguagPortuguese() {
		Localization.language = "Portuguese";
		PlayerPrefs.SetInt("language" , 1);
		_nowSeletedLanugauge.text = "português";
	}
	//French
	public void LanguagFrench() {
		Localization.language = "French";
		PlayerPrefs.SetInt("language" , 1);
		_nowSeletedLanugauge.text = "français";
	}
	//German
	public void LanguagGerman() {
		Localization.language = "German";
		PlayerPrefs.SetInt("language" , 1);
		_nowSeletedLanugauge.text = "Deutsch";
	}
	//Italian
	public void LanguagItalian() {
		Localization.language = "Italian";
		PlayerPrefs.SetInt("language" , 1);
		_nowSeletedLanugauge.text = "italiano";
	}



	// Use this for initialization
	void Start () {
		// GetInt returns 0 when the key is missing, so a first launch starts in the uncapped mode.
		SpecOption = PlayerPrefs.GetInt("SetOption");

		SetFrameValue();

		_loadingMSG.text = "loading start...";

		// First link of the loading chain; each later step starts only when the step before it
		// succeeds.
		StartCoroutine(GetUnitInfo());
	}

	public void StartDailyReward() {
		// StartCoroutine runs GetPublicTime at once up to its first yield, so only errors raised
		// before the request yields reach this catch.
		try {
			StartCoroutine(GetPublicTime());
		}
		catch(Exception ex) {
			Debug.Log(ex.ToString());
		}
	}

	/// <summary>
	/// Shows the reward panel for the current day of the seven-day cycle and pauses the game.
	/// GetDiamond closes the panel.
	/// </summary>
	public void CheckDailyReward() {

		//init Day check
		int _chkDay = GameData.Instance._todayNumLog;

		// Only the cover at index day minus one is hidden; for day 3, cover 2 is off and all the
		// others are on.
		for (int i = 0 ; i < _dailyRewardCoverList.Count ; i++) {
			if ((_chkDay - 1) == i) {
				_dailyRewardCoverList[i].SetActive(false);		
			}
			else {
				_dailyRewardCoverList[i].SetActive(true);
			}
		}

		_rewardDay.text = string.Format("{0} {1}", GameData.Instance._todayNumLog, Localization.Get("GAMEMSG_TXT157"));

		DailyRewardObj.SetActive(true);
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Pays out by cycle day: days 1 to 5 give 1 diamond, day 6 gives 2 and day 7 gives 3; any
	/// other value gives 0. It then clears the pending flag and resumes the game.
	/// </summary>
	public void GetDiamond() {
		//GetRewardDiamond
		
		int _getDiamond = 0;
		int _dayChk = GameData.Instance._todayNumLog;

		if (_dayChk < 6) {
			_getDiamond = 1;
		}
		else if (_dayChk < 7) {
			_getDiamond = 2;
		}
		else if (_dayChk == 7) {
			_getDiamond = 3;
		}

		GameData.Instance._playerTotalDiamond += _getDiamond;
		GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
		GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;

		GameData.Instance._uiMN.SetMSG(string.Format(Localization.Get("GAMEMSG_TXT8"), _getDiamond));

		GameData.Instance._dailyRewardHave = 0;

		Time.timeScale = 1f;

		DailyRewardObj.SetActive(false);
	}

	/// <summary>
	/// Fetches UTC time from a public web service, stores it as whole seconds, advances the daily
	/// counter when the day of the month has changed, and then calls LoginGift.
	/// </summary>
	public IEnumerator GetPublicTime() {
		string url = "http://www.timeapi.org/utc/now";

		WWW www = new WWW(url);

		yield return www;

		if (www.error == null) {

			string _tmpText = www.text;

			Debug.Log("GetPublicTime " + _tmpText);

			DateTime enteredDate = DateTime.Parse(_tmpText);

			// Seconds since 2000, so an offline time across midnight or over days counts in full.
			TimeSpan enterTimeSpan = enteredDate.ToUniversalTime() - new DateTime(2000, 1, 1);

			Debug.Log("GetPublicTimeDateTime " +  enterTimeSpan.TotalSeconds);


			double dateToLong = enterTimeSpan.TotalSeconds;
			// Convert.ToInt32 rounds the double to the nearest whole second; LoginGift subtracts
			// the offline gap in these units.
			GameData.Instance._serverCurrentTime = Convert.ToInt32(dateToLong);

			Debug.Log("GetPublicTimeLong " +  dateToLong);
			Debug.Log("ServerLongTime " + GameData.Instance._serverCurrentTime);
			

			//todayCheck
			string[] _dateAndTime = (_tmpText.Split('T'));

			string[] _dateParts = _dateAndTime[0].Split('-');

			if (_dateParts.Length > 0) {
				string _tmpToday = _dateParts[2].ToString();
				Debug.Log(_tmpToday);
				// Only equality with the last stored day is checked, so any change of day, even
				// after a long gap, adds exactly one step to the cycle.
				if (GameData.Instance._todayLog != _tmpToday) {
						GameData.Instance._todayLog = _tmpToday;
						GameData.Instance._todayNumLog += 1;
						GameData.Instance._freeResetNumber += 1;
						// The counter wraps from 8 back to 1, so the daily diamonds repeat on a
						// seven-day loop.
						if (GameData.Instance._todayNumLog > 7) {
							GameData.Instance._todayNumLog = 1;
						}
						GameData.Instance._dailyRewardHave = 1;
				}

				// On stage 1 the reward stays pending, because _dailyRewardHave remains 1 and the
				// panel is not opened.
				if (GameData.Instance._dailyRewardHave == 1 && GameData.Instance._gmSt._nowStage != 1) {
					CheckDailyReward();
				}
			}

			// LoginGift has to run before the check below: it uses the stored _lastPlayTime and
			// then clears it, after which the current server time is stored as the new start
			// point.
			LoginGift();

			if (GameData.Instance._lastPlayTime == 0) {
				GameData.Instance._lastPlayTime = Convert.ToInt32(dateToLong);
				Debug.Log("ResetLong " + dateToLong);
			}
		}
		else {
			// No time service: play starts all the same, with no day check and no offline gold.
			LoginGift();
		}
	}

	/// <summary>
	/// Works out the day from the local clock and keeps its counter in PlayerPrefs keys instead of
	/// GameData. The invariant format is month/day/year, so element 1 of the '/' split is the day
	/// of the month.
	/// </summary>
	public void OfflinePublicTime() {

		string[] _dateParts = DateTime.Today.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('/');
			
		Debug.Log(_dateParts[1]);
		if (PlayerPrefs.GetString("Today") != _dateParts[1].ToString()) {
			Debug.Log("Daily Reward");
			PlayerPrefs.SetString("Today" ,_dateParts[1].ToString());

			Debug.Log(PlayerPrefs.GetInt("TodayNum"));

			PlayerPrefs.SetInt("TodayNum" ,PlayerPrefs.GetInt("TodayNum") + 1);

			// This counter wraps after 6 and not after 7 as in GetPublicTime.
			if (PlayerPrefs.GetInt("TodayNum") > 6) {
				PlayerPrefs.SetInt("TodayNum" , 1);
			}

			PlayerPrefs.SetInt("DailyRewardHave" , 1);
		}

		if (PlayerPrefs.GetInt("DailyRewardHave") == 1) {
			CheckDailyReward();
		}
	}

	// Update is called once per frame
	void Update () {

		if (_use) {
			Time.timeScale = 0f;
		}

		// Reward badge: it shows whenever any unclaimed reward entry exists under the pool.
		if (_rewardMsgPool.childCount > 0) {
			_rewardNumber.SetActive(true);
		}
		else {
			_rewardNumber.SetActive(false);
		}

		// Time.deltaTime is scaled, so this timer does not advance while timeScale is 0.
		if (_moveStop) {
			if (_moveStopTimer > _moveStopTimerLim) {
				_moveStop = false;
				_moveStopTimer = 0;
			}
			else {
				_moveStopTimer += Time.deltaTime;
			}
		}

	}

	/// <summary>
	/// Confirm button of the offline gold popup. It adds the amount LoginGift computed, updates
	/// gold label 3 with grouped digits, marks the gold as taken and saves.
	/// </summary>
	public void CloseGoldPopUp() {
		GameData.Instance._playerTotalGold += _averageGoldAdd;
		GameData.Instance._gmSt._uiMN._UILabelList[3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
		GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;
		GameData.Instance._gmSt._goldPopUp.SetActive(false);
		GameData.Instance._gmSt._goldAvrChk = true;
		GameData.Instance._serialData.Save();
	}

	//Game Controller Start

	public void StartGame() {
		// Also reports the current stage to the server without a callback; this runs at once,
		// while the time request is still pending.
		GameData.Instance._startMN.StartDailyReward();
		SendScoreToServer(null);
	}

	/// <summary>
	/// Starts play. It ends the forced pause, shows the first hero and unpauses the game manager.
	/// Past stage 1, it steps back one stage, finds the boss range for it, restarts through
	/// GameOver(true) and, if a last play time is stored, offers gold for the time away.
	/// </summary>
	void LoginGift() {
		_use = false;
		_heroPlayers[0].gameObject.SetActive(true);
		GameData.Instance._gmSt._gamePuase = false;
		if (GameData.Instance._gmSt._nowStage != 1) {
			GameData.Instance._gmSt._nowStage--;
			int _tmpStageCheck = GameData.Instance._gmSt._nowStage;
			int _tmpStageNum = 0;
			GameData.Instance._gmSt._gameMode = GM.GameMode2.Norml;
			// Finds the i where bossStage[i-1] <= stage < bossStage[i]. With boss stages {0, 10,
			// 20} and stage 15, i is 2; a stage at or beyond the last entry leaves the index at 0.
			for (int i = 0 ; i < GameData.Instance._gmSt._stageMN._bossStage.Count ; i++) {
				if (i > 0 && _tmpStageCheck < GameData.Instance._gmSt._stageMN._bossStage[i] && _tmpStageCheck >= GameData.Instance._gmSt._stageMN._bossStage[i - 1]) {
					_tmpStageNum = i;
				}
			}
			GameData.Instance._gmSt._stageMN._bossNum = _tmpStageNum;
			GameData.Instance._gmSt.GameOver(true);

			//골드 보상 주기.
			if (GameData.Instance._lastPlayTime != 0) {
				GameData.Instance._gmSt._goldAvrChk = false;

				long _tick = 0;

				if (GameData.Instance._lastPlayTime != 0) {
					_tick = GameData.Instance._serverCurrentTime - GameData.Instance._lastPlayTime;
				}

				Debug.Log("TimeTicTime " +  _tick);


				// Splits the gap into hours, minutes and seconds for display: 3725 seconds gives 1
				// h 2 m 5 s.
				long h = (_tick / 3600);
				long m = (_tick % 3600) / 60;
				long s = (_tick % 3600) % 60;

				double _timeSeconds = _tick;

				// A zero or negative gap, for example from a clock that moved back, gives no popup
				// and no gold, but still clears the stored time.
				if (_timeSeconds > 0) {

					string _rtTimeText = string.Empty;

					if (h >= 1) {
						_rtTimeText = string.Format("{0}{1} {2}{3} {4}{5}",h.ToString("N0"),Localization.Get("GAMEMSG_TXT206"),m.ToString("N0"),Localization.Get("GAMEMSG_TXT207"),s.ToString("N0"),Localization.Get("GAMEMSG_TXT208"));
					}
					else if (m >= 1) {
						_rtTimeText = string.Format("{0}{1} {2}{3}",m.ToString("N0"),Localization.Get("GAMEMSG_TXT207"),s.ToString("N0"),Localization.Get("GAMEMSG_TXT208"));
					}
					else {
						_rtTimeText = string.Format("{0}{1}",s.ToString("N0"),Localization.Get("GAMEMSG_TXT208"));
					}

					Debug.Log("TimeSeconds " + _timeSeconds);

					// This reads _nowStage after the decrement and GameOver above, so whatever
					// stage GameOver leaves is the one that is paid for.
					GameData.Instance._avarageGold = GameData.Instance._gmSt._nowStage * 5;

					// Gold per second is half the stage average plus 5%: at stage 10 the average
					// is 50, so the rate is 50 × 0.5 × 1.05 = 26.25, and one hour away pays about
					// 94,500.
					double _tmpAverageGold = GameData.Instance._avarageGold * 0.5f * 1.05f;

					Debug.Log(GameData.Instance._avarageGold);

					long _avrGold = (long)(_timeSeconds * _tmpAverageGold);


					_averageGoldAdd = _avrGold;

					// The time is set in red and the gold in yellow with NGUI color tags; the
					// localized template places them.
					GameData.Instance._gmSt._goldPopUpText.text = string.Format(Localization.Get("GAMEMSG_TXT203") , string.Format("[FF2121FF]{0}[-]",string.Format("{0}",_rtTimeText)),string.Format("[FFD800FF]{0}[-]",string.Format("{0:#,###}",_avrGold)));
					GameData.Instance._gmSt._goldPopUp.SetActive(true);
					// Clearing the stored time makes GetPublicTime store the current server time
					// as the start of the next offline gap.
					GameData.Instance._lastPlayTime = 0;
				}
				else {
					GameData.Instance._gmSt._goldPopUp.SetActive(false);
					GameData.Instance._lastPlayTime = 0;
				}
			}
		}
		Time.timeScale = 1f;
		_tween.enabled = true;
	}

	public void Facebook() {
		GameData.Instance._facebookMN.LikeFaceBook();
	}

	/// <summary>
	/// Opens the store page for the running platform. When the review popup is open, it also
	/// records that the review was used and closes the popup.
	/// </summary>
	public void AppReview() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL("http://itunes.apple.com/app/idYOUR_APP_ID?mt=8");
		}
		else if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
		}
		if (GameData.Instance._uiMN._UIObjList[4].activeInHierarchy) {
			PlayerPrefs.SetInt("UseAppReview" , 1);
			CloseAppReview();
		}
	}

	/// <summary>
	/// Review prompt is UI object 4; it pauses the game while open.
	/// </summary>
	public void PopUpAppReview() {
		Time.timeScale = 0f;
		GameData.Instance._uiMN._UIObjList[4].SetActive(true);
	}

	public void CloseAppReview() {
		Time.timeScale = 1f;
		GameData.Instance._uiMN._UIObjList[4].SetActive(false);
	}

	/// <summary>
	/// Downloads the unit stat table and copies each hero's stats from the row whose number matches
	/// its _statusID. A failed request or an empty table shows a message and quits after two
	/// seconds.
	/// </summary>
	public IEnumerator GetUnitInfo() {
		_loadingMSG.text = Localization.Get("GAMEMSG_TXT50");
		WWW www = new WWW(_sendURL);
		yield return www;
		if (www.isDone) {
			if (www.error == null) {
				Debug.Log(www.text);


				// Cleared first so the rows below are the only entries; they are keyed by each
				// row's number.
				GameData.Instance._unitInfoList.Clear();


				List<object> _unitRows = Json.Deserialize(www.text) as List<object>;

				if (_unitRows.Count > 0) {
					for (int i = 0 ; i < _unitRows.Count ; i++) {
						Dictionary<string,object> _unitRow = _unitRows[i] as Dictionary<string,object>;

						GameData.UnitData _newUnitData = new GameData.UnitData();

						// Every row must carry all these keys; the numeric ones go through
						// ToString and then float.Parse, in the device's current culture.
						_newUnitData._number = Convert.ToInt32(_unitRow["number"].ToString());
						_newUnitData._name = _unitRow["name"].ToString();
						_newUnitData._class = _unitRow["class"].ToString();
						_newUnitData._hp = float.Parse(_unitRow["hp"].ToString());
						_newUnitData._at = float.Parse(_unitRow["at"].ToString());
						_newUnitData._as = float.Parse(_unitRow["as"].ToString());
						_newUnitData._ar = float.Parse(_unitRow["ar"].ToString());
						_newUnitData._mv = float.Parse(_unitRow["mv"].ToString());
						_newUnitData._cr = float.Parse(_unitRow["cr"].ToString());
						_newUnitData._ba = float.Parse(_unitRow["ba"].ToString());
						_newUnitData._st = float.Parse(_unitRow["st"].ToString());
						_newUnitData._dg = float.Parse(_unitRow["dg"].ToString());
						_newUnitData._ect1 = float.Parse(_unitRow["ect1"].ToString());
						_newUnitData._ect2 = float.Parse(_unitRow["ect2"].ToString());
						_newUnitData._ect3 = float.Parse(_unitRow["ect3"].ToString());
						_newUnitData._ect4 = float.Parse(_unitRow["ect4"].ToString());
						_newUnitData._ect5 = float.Parse(_unitRow["ect5"].ToString());
						_newUnitData._ect6 = float.Parse(_unitRow["ect6"].ToString());

						GameData.Instance._unitInfoList.Add(_newUnitData._number , _newUnitData);
					}

					//Get & Apply Value

					for ( int i = 0 ; i < _heroPlayers.Count ; i++) {

						// Each hero's _statusID must be present among the downloaded numbers.
						int _num = _heroPlayers[i]._statusID;

						_heroPlayers[i]._StatHp = GameData.Instance._unitInfoList[_num]._hp;
						_heroPlayers[i]._StatAT = GameData.Instance._unitInfoList[_num]._at;
						_heroPlayers[i]._StatAS = GameData.Instance._unitInfoList[_num]._as;
						_heroPlayers[i]._StatAR = GameData.Instance._unitInfoList[_num]._ar;
						_heroPlayers[i]._StatMV = GameData.Instance._unitInfoList[_num]._mv;
						_heroPlayers[i]._StatCR = GameData.Instance._unitInfoList[_num]._cr;
						_heroPlayers[i]._StatBA = GameData.Instance._unitInfoList[_num]._ba;
						_heroPlayers[i]._StatST = GameData.Instance._unitInfoList[_num]._st;
						_heroPlayers[i]._StatDG = GameData.Instance._unitInfoList[_num]._dg;
						_heroPlayers[i]._charDR = GameData.Instance._unitInfoList[_num]._ect1;

						_heroPlayers[i].gameObject.SetActive(true);
					}
					//Back to pos

					for ( int i = 0 ; i < _heroPlayers.Count ; i++) {
						_heroPlayers[i].gameObject.SetActive(false);
					}

					// The rate table is requested only after the unit stats have been applied.
					StartCoroutine(GetRateInfo());
				}
				else {
					//Stop.
					_loadingMSG.text =Localization.Get("GAMEMSG_TXT51");
					StartCoroutine(CloseGame());

				}

			}
			else {
				//Stop.
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT51");
				StartCoroutine(CloseGame());
			}
		}
		else {
			//Stop.
			_loadingMSG.text = Localization.Get("GAMEMSG_TXT51");
			StartCoroutine(CloseGame());
		}
	}

	/// <summary>
	/// Works only while the map is not scrolling. When a boss is alive, the stage is stepped back
	/// first so GameOver(false) restarts the stage before it. A one-second input lock follows.
	/// </summary>
	public void GiveUpGame() {
		if (!GameData.Instance._gmSt._gmMapMN._move) {
			if (!GameData.Instance._gmSt._stageMN._bossLive) {
				GameData.Instance._gmSt.GameOver(false);
			}
			else {
				GameData.Instance._gmSt._nowStage--;
				GameData.Instance._gmSt.GameOver(false);
			}
			GameStartDelay(1f);
		}
	}

	/// <summary>
	/// Starts the lock that Update times; _timer is in scaled seconds.
	/// </summary>
	public void GameStartDelay(float _timer) {

		_moveStop = true;
		_moveStopTimer = 0;
		_moveStopTimerLim = _timer;
	}

	/// <summary>
	/// Loads local save data once. A failure shows a message on the loading label and sends the
	/// exception text to the server log.
	/// </summary>
	public void ReadyToStart() {

		Debug.Log("Loading Start");

		try {
			if (!_loadingDone) {
				GameData.Instance._serialData.Load();
			}
		}
		catch(Exception ex) {

			_loadingMSG.text = "failed to load server data please contact support@studio.example";

			//Sendit
			SendErrLog(ex.ToString());

			Debug.Log(ex.ToString());
		}
		
		
	}

	/// <summary>
	/// Marks loading as finished, sets up the game manager and swaps the loading text for the start
	/// button, which leads to StartGame.
	/// </summary>
	public void LoadingDoneStart() {
		_loadingDone = true;
		GameData.Instance._gmSt.SetStartGame();
		Debug.Log("done");
		_startBTN.SetActive(true);
		_loadingMSG.gameObject.SetActive(false);
	}

	//For Close Game
	public IEnumerator CloseGame() {
		Debug.Log("closing.. Game");
		// Real time is used so the delay still ends while timeScale is 0, which is the case on
		// most error paths.
		yield return new WaitForSecondsRealtime(2.0f);
		CloseImmediatle();
	}

	/// <summary>
	/// Saves only after loading has finished, then quits.
	/// </summary>
	public void CloseManagerGame() {
		//Save Number.
		if (_loadingDone)
		GameData.Instance._serialData.Save();

		Application.Quit();
	}

	//Close Immediatle
	public void CloseImmediatle() {

		Application.Quit();
	}

	//Check GameData

	public IEnumerator GetRateInfo() {
		WWW www = new WWW(_GameDataURL);
		yield return www;
		if (www.isDone) {
			if (www.error == null) {
				Debug.Log(www.text);

				List<object> _rateRows = Json.Deserialize(www.text) as List<object>;

				// With an empty list neither NickNameChk nor CloseGame is called, and loading goes
				// no further.
				if (_rateRows.Count > 0) {
					for (int i = 0 ; i < _rateRows.Count ; i++) {
						Dictionary<string,object> _gameDataChk = _rateRows[i] as Dictionary<string,object>;

						GameData.Instance._diaR = float.Parse(_gameDataChk["diaR"].ToString());
						GameData.Instance._goldR = float.Parse(_gameDataChk["goldR"].ToString());
						GameData.Instance._orbR = float.Parse(_gameDataChk["orbR"].ToString());
						GameData.Instance._s_orbR = float.Parse(_gameDataChk["s_orbR"].ToString());
						GameData.Instance._s_goldR = float.Parse(_gameDataChk["s_goldR"].ToString());
						GameData.Instance._a_orbR = float.Parse(_gameDataChk["a_orbR"].ToString());
						GameData.Instance._f_goldR = float.Parse(_gameDataChk["f_goldR"].ToString());
						GameData.Instance._st_goldR = float.Parse(_gameDataChk["st_goldR"].ToString());
						GameData.Instance._st_ortB = float.Parse(_gameDataChk["st_orbR"].ToString());
						GameData.Instance._st_diaR = float.Parse(_gameDataChk["st_diaR"].ToString());
						GameData.Instance._ect1R = float.Parse(_gameDataChk["ect1"].ToString());
						GameData.Instance._ect2R = float.Parse(_gameDataChk["ect2"].ToString());
						GameData.Instance._ect3R = float.Parse(_gameDataChk["ect3"].ToString());
						// Convert.ToBoolean accepts a JSON boolean, or a number where nonzero
						// means true.
						GameData.Instance._appReview = Convert.ToBoolean(_gameDataChk["ios"]);
						GameData.Instance._gameVersion = float.Parse(_gameDataChk["version"].ToString());

						Debug.Log(Application.platform);
						Debug.Log(GameData.Instance._appReview);
						// On any platform other than Android, when the flag is set, the shop is
						// hidden only if the local version equals the server version; a build with
						// a different version shows it.
						if (Application.platform != RuntimePlatform.Android && GameData.Instance._appReview == true) {
							//hidden Shop button
							if (float.Parse(GameData.Instance._startMN.GameVersion, System.Globalization.CultureInfo.InvariantCulture) == GameData.Instance._gameVersion) {
								GameData.Instance._uiMN.SetHidden(true);
							}
							else {
								GameData.Instance._uiMN.SetHidden(false);
							}
						}
					}
					NickNameChk();
				}
			}			
			else {
				//Stop.
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT51");
				StartCoroutine(CloseGame());
			}
		}
		else {
			//Stop.
			_loadingMSG.text = Localization.Get("GAMEMSG_TXT51");
			StartCoroutine(CloseGame());
		}
	}

	/*--------------------- Server & Download -------------------------------*/

	public IEnumerator GetUserInfo() {
		Debug.Log(PlayerPrefs.GetString("UUID"));
		OpenLoading();
		string _uuid = PlayerPrefs.GetString("UUID");
		string url = string.Format("{0}/device/check/{1}" , _mainURL, _uuid);

		WWW www = new WWW(url);

		yield return www;

		_makeING.SetActive(false);

		if (www.isDone) {
			Debug.Log(www.text);
			if (www.error == null) {
				Dictionary<string,object> dict =  Json.Deserialize(www.text) as Dictionary<string,object>;
				
				// MiniJSON returns whole numbers as long, so this unboxing cast expects an integer
				// result field.
				long resultCode = (long)dict["result"];
				
				Debug.Log(resultCode);

				if( resultCode == 0) {
					_index = int.Parse(dict["index"].ToString());
					_userNo = dict["userNo"].ToString();
					GameData.Instance._userNo = _userNo;
					GameData.Instance._uiMN.SetReccomendation();
					PlayerPrefs.SetString("id" , dict["nickname"].ToString());
					PlayerPrefs.SetString("userNo", _userNo);
					
					_makeNickname.SetActive(false);
					
					_userNickName.text = PlayerPrefs.GetString("id");
					_userCode.text = _userNo.ToString();
					string _tmpName = string.Empty;
					// A null presenter leaves the name empty, which keeps the referral input panel
					// visible.
					if (dict["presenter"] != null) {
						_tmpName = dict["presenter"].ToString();
					}
					_reccomendID = _tmpName;
					string _tmpMsg = string.Format("{0} : {1}" , Localization.Get("RECOMMAND_3") , _tmpName);
					_reccomadationLabel.text = _tmpMsg;
					if (_reccomendID != string.Empty) {
						CheckReccomend(true);
					}
					else {
						CheckReccomend(false);
					}
					// SetReccomendation runs again once the referral count is stored, so the UI
					// shows the count as well.
					_reccomendNum = Convert.ToInt32(dict["endorsementCount"]);
					GameData.Instance._reccomendationNum = _reccomendNum;
					GameData.Instance._uiMN.SetReccomendation();
					_reccomendedNum.text = _reccomendNum.ToString();
					ReadyToStart();
					GetRewardMsgChk();
				}
				else {
					switch(resultCode) {
					
					//insert device Info
					case 991: 
						Debug.Log("no found uuid trying add uuid");
						makeInsertDeviceInfo();
						break;
						//device ok. have no id
					case 993: 
						Debug.Log("have device, but no id");
						_nowNameMakeChk = true;
						_makeNickname.SetActive(true);
						break;
						//error
					case 994:
						OpenPopUp(Localization.Get("GAMEMSG_TXT68"));
						break;
					}
				}
			}
			else {
				//Exit.  
				OpenPopUp(Localization.Get("GAMEMSG_TXT51"));
				StartCoroutine(CloseGame());
			}
		}
		else {
			//Exit.  
			OpenPopUp(Localization.Get("GAMEMSG_TXT51"));
			StartCoroutine(CloseGame());
		}
	}

	/// <summary>
	/// Maps the stored userNo and UseCloud keys to _socialType and then hands over to the social
	/// manager's check. If UseCloud holds any value other than 1 or 2, _socialType keeps its
	/// previous value.
	/// </summary>
	public void NickNameChk() {
		Debug.Log(PlayerPrefs.HasKey("userNo"));
		Debug.Log(PlayerPrefs.HasKey("UseCloud"));
		if (PlayerPrefs.HasKey("userNo")) {
			if (PlayerPrefs.HasKey("UseCloud")) {
				if (PlayerPrefs.GetInt("UseCloud") == 1) {
					_loadingMSG.text = Localization.Get("GAMEMSG_TXT181");
					UseSetSocialData();
					_socialType = 3;
				}
				else if (PlayerPrefs.GetInt("UseCloud") == 2) {
					_loadingMSG.text = Localization.Get("GAMEMSG_TXT182");
					_socialType = 1;
				}
			}
			else {
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT183");
				GameData.Instance._socialLogin = false;
				_socialType = 2;
			}
		}
		else {
			_loadingMSG.text = Localization.Get("GAMEMSG_TXT183");
			GameData.Instance._socialLogin = false;
			_socialType = 0;
		}

		//기존 저장 데이터 체크.
		GameData.Instance._socialMN.SocialChk();
	}

	/// <summary>
	/// Decides the next step from the social sign-in result and _socialType. When sign-in failed,
	/// cases 0 to 2 go to the server account, and case 3 (cloud required) quits. When it succeeded,
	/// cases 0 and 2 ask whether to use cloud data, case 1 goes to the server account, and case 3
	/// loads the cloud file.
	/// </summary>
	public void NickNameChk2() {
		Debug.Log(_socialType);
		Debug.Log(_socialAuth);
		switch (_socialAuth) {
		case false:
			switch (_socialType) {
			case 0:
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT187");
				StartCoroutine(GetUserInfo());
				break;
			case 1:
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT187");
				DonSetSocialData();
				StartCoroutine(GetUserInfo());
				break;
			case 2:
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT187");
				StartCoroutine(GetUserInfo());
				break;
			case 3:
				Debug.Log("소셜 로그인 실패 게임 종료 시도.");
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT188");
				StartCoroutine(CloseGame());
				break;
			}
			break;
		case true:
			switch (_socialType) {
			case 0:
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT184");
				PopUpSocialData();
				break;
			case 1:
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT185");
				DonSetSocialData();
				StartCoroutine(GetUserInfo());
				break;
			case 2:
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT184");
				PopUpSocialData();
				break;
			case 3:
				Debug.Log("소셜 로그인 성공 데이터 가져오기 시도.");
				_loadingMSG.text = Localization.Get("GAMEMSG_TXT186");
				UseSetSocialData();
				GameData.Instance._socialMN.LoadFile();
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Needs at least two characters; a shorter input shows a popup and sends nothing.
	/// </summary>
	public void MakeUserNick() {

		//Make Nickname
		if (_inputText.value.Length > 1) {
			_nickname = _inputText.value.ToString();
			ProcessAddUser();
		}
		else {
			OpenPopUp(Localization.Get("GAMEMSG_TXT69"));
		}
	}

	/// <summary>
	/// Posts the nickname and the current localization table for this device id. A new account also
	/// resets the frame option to the uncapped mode.
	/// </summary>
	public void ProcessAddUser() {
		string _uuid = PlayerPrefs.GetString("UUID");

		Debug.Log(string.Format("{0}/users/add/{1}" ,_mainURL , _uuid));

		string url = string.Format("{0}/users/add/{1}" ,_mainURL , _uuid);

		WWWForm form = new WWWForm();
		form.AddField("nickname" , _nickname);
		form.AddField("Locale" , Localization.language);

		StartCoroutine(RequestServer(url , form , CallbackAddUser));

		//Spec Option Setting
		PlayerPrefs.SetInt("SetOption" , 0);
		SpecOption = 0;
		SetFrameValue();
	}

	/// <summary>
	/// Registers the device id with a platform tag: "iphone" on iOS and "android" on every other
	/// platform. Ids of two characters or fewer get a popup instead of a request.
	/// </summary>
	public void makeInsertDeviceInfo() {
		string _uuid = PlayerPrefs.GetString("UUID");
		if (_uuid.Length > 2) {
			string _tmpString = "android";
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				_tmpString = "iphone";
			}
			string url = string.Format("{0}/device/add/{1}/{2}" ,_mainURL, _uuid , _tmpString);

			StartCoroutine(RequestServer(url , null , CallbackAddDevice));
		}
		else {
			OpenPopUp(Localization.Get("GAMEMSG_TXT70"));
		}
	}

	/// <summary>
	/// Pauses the game and shows the spinner behind the cloud choice popup; its buttons call
	/// UseSocialData or DonUseSocialData.
	/// </summary>
	public void PopUpSocialData() {
		Time.timeScale = 0f;
		OpenLoading();
		_socialPopObj.SetActive(true);
	}

	/// <summary>
	/// Toggles the cloud choice. Turning it on needs a successful social sign-in; turning it off
	/// always works.
	/// </summary>
	public void SwitchSocialData() {
		if (PlayerPrefs.GetInt("UseCloud") != 1) {
			if (_socialAuth) {
				GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT189"));
				UseSetSocialData();
			}
			else {
				GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT190"));
			}
		}
		else {
			GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT191"));
			DonSetSocialData();
		}
	}

	/// <summary>
	/// UseCloud 1 means cloud saves are on, and label 9 shows YES; DonSetSocialData stores 2 and
	/// shows NO.
	/// </summary>
	public void UseSetSocialData() {
		PlayerPrefs.SetInt("UseCloud" ,1);
		GameData.Instance._uiMN._UILabelList[9].text = "YES";
	}

	public void DonSetSocialData() {
		PlayerPrefs.SetInt("UseCloud" ,2);
		GameData.Instance._uiMN._UILabelList[9].text = "NO";
	}

	//버튼에 사용.
	public void UseSocialData() {
		UseSetSocialData();
		Debug.Log("클라우드 데이터가 있는지 확인합니다.");
		_loadingMSG.text = Localization.Get("GAMEMSG_TXT192");
		_socialPopObj.SetActive(false);
		GameData.Instance._socialMN.LoadFile();
	}

	public void DonUseSocialData() {
		DonSetSocialData();
		_loadingMSG.text = Localization.Get("GAMEMSG_TXT193");
		_socialPopObj.SetActive(false);
		_socialWarning.SetActive(false);
		StartCoroutine(GetUserInfo());
	}

	public void OpenUseSocialWarning() {
		CloseLoading();
		_socialWarning.SetActive(true);
	}

	public void CloseGameEndUseSocial() {
		_socialPopObj.SetActive(false);
		_loadingMSG.text = Localization.Get("GAMEMSG_TXT210");
	}

	public void StartLoadDataGame() {
		_loadingMSG.text = Localization.Get("GAMEMSG_TXT193");
		_socialPopObj.SetActive(false);
		StartCoroutine(GetUserInfo());
	}

	/// <summary>
	/// Handles the add-user reply. 0 stores the new account and starts local loading, 902 means the
	/// nickname is taken, 991 means the device must be registered first, and 995 means the device
	/// already has a user, so the account is fetched instead.
	/// </summary>
	void CallbackAddUser(string result) {
		Dictionary<string,object> dict =  Json.Deserialize(result) as Dictionary<string,object>;
		long _result = (long)dict["result"];
		switch(_result) {
			//ok
			case 0 :
				_index = Convert.ToInt32(dict["index"].ToString());
				_userNo = dict["userNo"].ToString();
				GameData.Instance._userNo = _userNo;
				GameData.Instance._uiMN.SetReccomendation();
				PlayerPrefs.SetString("userNo", _userNo);
				
				Debug.Log(_nickname);
				PlayerPrefs.SetString("id" , _nickname);
				
				_makeNickname.SetActive(false);
				
				Debug.Log("nickname success");
				
				_userNickName.text = PlayerPrefs.GetString("id");
				_userCode.text = _userNo.ToString();
				ReadyToStart();
				
				_nowNameMakeChk = false;
				break;
				//Dup nickname
			case 902:
			OpenPopUp(Localization.Get("GAMEMSG_TXT71"));
				break;
				//no device
			case 991:	
				Debug.Log("no found uuid trying add uuid");
				makeInsertDeviceInfo();
				break;
				//already insert user to that device.
			case 995:	
				Debug.Log("already you have userinfo");
				StartCoroutine(GetUserInfo());
				break;
		}
	}

	/// <summary>
	/// Result 0 means the device is registered, so the nickname panel is shown; 992 means it was
	/// already registered.
	/// </summary>
	void CallbackAddDevice(string result) {
		Dictionary<string,object> dict =  Json.Deserialize(result) as Dictionary<string,object>;
			
		long _result = (long)dict["result"];

		switch(_result) {
			//DeviceInfo OK
			case 0:
				_nowNameMakeChk = true;
				_makeNickname.SetActive(true);
				break;
				//already Insert
			case 992:
				Debug.Log("already added uuid, please chk Login");
				OpenPopUp(Localization.Get("GAMEMSG_TXT72"));
				break;
		}
	}

	/// <summary>
	/// Posts the current stage for this account; the reply text is not read, and the optional
	/// callback only runs after a successful request.
	/// </summary>
	public void SendScoreToServer(System.Action callback = null) {
		
		string url = string.Format("{0}/users/update/{1}/{2}" ,_mainURL, _index, _userNo);

		WWWForm form = new WWWForm();

			form.AddField("Stage" , GameData.Instance._gmSt._nowStage);

		StartCoroutine(RequestServer(url , form , result => {
			if(callback != null) {
				callback();
			}
		}));
	}

	/// <summary>
	/// Shared request helper: it sends a GET, or a POST when a form is given. On success it hides
	/// the spinner and passes the reply text to the callback. Any network error shows a popup and
	/// quits after two seconds.
	/// </summary>
	IEnumerator RequestServer(string URL, WWWForm form = null ,System.Action<string> callback = null) {

		WWW www = form == null ?  new WWW(URL) : new WWW(URL ,form);
		Debug.Log(URL);
		Debug.Log(form);
		Debug.Log(callback);

		yield return www;

		if (www.error == null) {
			Debug.Log(www.text);	
			_makeING.SetActive(false);
			if(callback != null) {
				Debug.Log(www.text);
				callback(www.text);
			}
		}
		else {
			Debug.Log("Server Error");
			CloseLoading();
			OpenPopUp(Localization.Get("GAMEMSG_TXT74"));
			StartCoroutine(CloseGame());
		}
	}

	public void OpenLoading() {
		_makeING.SetActive(true);
	}

	public void CloseLoading() {
		_makeING.SetActive(false);
	}

	//Error Popup
	public void OpenPopUp(string _str) {
		_makePopUP.SetActive(true);
		_makeMSG.text = _str.ToString();
	}

	public void ClosePopUP() {
		_makePopUP.SetActive(false);
	}

	/// <summary>
	/// Sets UI state 10, pauses the game and replays the open animation. The box needs its
	/// background tween as child 0 and its window tween as child 1.
	/// </summary>
	public void OpenMSGBox() {
		GameData.Instance._uiMN._uiState = 10;
		_openMssageBox.SetActive(true);
		Time.timeScale = 0f;
		Transform _tmpTran = _openMssageBox.transform;
		TweenAlpha _BG = _tmpTran.GetChild(0).GetComponent<TweenAlpha>();		
		TweenScale _window = _tmpTran.GetChild(1).GetComponent<TweenScale>();
		_BG.ResetToBeginning();
		_BG.enabled = true;
		_window.ResetToBeginning();
		_window.enabled = true;
	}

	public void CloseMSGBox() {
		Time.timeScale = 1f;
		_openMssageBox.SetActive(false);
		GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
	}

	/// <summary>
	/// Codes shorter than two characters are rejected without a request; longer ones go in the path
	/// with the account index and number.
	/// </summary>
	public void GetCoupon() {
		OpenLoading();
		string _postCouponNumber = _couponInput.value.ToString();
		if (_postCouponNumber.Length > 1) {
			//Send Coupon URL.
			string url = string.Format("{0}/coupon/use/{1}/{2}/{3}", _mainURL, _postCouponNumber , _index , _userNo);
			StartCoroutine(RequestServer(url , null , CallbackCoupon));
		}
		else {
			CloseLoading();
			Debug.Log("coupon text is incorrect");
			OpenPopUp(Localization.Get("GAMEMSG_TXT75"));	
		}
	}

	void CallbackCoupon(string result) {
		CloseLoading();
		Dictionary<string,object> dict =  Json.Deserialize(result) as Dictionary<string,object>;

		long _resultPost = (long)dict["result"];

		// 921 to 924 each show a localized refusal; 0 grants the reward. Index 9999 comes with a
		// false callback flag, so nothing is reported back as used.
		switch (_resultPost) {
		case 921:
			OpenPopUp(Localization.Get("GAMEMSG_TXT75"));				
			break;
		case 922:
			OpenPopUp(Localization.Get("GAMEMSG_TXT76"));	
			break;
		case 923:
			OpenPopUp(Localization.Get("GAMEMSG_TXT77"));	
			break;
		case 924:
			OpenPopUp(Localization.Get("GAMEMSG_TXT78"));	
			break;
		case 0:
			int _rewardCode = Convert.ToInt32(dict["rewardCode"]);
			int _rewardCount = Convert.ToInt32(dict["count"]);
			
			Debug.Log(_rewardCode + "   &&    " + _rewardCount );
			
			GetReward(_rewardCode , _rewardCount , false , 9999);
			break;
		}
	}

	/// <summary>
	/// Grants one reward by type: 0 is gold, 1 orbs, 2 diamonds, 3 the item whose id is value. It
	/// updates the matching counter label, shows the item message, reports the reward as used when
	/// asked to and an index other than -1 is given, refreshes the badge and saves.
	/// </summary>
	public void GetReward(int type , long value , bool _callback , int _index) {

		ItemManager _item = GameData.Instance._itmeMN;

		switch(type) {
		case 0:
			GameData.Instance._playerTotalGold += value;
			GameData.Instance._gmSt._uiMN._UILabelList[3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
			GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;
			
			_item._itemMessageBox.transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("GAMEMSG_TXT7"), value);
			_item._itemMessageBox.GetComponent<TweenAlpha>().enabled = true;
			_item.ItemIconOpen(1);
			break;

		case 1:
			GameData.Instance._playerTotalOrb += value;
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
			_item._itemMessageBox.transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("GAMEMSG_TXT3"), value);
			_item._itemMessageBox.GetComponent<TweenAlpha>().enabled = true;
			_item.ItemIconOpen(2);
			break;

		case 2:
			GameData.Instance._playerTotalDiamond += value;
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
			_item._itemMessageBox.transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("GAMEMSG_TXT8"), value);
			_item._itemMessageBox.GetComponent<TweenAlpha>().enabled = true;
			_item.ItemIconOpen(3);
			break;

		case 3:
			_item._logUse = true;
			_item.RewardItem((int)value , 99999);
			_item._itemMessageBox.GetComponent<TweenAlpha>().enabled = true;
			break;
		}

		if (_callback && _index != -1) {
			PostDoneOfReward(_index);
		}

		if (_rewardMsgPool.childCount > 0) {
			_rewardNumber.SetActive(true);
		}
		else {
			_rewardNumber.SetActive(false);
		}

		Debug.Log("SAVE 30");
		GameData.Instance._warningPass = true;
		GameData.Instance._serialData.Save();
	}

	/// <summary>
	/// Requests the unclaimed reward list and clears the current entries. The clearing runs before
	/// the reply arrives, because the coroutine yields on its request.
	/// </summary>
	public void GetRewardMsgChk() {
		OpenLoading();
		string url = string.Format("{0}/reward/list/{1}/{2}" , _mainURL, _index ,_userNo);
		StartCoroutine(RequestServer(url , null , CallbackRewardMsg));

		// Destroy takes effect at the end of the frame, so childCount stays the same during this
		// loop and every old entry is reached.
		for (int i = 0 ; i < _rewardMsgPool.childCount ; i++) {
			Destroy(_rewardMsgPool.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Builds one entry per server row, with its type, count and server index, and labels it by
	/// type; for items, the count is used as an index into the item source list.
	/// </summary>
	void CallbackRewardMsg(string result) {
		CloseLoading();
		Debug.Log("reward Count  : " + result);
		List<object> _rewardRows = Json.Deserialize(result) as List<object>;
		if (_rewardRows.Count > 0) {
			for (int i = 0 ; i < _rewardRows.Count ; i++) {
				Dictionary<string,object> _rewardRow = _rewardRows[i] as Dictionary<string,object>;
				Debug.Log(_rewardRow.Count);
				int _rewardCode = Convert.ToInt32(_rewardRow["rewardCode"]);
				long _count = Convert.ToInt64(_rewardRow["count"]);
				int _tmp_index = Convert.ToInt32(_rewardRow["index"]);

				GameObject _obj = Instantiate(_rewardPrefab);
				_obj.transform.parent = _rewardMsgPool;
				_obj.transform.localScale = new Vector3(1f , 1f , 1f);
				RewardMsgPrefab _info = _obj.GetComponent<RewardMsgPrefab>();
				_info._startMN = this;
				_info._count = _count;
				_info._type = _rewardCode;
				_info._index = _tmp_index;
				switch(_rewardCode) {
				case 0:
					_info._label.text = string.Format("{0} GOLD" , _count);
					break;
				case 1:
					_info._label.text = string.Format("{0} ORB" , _count);
					break;
				case 2:
					_info._label.text = string.Format("{0} DIA" , _count);
					break;
				case 3:
					ItemSwordItem _itemInfo = GameData.Instance._itmeMN._ItemSourceList[(int)_count].GetComponent<ItemSwordItem>();
					string _name = Localization.Get(_itemInfo._name);
					_info._label.text = string.Format("{0} ITEM" , _name);
					break;
				}
			}
			// The grid component is turned back on after the new children are added.
			_rewardMsgPool.GetComponent<UIGrid>().enabled = true;
			if (_rewardMsgPool.childCount > 0) {
				_rewardNumber.SetActive(true);
			}
			else {
				_rewardNumber.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Builds a single reward entry the same way as one row of CallbackRewardMsg.
	/// </summary>
	public void MakeRewardObj(int _count , int _rewardCode , int _tmp_index) {
		GameObject _obj = Instantiate(_rewardPrefab);
		_obj.transform.parent = _rewardMsgPool;
		_obj.transform.localScale = new Vector3(1f , 1f , 1f);
		RewardMsgPrefab _info = _obj.GetComponent<RewardMsgPrefab>();

		_info._startMN = this;
		_info._count = _count;
		_info._type = _rewardCode;
		_info._index = _tmp_index;
		switch(_rewardCode) {
		case 0:
			_info._label.text = string.Format("{0} GOLD" , _count);
			break;
		case 1:
			_info._label.text = string.Format("{0} ORB" , _count);
			break;
		case 2:
			_info._label.text = string.Format("{0} DIA" , _count);
			break;
		case 3:
			ItemSwordItem _itemInfo = GameData.Instance._itmeMN._ItemSourceList[_count].GetComponent<ItemSwordItem>();
			string _name = Localization.Get(_itemInfo._name);

			_info._label.text = string.Format("{0} ITEM" , _name);
			break;
		}

		_rewardMsgPool.GetComponent<UIGrid>().enabled = true;
		if (_rewardMsgPool.childCount > 0) {
			_rewardNumber.SetActive(true);
		}
		else {
			_rewardNumber.SetActive(false);
		}
	}

	/// <summary>
	/// Removes a claimed entry and turns the pool's grid back on.
	/// </summary>
	public void EndOfRewardObj( GameObject _obj) {
		Destroy(_obj);
		_rewardMsgPool.GetComponent<UIGrid>().enabled = true;
	}

	/// <summary>
	/// Posts the server index as a one-element JSON array, for example "[42]", so the server marks
	/// that reward as used.
	/// </summary>
	public void PostDoneOfReward(int NowIndex) {
		OpenLoading();
		string url = string.Format("{0}/reward/used/{1}/{2}" , _mainURL, _index , _userNo);

		WWWForm form = new WWWForm();

		Debug.Log(_postDoneIndex);

		form.AddField("usedIndex" , string.Format("[{0}]",NowIndex));

		Debug.Log(string.Format("[{0}]",_postDoneIndex));
		StartCoroutine(RequestServer(url , form , CallBackPostReward));
	}

	/// <summary>
	/// Fetches the list again after a reward is marked used, so the entries match the server.
	/// </summary>
	public void CallBackPostReward(string result) {
		Debug.Log(result);
		CloseLoading();
		GetRewardMsgChk();
		if (_rewardMsgPool.childCount > 0) {
			_rewardNumber.SetActive(true);
		}
		else {
			_rewardNumber.SetActive(false);
		}
	}

	//Set Frame
	
	public void SetFrameWork() {
		SpecOption++;
		if (SpecOption > 1) {
			SpecOption = 0;
		}
		
		SetFrameValue();
	}
	
	/// <summary>
	/// Mode 0 turns vsync off and leaves the frame rate at the platform default (-1). Mode 1 sets
	/// vSyncCount to 2 and a target frame rate of 8. Both store the choice and set the colored
	/// ON/OFF label.
	/// </summary>
	public void SetFrameValue() {
		switch (SpecOption) {
		case 0:
			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = -1;
			PlayerPrefs.SetInt("SetOption" , 0);
			Debug.Log("quality high");
			_valueText.text = "[126AE4FF]OFF[-]";
			break;
		case 1:
			QualitySettings.vSyncCount = 2;
			Application.targetFrameRate = 8;
			PlayerPrefs.SetInt("SetOption" , 1);
			Debug.Log("quality middle");
			_valueText.text = "[FF1F00FF]ON[-]";

			break;
		}
	}

	/// <summary>
	/// Sends the referrer's name for this account; names shorter than two characters are rejected
	/// at once.
	/// </summary>
	public void GetReccomand() {
		OpenLoading();
		string _postReccomendNickName = _reccomandInput.value.ToString();
		if (_postReccomendNickName.Length > 1) {
			string url = string.Format("{0}/users/presenter/{1}/{2}" , _mainURL ,_index , _userNo);
			WWWForm form = new WWWForm();
			form.AddField("presenter" , _postReccomendNickName);

			StartCoroutine(RequestServer(url , form ,CallbackRecommand));
		}
		else {
			CloseLoading();
			Debug.Log("reccomendation code is incorrect");
			OpenPopUp(Localization.Get("REC_MSG2"));	
		}
	}

	/// <summary>
	/// Sends error text, prefixed with the stored nickname, to the server log for this account.
	/// </summary>
	public void SendErrLog(string _str) {
		string url = string.Format("{0}/log/add/{1}/{2}" , _mainURL, _index ,_userNo);
		
		WWWForm form = new WWWForm();
		form.AddField("err" , String.Format("{0}'s error : {1}" , PlayerPrefs.GetString("id") ,_str));

		StartCoroutine(RequestServer(url , form , CallbackErrorSend));
	}

	/// <summary>
	/// Same request shape as RequestServer, but an error only shows a popup and brings back the
	/// referral input; the game keeps running and the spinner is left as it is.
	/// </summary>
	IEnumerator RequestReccomandServer(string URL, WWWForm form = null ,System.Action<string> callback = null) {

		WWW www = form == null ?  new WWW(URL) : new WWW(URL ,form);
		Debug.Log(URL);
		Debug.Log(form);
		Debug.Log(callback);
		
		yield return www;
		
		if (www.error == null) {
			Debug.Log(www.text);	
			if(callback != null) {
				Debug.Log(www.text);
				callback(www.text);
			}
		}
		else {
			Debug.Log("Server Error");
			Debug.Log(www.error);
			OpenPopUp(Localization.Get("GAMEMSG_TXT74"));
			CheckReccomend(false);
		}
	}

	/// <summary>
	/// Result 0 shows the referrer name, switches the panel to done, adds 10 diamonds and saves.
	/// 921 to 923 show a refusal and keep the input.
	/// </summary>
	void CallbackRecommand(string result) {
		CloseLoading();

		Dictionary<string,object> dict =  Json.Deserialize(result) as Dictionary<string,object>;

		long _resultPost = (long)dict["result"];
		string _tmpMsg;
		switch (_resultPost) {
		case 921:
			OpenPopUp(Localization.Get("REC_MSG1"));
			CheckReccomend(false);
			break;
		case 922:
			OpenPopUp(Localization.Get("REC_MSG2"));	
			CheckReccomend(false);
			break;
		case 923:
			OpenPopUp(Localization.Get("REC_MSG3"));	
			CheckReccomend(false);
			break;
		case 0:
			OpenPopUp(Localization.Get("REC_MSG4"));
			_tmpMsg = string.Format("{0} : {1}" , Localization.Get("RECOMMAND_3") , _reccomandInput.value);
			_reccomadationLabel.text = _tmpMsg;
			CheckReccomend(true);
			
			GameData.Instance._playerTotalDiamond += 10;
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
			
			GameData.Instance._warningPass = true;
			GameData.Instance._serialData.Save();
			break;
		}
	}

	/// <summary>
	/// Shows exactly one of the two referral panels: the done panel when true, the input panel when
	/// false.
	/// </summary>
	public void CheckReccomend(bool _chk) {
		switch (_chk) {
		case true:
			_reccomendObj.SetActive(false);
			_reccomendObjDone.SetActive(true);
			//done
			break;
		case false:
			_reccomendObj.SetActive(true);
			_reccomendObjDone.SetActive(false);
			//input
			break;
		}
	}

	void CallbackErrorSend(string result) {
		CloseLoading();

		Dictionary<string,object> dict =  Json.Deserialize(result) as Dictionary<string,object>;

		long _resultPost = (long)dict["result"];
		
		switch (_resultPost) {
		case 0:
			Debug.Log("error sent");
			break;
		}
	}

	/*  Dirty test server sync  */

	public void UploadFile() {
		string _dataPath = GameData.Instance._serialData.path;
		
		System.IO.FileStream stream = System.IO.File.OpenRead(_dataPath);
		var bin = new byte[stream.Length];
		stream.Read(bin, 0, bin.Length);
		
		string url = string.Format("{0}/file/save/{1}" , _fileUrl , _index);
		
		WWWForm form = new WWWForm();
		
		form.AddBinaryData("myFile" , bin , "e_1.json" , "text/plain");
		StartCoroutine(RequestUploadFile(url , form, CallbackUploadFile));
		stream.Close();
	}
	
	/// <summary>
	/// Posts the upload form. An error shows the server error popup and brings back the referral
	/// input; it does not quit the game.
	/// </summary>
	IEnumerator RequestUploadFile(string URL, WWWForm form , System.Action<string> callback = null) {
		
		WWW www = new WWW(URL ,form);

		yield return www;
		
		if (www.error == null) {
			Debug.Log(www.text);	
			if(callback != null) {
				Debug.Log(www.text);
				callback(www.text);
			}
		}
		else {
			Debug.Log("Server Error");
			Debug.Log(www.error);
			OpenPopUp(Localization.Get("GAMEMSG_TXT74"));
			CheckReccomend(false);
		}
	}
	
	/// <summary>
	/// Only logs the reply; result codes 0 and 901 each log a message, and nothing else changes.
	/// </summary>
	void CallbackUploadFile(string result) {
		
		Debug.Log(result);
		Dictionary<string,object> dict =  Json.Deserialize(result) as Dictionary<string,object>;

		long _resultPost = (long)dict["result"];

		switch (_resultPost) {
		case 0:
			Debug.Log("error sent");
			break;
		case 901:
			Debug.Log("sent success");
			break;
		}
	}
}
