/*
 * Drives the hero detail panel for the hero held in _playerST. Every 0.2 seconds FixedUpdate
 * redraws the stats through StatusNowUI and tints the attack and health upgrade buttons by whether
 * the player's gold covers their cost. The three upgrade handlers (LVUP, LvAttackUP,
 * LvHealthPointUP) share one pattern: check and subtract gold in GameData, raise the level on the
 * player, recompute stats, refresh labels, then save. Other handlers switch between the normal and
 * stat panels, slide hero images in and out with NGUI position tweens, and cycle the hero's target
 * and attack strategies, posting a localized message for each.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUnitInfo : MonoBehaviour {

	public UIButtonMN _uiButtonMN;
	public player _playerST;
	/// <summary>
	/// Base used by LVUP, whose price is 2 × _nowUnitCost + 2 × level².
	/// </summary>
	public int _nowUnitCost;
	public Animator _anim;
	public List<player> _allPlayerList = new List<player>();
	public UILabel _name;
	public UILabel _className;
	public UILabel _skilLevel;
	public UILabel _totHP;
	public UILabel _totAT;
	public UILabel _at;
	public UILabel _atSave;
	public UILabel _atPlus;
	public UILabel _hp;
	public UILabel _hpPlus;
	public UILabel _hpSave;
	public UILabel _ms;
	public UILabel _ar;
	public UILabel _as;
	public UILabel _df;
	public UILabel _mf;
	public UILabel _cr;
	public UILabel _ba;
	public UILabel _st;
	public UILabel _dg;
	public UILabel _attackLV;
	public UILabel _attackLVCost;
	public UILabel _hpLV;
	public UILabel _hpLVCost;
	public UILabel _heroLV;
	public UILabel _lvCost;
	public UILabel _combatPower;
	public GameObject _clickObj1;
	public GameObject _clikcObj2;
	public GameObject _lvUpObj;
	public UILabel _lvStat;
	public GameObject _purchaseObj;
	public GameObject _orbPurchase;
	public UILabel _orbPurchaseTxt;
	public GameObject _diaPurchase;
	public UILabel _diaPurchaseTxt;
	public UILabel _purchaseTxt;
	public GameObject _heroPopUp;
	public UILabel _heroPopTxt;
	public GameObject _heroBtnYes;
	public int _heroBuyCost;
	public List<GameObject> _playerIcon = new List<GameObject>();
	public List<GameObject> _playerImg = new List<GameObject>();
	public List<GameObject> _heroTxtList = new List<GameObject>();
	public List<GameObject> _skillIconList = new List<GameObject>();
	public NowSelectedBTN _lvButton;
	public GameObject _basicInfo;
	public GameObject _postionInfo;
	public GameObject _normalStatus;
	public GameObject _statStatus;
	public GameObject _modeStatus;
	public NowSelectedBTN _atBtn;
	public NowSelectedBTN _hpBtn;
	
	void Awake()
	{
		// Registered in Awake so GameData holds this panel before Start methods run and look it
		// up.
		GameData.Instance._uiUnitInfoMN = this;
	}
	
	void Start()
	{
		// SetAllStat runs before the mode labels are drawn; ShowNowAttackMode repeats the label
		// write of SetBasicAttackMode and also posts the mode's message.
		_uiButtonMN.SetAllStat ();
		SetBasicAttackMode ();
		ShowNowAttackMode ();
	}

	/// <summary>
	/// Time gathered since the last redraw; reset to 0 each time it passes 0.2.
	/// </summary>
	private float _timerForDraw = 0f;
	private float _tmpAT;
	private float _tmpHP;
	void FixedUpdate()
	{
		// Throttles redraws to about five a second: past 0.2 the timer resets and the panel
		// redraws, otherwise time is only added.
		if (_timerForDraw > 0.2f) {
			_timerForDraw = 0;

			// With no hero on the panel there is nothing to redraw or price.
			if (_playerST == null) {
				return;
			}
			StatusNowUI ();

			float _tmpValue = 0f;
			// Base cost per hero number, repeated in StatusNowUI, LvAttackUP and LvHealthPointUP,
			// so all four tables must stay equal; a number outside 0–6 leaves 0 and the cost
			// becomes just level².
			switch (_playerST._myHeroNum) {
			case 0: _tmpValue = 1f; break;
			case 1: _tmpValue = 10f; break;
			case 2: _tmpValue = 150f; break;
			case 3: _tmpValue = 1000f; break;
			case 4: _tmpValue = 500f; break;
			case 5: _tmpValue = 200f; break;
			case 6: _tmpValue = 2000f; break;
			}

			// Simplifies to 2 × base + level², since _tmpValue * 0.01f * 100 equals _tmpValue;
			// hero 2 (base 150) at attack level 4 costs 150 + 16 + 150 = 316.
			float _plusAtValue = _tmpValue + Mathf.Pow (_playerST._charAtLV, 2) * 1f + _tmpValue * 0.01f * 100;
			float _plusHpValue = _tmpValue + Mathf.Pow (_playerST._charHpLV, 2) * 1f + _tmpValue * 0.01f * 100;

			// Both the sprite color and the UIButton defaultColor are set, so the button returns
			// to this tint after a hover or press instead of its previous default.
			if (GameData.Instance._playerTotalGold >= _plusAtValue) {
				_atBtn.GetComponent<UISprite> ().color = _atBtn._enable;
				_atBtn.GetComponent<UIButton> ().defaultColor  = _atBtn._enable;
			} else {
				_atBtn.GetComponent<UISprite> ().color = _atBtn._disable;
				_atBtn.GetComponent<UIButton> ().defaultColor = _atBtn._disable;
			}

			if (GameData.Instance._playerTotalGold >= _plusHpValue) {
				_hpBtn.GetComponent<UISprite> ().color = _hpBtn._enable;
				_hpBtn.GetComponent<UIButton> ().defaultColor = _hpBtn._enable;

			} else {
				_hpBtn.GetComponent<UISprite> ().color = _hpBtn._disable;
				_hpBtn.GetComponent<UIButton> ().defaultColor = _hpBtn._disable;
			}

		} else {
			// With timeScale at zero or below, for example while BuyThisObj has paused the game,
			// unscaled time is added instead.
			if (Time.timeScale > 0)	{
				_timerForDraw += Time.fixedDeltaTime;
			}
			else
			{
				_timerForDraw += Time.unscaledDeltaTime;
			}
		}
	}

	//실제 레벨 업 버튼
	public void LVUP()
	{
		// Price is 2 × _nowUnitCost + 2 × level²; _nowUnitCost 100 at level 3 gives 100 + 18 + 100
		// = 218. Gold is a long compared with a float, and the subtraction truncates the price to
		// whole gold.
		if (GameData.Instance._playerTotalGold >= _nowUnitCost + Mathf.Pow (_playerST._charLV, 2) * 2f + _nowUnitCost * 0.01f * 100) {
			GameData.Instance._playerTotalGold -= (long)(_nowUnitCost + Mathf.Pow (_playerST._charLV, 2) * 2f + _nowUnitCost * 0.01f * 100);
			// Label 3 of the main UI holds the gold total; enabling its TweenScale starts its
			// scale animation.
			GameData.Instance._gmSt._uiMN._UILabelList [3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
			GameData.Instance._gmSt._uiMN._UILabelList [3].GetComponent<TweenScale> ().enabled = true;
			// SetLevelUP must come before _lvCost is rebuilt, so the label shows the price for the
			// raised level.
			_playerST.SetLevelUP ();
			_uiButtonMN.SetAllStat ();
			_heroLV.text = _playerST._charLV.ToString ("N0");
			_lvCost.text = (_nowUnitCost + Mathf.Pow (_playerST._charLV, 2) * 2f + _nowUnitCost * 0.01f * 100).ToString("N0");
			_playerST.CalStat();
			// Label 2 is the shared message line: TXT57 on success, TXT58 when gold is short, each
			// shown by its alpha tween.
			GameData.Instance._gmSt._uiMN._UILabelList [2].text = Localization.Get ("GAMEMSG_TXT57");
			GameData.Instance._gmSt._uiMN._UILabelList [2].GetComponent<TweenAlpha> ().enabled = true;
			Debug.Log ("SAVE 36");
			// Saving happens only on success; the failure branch changes no game state.
			GameData.Instance._serialData.Save ();
		} else {
			GameData.Instance._gmSt._uiMN._UILabelList [2].text = Localization.Get ("GAMEMSG_TXT58");
			GameData.Instance._gmSt._uiMN._UILabelList [2].GetComponent<TweenAlpha> ().enabled = true;
		}
	}
	//인덱스 0 으로 맞추기
	public void SetThisUnit()
	{
		// Resets the toggle so the next SwitchInfoMode call shows the normal status panel.
		_nowSelect = 0;
		StatusNowUI ();
	}

	/// <summary>
	/// Reads _playerST without a null check, so a hero must be assigned before this runs.
	/// </summary>
	public void StatusNowUI()
	{
		//유닛 레벨 업 UI 적용 부분 
		float _asInPrecent = 1f / (_playerST._charAS + 0.05f);	
		_totHP.text = string.Format("{0}",_playerST._charHPSave.ToString("N1"));
		_totAT.text = string.Format("{0}",(_playerST._charAT * _asInPrecent).ToString("N1"));
		_ms.text = string.Format("{0} m/s", _playerST._charMV.ToString("N1"));
		// Hero number 5 shows the word healing in place of a range.
		if (_playerST._myHeroNum == 5) {
			_ar.text = "healing";
		} else {
			_ar.text = string.Format("{0} m", _playerST._charAR.ToString("N1"));
		}

		_as.text = string.Format ("{0} per sec", _asInPrecent.ToString ("N1"));
		// Shown reduction is atan(DF × 0.04) × 60 with atan in radians; DF 25 gives atan(1) ≈
		// 0.785, printed as 47.1, and it stays below about 94.2 however high DF goes.
		_df.text = string.Format("{0} ({1} % reduce )", _playerST._charDF.ToString ("N0"), (Mathf.Atan (_playerST._charDF * 0.04f) * 60f).ToString("N1"));
		_skilLevel.text = _playerST._charSkLV.ToString();
		_mf.text = string.Format("{0}% reduce", (_playerST._charMF * 100f).ToString("N0"));
		_cr.text = string.Format("{0}%", (_playerST._charCR * 100f).ToString("N0"));
		_ba.text = string.Format ("{0}%", (_playerST._charBA * 100f).ToString ("N0"));
		_st.text = string.Format ("{0}%", (_playerST._charST * 100f).ToString ("N0"));
		_dg.text = string.Format ("{0}%", (_playerST._charDG * 100f).ToString ("N0"));


		// Stats with a positive bonus turn green; the rest take the color parsed from the hex
		// string.
		_ar.color = _playerST._bonusAR > 0? Color.green : hexToColor ("D2B7B7FF");
		_as.color = _playerST._bonusAS > 0? Color.green : hexToColor ("D2B7B7FF");
		_df.color = _playerST._bonusDF > 0? Color.green : hexToColor ("D2B7B7FF");
		_mf.color = _playerST._bonusMF > 0? Color.green : hexToColor ("D2B7B7FF");
		_cr.color = _playerST._bonusCR > 0? Color.green : hexToColor ("D2B7B7FF");
		_ba.color = _playerST._bonusBA > 0? Color.green : hexToColor ("D2B7B7FF");
		_st.color = _playerST._bonusST > 0? Color.green : hexToColor ("D2B7B7FF");
		_dg.color = _playerST._bonusDG > 0? Color.green : hexToColor ("D2B7B7FF");

		// Attack side: attacks per second × attack × 3 × crit, bash and stun factors; defence
		// side: max HP × defence, dodge and skill-level factors. AT 10, AS 0.45, HPSave 100, skill
		// level 1 and all other stats 0 gives 60 + 110 = 170.
		_combatPower.text = ((((_playerST._charAT * _asInPrecent) * 3f * (1f + _playerST._charCR * 0.5f) * (1f + _playerST._charBA * 0.3f) * (1f + _playerST._charST * 0.3f))
						  + (_playerST._charHPSave * (1f + _playerST._charDF * 0.01f) * (1f + _playerST._charDG * 0.5f) * (1f + 0.1f * _playerST._charSkLV)))).ToString("N0");

		_hp.text = _playerST._charHP.ToString("N0");
		_hp.color = _playerST._bonusAHP > 0 ? Color.green : Color.white;
		_at.text = _playerST._charAT.ToString ("N1");
		_at.color = _playerST._bonusAAT > 0 ? Color.green : Color.white;
		_hpSave.text = string.Format ("/ {0}", _playerST._charHPSave.ToString ("N0"));

		//유닛 레벨 업 UI 적용 부분
		float _tmpValue = 0f;
		// Same table and cost formula as FixedUpdate, used here to fill the cost labels.
		switch (_playerST._myHeroNum) {
		case 0: _tmpValue = 1f; break;
		case 1: _tmpValue = 10f; break;
		case 2: _tmpValue = 150f; break;
		case 3: _tmpValue = 1000f; break;
		case 4: _tmpValue = 500f; break;
		case 5: _tmpValue = 200f; break;
		case 6: _tmpValue = 2000f; break;
		}

		float _plusAtValue = _tmpValue + Mathf.Pow (_playerST._charAtLV, 2) * 1f + _tmpValue * 0.01f * 100;
		float _plusHpValue = _tmpValue + Mathf.Pow (_playerST._charHpLV, 2) * 1f + _tmpValue * 0.01f * 100;
		_attackLV.text = string.Format ("LV {0}", _playerST._charAtLV.ToString ("N0"));
		_attackLVCost.text = _plusAtValue.ToString ("N0");
		_hpLV.text = string.Format ("LV {0}", _playerST._charHpLV.ToString ("N0"));
		_hpLVCost.text = _plusHpValue.ToString ("N0");

		// Bonus text grows with (level − 1): HP adds StatHp × (level − 1) × 0.001 × bonusHP and
		// attack StatAT × (level − 1) × 0.02 × bonusAT, so level 1 always shows + 0.0.
		_hpPlus.text = string.Format ("( + {0} )", (_playerST._StatHp * (_playerST._charHpLV - 1) * 0.001f * _playerST._bonusHP).ToString ("N1"));
		_atPlus.text = string.Format ("( + {0} )", (_playerST._StatAT * (_playerST._charAtLV - 1) * 0.02f * _playerST._bonusAT).ToString ("N1"));
	}

	public void GotoSkillLevelUP()
	{
		// Toggles the info panel before opening the research center.
		SwitchInfoMode ();
		GameData.Instance._toxinRnDSkillMN.OpenToxinRndCenter ();
	}

	//유닛 구매 클릭 처리
	public void BuyThisObj()
	{
		// Opening the popup pauses the game with timeScale 0 and closing resumes at 1, replacing
		// whatever timeScale was set before.
		if (_heroPopUp.activeInHierarchy) {
			_heroPopUp.SetActive (false);
			Time.timeScale = 1f;
		} else {
			_heroPopUp.SetActive (true);
			Time.timeScale = 0f;
		}
	}

	public void SetSkillIcon(int _num)
	{
		// Leaves only the icon at _num active; a _num outside the list hides every icon.
		for(int i = 0; i < _skillIconList.Count; i++)
		{
			if(i == _num)
			{
				_skillIconList[i].SetActive(true);
			}
			else
			{
				_skillIconList[i].SetActive(false);
			}
		}
	}

	public void OpenPositionInfo()
	{
		_basicInfo.SetActive (false);
		_postionInfo.SetActive (true);
	}

	public void ClosePositionInfo()
	{
		_basicInfo.SetActive (true);
		_postionInfo.SetActive (false);
	}
	
	//레벨업버튼 공격력
	public void LvAttackUP()
	{
		float _tmpValue = 0f;
		switch (_playerST._myHeroNum) {
		case 0: _tmpValue = 1f; break;
		case 1: _tmpValue = 10f; break;
		case 2: _tmpValue = 150f; break;
		case 3: _tmpValue = 1000f; break;
		case 4: _tmpValue = 500f; break;
		case 5: _tmpValue = 200f; break;
		case 6: _tmpValue = 2000f; break;
		}
		// Same 2 × base + level² cost that FixedUpdate uses for the tint, so a green button means
		// this purchase will go through.
		float _plusAtValue = _tmpValue + Mathf.Pow (_playerST._charAtLV, 2) * 1f + _tmpValue * 0.01f * 100;
		
		if (GameData.Instance._playerTotalGold >= _plusAtValue) {
			GameData.Instance._playerTotalGold -= (long)(_plusAtValue);
			GameData.Instance._gmSt._uiMN._UILabelList [3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
			GameData.Instance._gmSt._uiMN._UILabelList [3].GetComponent<TweenScale> ().enabled = true;
			// The level rises before the cost label is rebuilt, so the label shows the next
			// upgrade's price.
			_playerST.SetATLevelUP ();
			_uiButtonMN.SetAllStat();
			_attackLV.text = string.Format ("LV {0}", _playerST._charAtLV.ToString ("N0"));
			_attackLVCost.text = (_tmpValue + Mathf.Pow (_playerST._charAtLV, 2) * 1f + _tmpValue * 0.01f * 100).ToString ("N0");
			_playerST.CalAttack ();
			GameData.Instance._gmSt._uiMN._UILabelList [2].text = Localization.Get ("GAMEMSG_TXT57");
			GameData.Instance._gmSt._uiMN._UILabelList [2].GetComponent<TweenAlpha> ().enabled = true;
			GameData.Instance._serialData.Save ();
		} else {
			GameData.Instance._gmSt._uiMN._UILabelList [2].text = Localization.Get ("GAMEMSG_TXT58");
			GameData.Instance._gmSt._uiMN._UILabelList [2].GetComponent<TweenAlpha> ().enabled = true;
		}
	}
	//레벨 업 버튼 체력
	public void LvHealthPointUP()
	{
		float _tmpValue = 0f;
		switch (_playerST._myHeroNum) {
		case 0: _tmpValue = 1f; break;
		case 1: _tmpValue = 10f; break;
		case 2: _tmpValue = 150f; break;
		case 3: _tmpValue = 1000f; break;
		case 4: _tmpValue = 500f; break;
		case 5: _tmpValue = 200f; break;
		case 6: _tmpValue = 2000f; break;
		}
		// Same cost formula as the attack upgrade, driven by the health level.
		float _plusHpValue =  _tmpValue + Mathf.Pow (_playerST._charHpLV, 2) * 1f + _tmpValue * 0.01f * 100;
		
		if (GameData.Instance._playerTotalGold >= _plusHpValue) {
			GameData.Instance._playerTotalGold -= (long)(_plusHpValue);
			GameData.Instance._gmSt._uiMN._UILabelList [3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
			GameData.Instance._gmSt._uiMN._UILabelList [3].GetComponent<TweenScale> ().enabled = true;
			_playerST.SetHPLevelUP ();
			_uiButtonMN.SetAllStat();
			_hpLV.text = string.Format ("LV {0}", _playerST._charHpLV.ToString ("N0"));
			_hpLVCost.text = (_tmpValue + Mathf.Pow (_playerST._charHpLV, 2) * 1f + _tmpValue * 0.01f * 100).ToString ("N0");
			_playerST.CalHelthPoint ();
			// Sets current HP to _charHPSave only after CalHelthPoint has run, so the refill uses
			// the value that call leaves.
			_playerST._charHP = _playerST._charHPSave;
			GameData.Instance._gmSt._uiMN._UILabelList [2].text = Localization.Get ("GAMEMSG_TXT57");
			GameData.Instance._gmSt._uiMN._UILabelList [2].GetComponent<TweenAlpha> ().enabled = true;
			GameData.Instance._serialData.Save ();
		} else {
			GameData.Instance._gmSt._uiMN._UILabelList [2].text = Localization.Get ("GAMEMSG_TXT58");
			GameData.Instance._gmSt._uiMN._UILabelList [2].GetComponent<TweenAlpha> ().enabled = true;
		}
	}

	/// <summary>
	/// Returns six uppercase hex digits RRGGBB; alpha is dropped, so hexToColor on the result gives
	/// full opacity.
	/// </summary>
	public static string colorToHex( Color32 color )
	{
		string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
		return hex;
	}
	
	/// <summary>
	/// After stripping 0x and #, at least six characters must remain or Substring throws, and
	/// non-hex digits make byte.Parse throw; exactly eight characters add alpha, any other length
	/// keeps 255.
	/// </summary>
	public static Color hexToColor(string hex )
	{
		hex = hex.Replace ("0x", "");//in case the string is formatted 0xFFFFFF
		hex = hex.Replace ("#", "");//in case the string is formatted #FFFFFF
		byte a = 255;//assume fully visible unless specified in hex
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		//Only use alpha if the string has enough characters
		if (hex.Length == 8){
			a = byte.Parse(hex.Substring(6,2), System.Globalization.NumberStyles.HexNumber);
		}
		return new Color32(r,g,b,a);
	}

	/// <summary>
	/// Only the icon at num stays on. With the stat panel open, the selected image slides in and
	/// any other visible image slides out and hides when done; with it closed, other images hide at
	/// once and the selected one is left as it was.
	/// </summary>
	public void SetPlayerICon(int num)
	{
		for(int i = 0; i < _playerIcon.Count; i++ )
		{
			if(i == num)
			{
				_playerIcon[i].SetActive(true);
				if(_statStatus.activeInHierarchy)
				{
					_playerImg[i].SetActive(true);
					TweenPostionImgObj(_playerImg[i]);
				}
			}
			else
			{
				_playerIcon[i].SetActive(false);
				if(_statStatus.activeInHierarchy)
				{
					if(_playerImg[i].activeInHierarchy)
						TweenPlayerReverse(_playerImg[i]);
				}
				else
				{
					_playerImg[i].SetActive(false);
				}
			}
		}
	}

	public void TweenPostionImgObj(GameObject _obj)
	{
		TweenPosition _tween = _obj.GetComponent<TweenPosition>();
		// Moves the endpoint whose x is 1000 into from, if one endpoint has that x, so the image
		// slides from there; TweenPlayerReverse does the opposite.
		if(_tween.from.x != 1000)
		{
			Vector3 saveFrom = _tween.from;
			Vector3 saveTo = _tween.to;
			_tween.from = saveTo;
			_tween.to = saveFrom;
		}
		
		// ResetToBeginning before PlayForward restarts a tween that already ran from its from
		// position.
		_tween.ResetToBeginning();
		_tween.PlayForward();
		_tween.AddOnFinished(CloseNone);
		_tween.enabled = true;
	}
	
	public void TweenPlayerReverse(GameObject _obj)
	{
		TweenPosition _tween = _obj.GetComponent<TweenPosition>();
		
		// Moves the x-1000 endpoint into to, so the image slides toward it and CloseObj then
		// deactivates it.
		if(_tween.from.x == 1000)
		{
			Vector3 saveFrom = _tween.from;
			Vector3 saveTo = _tween.to;
			_tween.from = saveTo;
			_tween.to = saveFrom;
		}
		_tween.ResetToBeginning();
		_tween.PlayForward();
		// Only the latest object is kept, so CloseObj deactivates whichever image was passed here
		// last.
		_saveCloseImg = _obj;
		_tween.AddOnFinished(CloseObj);
		_tween.enabled = true;
	}
	public GameObject _nowSelectedImgIcon;
	public GameObject _saveCloseImg;
	
	public void CloseObj()
	{
		_saveCloseImg.SetActive(false);
	}
	public void CloseNone()
	{
	}
	
	public void ShowNormalStatus()
	{
		_normalStatus.SetActive(true);
		_statStatus.SetActive (false);
	}
	
	public void ShowStatStatus()
	{
		_statStatus.SetActive (true);
		SetPlayerICon(GameData.Instance._nowSelected._myHeroNum);
	}

	public int _nowSelect = 0;
	/// <summary>
	/// Alternates per call: 0 shows the normal panel, 1 shows the stat panel and slides in the
	/// selected hero image, then _nowSelect advances and wraps back to 0.
	/// </summary>
	public void SwitchInfoMode()
	{
		switch(_nowSelect)
		{
		case 0:
			_normalStatus.SetActive(true);
			_statStatus.SetActive (false);
			break;
		case 1:
			_statStatus.SetActive (true);
			SetPlayerICon(GameData.Instance._nowSelected._myHeroNum);
			break;
		}
		_nowSelect++;
		if(_nowSelect > 1)
		{
			_nowSelect = 0;
		}

		// The move-mode label refreshes silently, but ShowNowAttackMode posts the attack-mode
		// message on every switch.
		SetBasicMoveMode ();
		ShowNowAttackMode ();
	}

	public UILabel _attackModeText;
	public UILabel _moveModeText;
	public void SetPlayerMoveMode()
	{
		// Cycles normal → DodgeFirst → targetOnly → normal, then shows the new mode's digit and
		// message.
		switch(_playerST._targetStretegy)
		{
		case player.TargetStrategy.normal: _playerST._targetStretegy = player.TargetStrategy.DodgeFirst; break;
		case player.TargetStrategy.DodgeFirst: _playerST._targetStretegy = player.TargetStrategy.targetOnly; break;
		case player.TargetStrategy.targetOnly: _playerST._targetStretegy = player.TargetStrategy.normal; break;
		}
		
		ShowNowMoveMode ();	
	}

	public void SetBasicMoveMode()
	{
		// Label digits 0, 1, 2 follow the cycle order; unlike ShowNowMoveMode, no message is
		// posted.
		switch(_playerST._targetStretegy)
		{
		case player.TargetStrategy.normal: _moveModeText.text = "0"; break;
		case player.TargetStrategy.DodgeFirst: _moveModeText.text = "1";; break;
		case player.TargetStrategy.targetOnly: _moveModeText.text = "2"; break;
		}
	}

	public void ShowNowMoveMode()
	{
		switch(_playerST._targetStretegy)
		{
		case player.TargetStrategy.normal: GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT128")); _moveModeText.text = "0"; break;
		case player.TargetStrategy.DodgeFirst: GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT129")); _moveModeText.text = "1";; break;
		case player.TargetStrategy.targetOnly: GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT130")); _moveModeText.text = "2"; break;
		}
	}

	public void SetPlayerAttackMode()
	{
		// Cycles normal → Hpfrsit → longfirst → bossFirst → normal; label digits 0 to 3 follow
		// this order.
		switch(_playerST._attackStrategy)
		{
		case player.AttackStrategy.normal: _playerST._attackStrategy = player.AttackStrategy.Hpfrsit; break;
		case player.AttackStrategy.Hpfrsit: _playerST._attackStrategy = player.AttackStrategy.longfirst; break;
		case player.AttackStrategy.longfirst: _playerST._attackStrategy = player.AttackStrategy.bossFirst; break;
		case player.AttackStrategy.bossFirst: _playerST._attackStrategy = player.AttackStrategy.normal; break;
		}		
		
		ShowNowAttackMode ();
	}

	public void SetBasicAttackMode()
	{
		switch(_playerST._attackStrategy)
		{
		case player.AttackStrategy.normal: _attackModeText.text = "0"; break;
		case player.AttackStrategy.Hpfrsit: _attackModeText.text = "1"; break;
		case player.AttackStrategy.longfirst: _attackModeText.text = "2"; break;
		case player.AttackStrategy.bossFirst: _attackModeText.text = "3"; break;
		}	
	}

	public void ShowNowAttackMode()
	{
		// Same digits as SetBasicAttackMode, plus a localized message for each mode.
		switch(_playerST._attackStrategy)
		{
		case player.AttackStrategy.normal: GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT131")); _attackModeText.text = "0"; break;
		case player.AttackStrategy.Hpfrsit: GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT132")); _attackModeText.text = "1"; break;
		case player.AttackStrategy.longfirst: GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT133")); _attackModeText.text = "2"; break;
		case player.AttackStrategy.bossFirst: GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT152")); _attackModeText.text = "3"; break;
		}	
	}
}
