/*
 * Runs an upgrade screen with three tabs: hero skill levels, weapon upgrades and ad-reward
 * upgrades. Each is paid for with orbs or diamonds held in the shared GameData singleton. Awake
 * registers this component on GameData and loads seven JSON skill tables into _heroSkill, so that
 * Start can draw a default view of every tab. Each tab follows the same path: a selector method
 * stores the chosen index and its price in fields, a confirm popup is opened with callbacks passed
 * as method-name strings, and a Processing method checks the balance, deducts the price, raises a
 * level in GameData, redraws the panel and saves. Opening and closing steps write GameData's
 * _uiState, using 23 as the value to go back to.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MiniJSON;

/// <summary>
/// Awake overwrites GameData.Instance._toxinRnDSkillMN, so if a second copy of this component were
/// loaded, the later one would become the registered instance.
/// </summary>
public class ToxinRnDSkill : MonoBehaviour
{
	//인식번호
	public int _number;

	//스킬 설명에 들어가는 제목 부분
	public UILabel _skillTitle;

	//lv up 되기 전의 스킬 명
	public UILabel _beforeSkillTitle;

	//lv up 되기 전의 스킬 설명
	public UILabel _beforeSkillDescription;

	//lv up 되고 나서의 스킬 명
	public UILabel _afterSkillTitle;

	//lv up 되고 나서의 스킬 설명
	public UILabel _afterSkillDescription;

	//스킬 lv up 버튼 오브젝트
	public GameObject _lvUPBtn;

	//스킬 lv up 버튼 안의 텍스트
	public UILabel _lvUpText;

	/// <summary>
	/// Shared fade tween for the description area. SetSkillText, SetValueIcon and SetAdsIcon all
	/// restart it, so changing the selection on any of the three tabs replays the same fade.
	/// </summary>
	public TweenAlpha _alphaChange;

	//토닉연구소 오브젝트 열고 닫는 오브젝트
	public GameObject _toxinRndCenter;

	//토닉연구소 오브젝트 열고 닫는용
	public TweenScale _scale;
	/// <summary>
	/// Paired with _scale above. OpenToxinRndCenter re-enables and rewinds both each time the
	/// screen opens, so the open animation starts from its first frame on every opening, not only
	/// the first.
	/// </summary>
	public TweenAlpha _alpha;

	//토닉연구소 오브젝트 check
	public bool _toxinRndOpen;

	//토닉버튼
	public GameObject _toxinButton;

	//돈이 얼마가 드는지 체크
	public int _costType;

	//cost값
	public int _costValue;

	//몇레벨인지 보여주는 Text
	public UILabel _nowLableText;

	//몇레벨인지 보여주는 bar
	public UISprite _lvBar;

	//영웅 업그레이드 최종 체크 오브젝트
	public GameObject _skillObj;
	/// <summary>
	/// Confirm dialog for a skill purchase. PurchaseSkill hands it a message and two callbacks as
	/// method names on this GameObject, so renaming ProcessingSkillUP or ClosePurchasePop means
	/// changing those string arguments to match.
	/// </summary>
	public MsgPopUpMN _skillObjMN;

	/// <summary>
	/// One icon per hero index, in the same order as the 0–6 keys of _heroSkill. SetIcon shows only
	/// the entry whose position equals the selected index and hides the rest.
	/// </summary>
	public List<GameObject> _skillIconList = new List<GameObject>();

	//게임 진행시 영웅 리스트
	public List<player> _playerList = new List<player>();

	/// <summary>
	/// Indexed by hero number, like _playerList. ProcessingSkillUP turns _effectForPurchase off and
	/// back on, so the list needs an entry for every hero that can be upgraded.
	/// </summary>
	public List<UIButtonMN> _uiButtonMN = new List<UIButtonMN>();

	/// <summary>
	/// Weapon tab states. SetWeaponView(true) shows _notSeletect, the idle view, and
	/// SetWeaponView(false) shows _selected together with the _selectedObj highlight.
	/// </summary>
	public GameObject _notSeletect;
	public GameObject _selected;

	/// <summary>
	/// One row of a hero's skill table, one row per level. Row i describes level i + 1, and
	/// SetSkillText reads the current row together with the next one.
	/// </summary>
	public struct SkillData
	{
		/// <summary>
		/// The main skill value. Most heroes show it multiplied by 100, so a stored 0.15 is shown
		/// as 15. Heroes 4 and 5 do not show it at all.
		/// </summary>
		public float _sk;
		public float _skVal1;
		public float _skVal2;
		/// <summary>
		/// 1 means the upgrade is paid with orbs and 2 with diamonds. SetSkillText copies this into
		/// _costType. Any other value leaves the previous _costType and _costValue in place.
		/// </summary>
		public int _costType;
		/// <summary>
		/// The price of upgrading from this row's level to the next. SetSkillText reads it from the
		/// current row, not from the next one.
		/// </summary>
		public int _cost;
	}

	/// <summary>
	/// Filled once by SetPlayerSkillData. The key is the hero index (0–6) and the list index is
	/// level minus one. A hero at level 10 reads row 9, and a hero at level 9 also reads row 9 as
	/// its next level, so each table needs ten rows for the upper levels to work.
	/// </summary>
	public Dictionary<int, List <SkillData>> _heroSkill = new Dictionary<int, List<SkillData>>();

	/// <summary>
	/// Detail labels for the selected weapon item. One of the Set… weapon methods such as SetSword4
	/// fills them from GameData._limitedLevel.
	/// </summary>
	public UILabel _weaponTitle;
	public UILabel _weaponText;
	public UILabel _weaponValue;

	/// <summary>
	/// Icon positions, indexed by _wsNum 0–9. The weapon setters move _selectedObj onto the chosen
	/// icon, so the list needs ten entries.
	/// </summary>
	public List<Transform> _weaponIconList = new List<Transform>();

	/// <summary>
	/// Currency icons for the weapon price. SetValueIcon shows the orb icon when its argument is
	/// true and the diamond icon when it is false, and each weapon setter picks the one that
	/// matches the currency ProcessingWSUP will charge.
	/// </summary>
	public GameObject _orbIcon;
	public GameObject _diamondIcon;

	/// <summary>
	/// Highlight frame that is placed on the chosen weapon icon. SetWeaponView(true) hides it.
	/// </summary>
	public GameObject _selectedObj;

	/// <summary>
	/// Shared popup layer. OpenPopWeapon and OpenPopAds show it, and ClosePopAds hides it again,
	/// both on cancel and at the start of each Processing method.
	/// </summary>
	public GameObject _popUpIcon;

	/// <summary>
	/// Confirm dialog shared by the weapon and ad tabs. Both flows use ClosePopAds as the cancel
	/// callback.
	/// </summary>
	public MsgPopUpMN _msgPopUpMN;

	/// <summary>
	/// The selected weapon item (0–9) and its current price. Only the weapon setters write them,
	/// and OpenPopWeapon and ProcessingWSUP read them, so a setter has to run before the popup
	/// opens. Otherwise the defaults, index 0 and price 0, are used.
	/// </summary>
	public int _wsNum;
	public int _wsValue;

	/// <summary>
	/// The three tab roots: skill, weapon and ad, in that order. SelectSkill, SelectWeapon and
	/// SelectAD each turn one of them on, so the list needs at least three entries.
	/// </summary>
	public List<GameObject> _LabList = new List<GameObject>();

	/// <summary>
	/// Ad tab states, switched by SetAdsView: 0 shows the idle view, 1 shows a purchasable item,
	/// and 2 shows the maxed-out view.
	/// </summary>
	public GameObject _notSeletectForAds;
	public GameObject _selectedForAds;
	public GameObject _maxForAds;
	public UILabel _maxText;
	public UILabel _TitleForAds;
	public UILabel _TextForAds;
	public UILabel _ValueForAds;
	public GameObject _orbIconForAds;
	public GameObject _diamondIconForAds;
	/// <summary>
	/// Icon positions for the four ad upgrades, indexed by _adsNum 0–3. _selectedObjForAds is moved
	/// onto the chosen one.
	/// </summary>
	public List<Transform> _IconListForAds = new List<Transform>();
	public GameObject _selectedObjForAds;

	/// <summary>
	/// The selected ad upgrade (0–3) and its price. The SetAds… selectors write them, and
	/// OpenPopAds and ProcessingAdsUP read them. _adsValue is only refreshed while the item is
	/// below level 20, so on the max view it keeps the last computed price.
	/// </summary>
	public int _adsNum;
	public int _adsValue;

	/// <summary>
	/// Registration and data loading happen in Awake so that _heroSkill is filled before Start
	/// calls SetSkillText(0). SetSkillText indexes _heroSkill directly and would fail on an empty
	/// dictionary.
	/// </summary>
	void Awake()
	{
		GameData.Instance._toxinRnDSkillMN = this;
		SetPlayerSkillData();
		Debug.Log ("done");
	}

	/// <summary>
	/// Draws a default state for every tab: hero 0 on the skill tab, the idle ad view, and the idle
	/// weapon view.
	/// </summary>
	void Start()
	{
		SetSkillText(0);
		SetAdsView (0);
		SetWeaponView (true);
	}

	/// <summary>
	/// Loads Resources text assets named SkillData/0 through SkillData/6 and parses each one with
	/// MiniJSON as an array of objects. A missing asset, a top-level value that is not an array, or
	/// a row without one of the five keys throws and stops the loading of all later heroes. Calling
	/// the method twice throws, because Dictionary.Add rejects an existing key.
	/// </summary>
	public void SetPlayerSkillData()
	{
		for(int i = 0; i < 7; i++)
		{
			string _name = string.Format(@"SkillData/{0}", i);
			
			TextAsset _txAsset = (TextAsset)Resources.Load(_name);
			string _str = _txAsset.text;
			
			List <SkillData> _temp = new List<SkillData>();
			// MiniJSON returns numbers as long or double depending on the text. The Convert calls
			// below accept either, so the JSON can write 5 or 5.0 for any field.
			List<object> _list = Json.Deserialize(_str) as List<object>;
			
			for(int j = 0; j < _list.Count; j++)
			{
				Dictionary<string, object> _dic = _list[j] as Dictionary<string, object>;
				
				SkillData _data = new SkillData();
				_data._sk = Convert.ToSingle( _dic["Sk"] );
				_data._skVal1 = Convert.ToSingle( _dic["SkVal1"] );
				_data._skVal2 = Convert.ToSingle( _dic["SkVal2"] );
				_data._costType = Convert.ToInt32( _dic["CostType"] );
				_data._cost = Convert.ToInt32( _dic["Cost"] );
				
				_temp.Add (_data);
			}
			// The list order matches the order in the JSON file, so the file's rows must already
			// be sorted by level. Row 0 is level 1.
			_heroSkill.Add (i, _temp);
		}
		Debug.Log (_heroSkill.Count);
	}

	//스킬 업그레이드 UI 소환되면서 텍스트 나오는 함수
	public void SetSkillText(int _num)
	{
		// Shows the selected hero's icon and replays the fade before the labels change. The index
		// is also stored in _number, because PurchaseSkill and ProcessingSkillUP read _number
		// later, not the argument.
		SetIcon(_num);
		_alphaChange.ResetToBeginning();
		_alphaChange.enabled = true;
		_number = _num;
		// Every case below works the same way. _heroSkillLV holds a 1-based level and _level is
		// the 0-based row. For example, a stored level of 3 gives _level 2, the label "LV.3", a
		// bar fill of 0.3, the before row 2, and the after row 3 labelled "LV.4". A stored level
		// of 0 would index row -1 and throw.
		int _level = 0;
		SkillData _dataN = new SkillData();
		SkillData _dataN1 = new SkillData();

		switch (_num) 
		{
		case 0:
			_skillTitle.text = string.Format("{0} {1}", Localization.Get("HERO_DARKMIRROR"), Localization.Get("TOXIN_MSG17"));
			_level = GameData.Instance._heroSkillLV[_number] - 1;
			_nowLableText.text = string.Format("LV.{0}", (_level + 1).ToString());
			// Ten levels fill the bar. A stored level of 10 gives 10 × 0.1 = 1.0.
			_lvBar.fillAmount = (_level + 1) * 0.1f;
			_dataN = _heroSkill[_number][_level];
			
			_beforeSkillTitle.text = string.Format("LV.{0}", (_level+1));
			_beforeSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG5"), _dataN._sk * 100, _dataN._skVal1, _dataN._skVal2);

			// Row 9 is level 10, the last level shown. Below it the next level and the upgrade
			// button are shown. At level 10 both are hidden and _costType and _costValue keep
			// whatever was set earlier.
			if (_level < 9)
			{
				_dataN1 = _heroSkill[_number][_level + 1];
				_afterSkillTitle.text = string.Format("LV.{0}", (_level + 2));
				_afterSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG5"), _dataN1._sk * 100, _dataN1._skVal1, _dataN1._skVal2);

				// The price is taken from the current row (_dataN), not from the next one, so each
				// row stores the cost of leaving its own level. This value is what
				// ProcessingSkillUP will charge.
				switch(_dataN._costType)
				{
				case 1:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG18"), _dataN._cost);
					_costType = 1;
					_costValue = _dataN._cost;
					break;
				case 2:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG19"), _dataN._cost);
					_costType = 2;
					_costValue = _dataN._cost;
					break;
				}
				// The parent of _afterSkillTitle is the whole next-level block, so toggling it
				// hides the title and the description together.
				_afterSkillTitle.transform.parent.gameObject.SetActive(true);
				_lvUPBtn.SetActive(true);
			}
			else
			{
				_afterSkillTitle.transform.parent.gameObject.SetActive(false);
				_lvUPBtn.SetActive(false);
			}
			break;
		case 1:
			_skillTitle.text = string.Format("{0} {1}", Localization.Get("HERO_CUDA"), Localization.Get("TOXIN_MSG17"));
			_level = GameData.Instance._heroSkillLV[_number] - 1;
			_nowLableText.text = string.Format("LV.{0}", (_level + 1).ToString());
			_lvBar.fillAmount = (_level + 1) * 0.1f;
			_dataN = _heroSkill[_number][_level];
			
			_beforeSkillTitle.text = string.Format("LV.{0}", (_level+1));
			// This hero's format takes only two values, _sk as a percentage and _skVal1 as it is.
			// _skVal2 is loaded but not shown.
			_beforeSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG6"), _dataN._sk * 100, _dataN._skVal1);
			
			if (_level < 9)
			{
				_dataN1 = _heroSkill[_number][_level + 1];
				_afterSkillTitle.text = string.Format("LV.{0}", (_level + 2));
				_afterSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG6"), _dataN1._sk  * 100, _dataN1._skVal1);
				
				switch(_dataN._costType)
				{
				case 1:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG18"), _dataN._cost);
					_costType = 1;
					_costValue = _dataN._cost;
					break;
				case 2:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG19"), _dataN._cost);
					_costType = 2;
					_costValue = _dataN._cost;
					break;
				}
				_afterSkillTitle.transform.parent.gameObject.SetActive(true);
				_lvUPBtn.SetActive(true);
			}
			else
			{
				_afterSkillTitle.transform.parent.gameObject.SetActive(false);
				_lvUPBtn.SetActive(false);
			}
			break;
		case 2:
			_skillTitle.text = string.Format("{0} {1}", Localization.Get("HERO_YHP"), Localization.Get("TOXIN_MSG17"));
			_level = GameData.Instance._heroSkillLV[_number] - 1;
			_nowLableText.text = string.Format("LV.{0}", (_level + 1).ToString());
			_lvBar.fillAmount = (_level + 1) * 0.1f;
			_dataN = _heroSkill[_number][_level];
			
			_beforeSkillTitle.text = string.Format("LV.{0}", (_level+1));
			// Unlike the other heroes, this one shows both values multiplied by 100, so a _skVal1
			// of 0.2 is shown as 20.
			_beforeSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG7"), _dataN._sk * 100, _dataN._skVal1 * 100);
			
			if (_level < 9)
			{
				_dataN1 = _heroSkill[_number][_level + 1];
				_afterSkillTitle.text = string.Format("LV.{0}", (_level + 2));
				_afterSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG7"), _dataN1._sk * 100, _dataN1._skVal1 * 100);
				
				switch(_dataN._costType)
				{
				case 1:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG18"), _dataN._cost);
					_costType = 1;
					_costValue = _dataN._cost;
					break;
				case 2:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG19"), _dataN._cost);
					_costType = 2;
					_costValue = _dataN._cost;
					break;
				}
				_afterSkillTitle.transform.parent.gameObject.SetActive(true);
				_lvUPBtn.SetActive(true);
			}
			else
			{
				_afterSkillTitle.transform.parent.gameObject.SetActive(false);
				_lvUPBtn.SetActive(false);
			}
			break;
		case 3:
			_skillTitle.text = string.Format("{0} {1}", Localization.Get("HERO_ANOLTA"), Localization.Get("TOXIN_MSG17"));
			_level = GameData.Instance._heroSkillLV[_number] - 1;
			_nowLableText.text = string.Format("LV.{0}", (_level + 1).ToString());
			_lvBar.fillAmount = (_level + 1) * 0.1f;
			_dataN = _heroSkill[_number][_level];
			
			_beforeSkillTitle.text = string.Format("LV.{0}", (_level+1));
			_beforeSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG8"), _dataN._sk * 100, _dataN._skVal1);
			
			if (_level < 9)
			{
				_dataN1 = _heroSkill[_number][_level + 1];
				_afterSkillTitle.text = string.Format("LV.{0}", (_level + 2));
				_afterSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG8"), _dataN1._sk * 100, _dataN1._skVal1);
				
				switch(_dataN._costType)
				{
				case 1:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG18"), _dataN._cost);
					_costType = 1;
					_costValue = _dataN._cost;
					break;
				case 2:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG19"), _dataN._cost);
					_costType = 2;
					_costValue = _dataN._cost;
					break;
				}
				_afterSkillTitle.transform.parent.gameObject.SetActive(true);
				_lvUPBtn.SetActive(true);
			}
			else
			{
				_afterSkillTitle.transform.parent.gameObject.SetActive(false);
				_lvUPBtn.SetActive(false);
			}
			break;
		case 4:
			_skillTitle.text = string.Format("{0} {1}", Localization.Get("HERO_SHADOL"), Localization.Get("TOXIN_MSG17"));
			_level = GameData.Instance._heroSkillLV[_number] - 1;
			_nowLableText.text = string.Format("LV.{0}", (_level + 1).ToString());
			_lvBar.fillAmount = (_level + 1) * 0.1f;
			_dataN = _heroSkill[_number][_level];
			
			_beforeSkillTitle.text = string.Format("LV.{0}", (_level+1));
			// Only _skVal1 is shown for this hero, as a percentage. The _sk column is ignored in
			// the text.
			_beforeSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG9"), _dataN._skVal1 * 100);
			
			if (_level < 9)
			{
				_dataN1 = _heroSkill[_number][_level + 1];
				_afterSkillTitle.text = string.Format("LV.{0}", (_level + 2));
				_afterSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG9"), _dataN1._skVal1 * 100);
				
				switch(_dataN._costType)
				{
				case 1:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG18"), _dataN._cost);
					_costType = 1;
					_costValue = _dataN._cost;
					break;
				case 2:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG19"), _dataN._cost);
					_costType = 2;
					_costValue = _dataN._cost;
					break;
				}
				_afterSkillTitle.transform.parent.gameObject.SetActive(true);
				_lvUPBtn.SetActive(true);
			}
			else
			{
				_afterSkillTitle.transform.parent.gameObject.SetActive(false);
				_lvUPBtn.SetActive(false);
			}
			break;
		case 5:
			_skillTitle.text = string.Format("{0} {1}", Localization.Get("HERO_TOXIN"), Localization.Get("TOXIN_MSG17"));
			_level = GameData.Instance._heroSkillLV[_number] - 1;
			_nowLableText.text = string.Format("LV.{0}", (_level + 1).ToString());
			_lvBar.fillAmount = (_level + 1) * 0.1f;
			_dataN = _heroSkill[_number][_level];
			
			_beforeSkillTitle.text = string.Format("LV.{0}", (_level+1));
			// Only _skVal1 is shown for this hero, as it is stored. There is no percentage scaling
			// here.
			_beforeSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG10"), _dataN._skVal1);
			
			if (_level < 9)
			{
				_dataN1 = _heroSkill[_number][_level + 1];
				_afterSkillTitle.text = string.Format("LV.{0}", (_level + 2));
				_afterSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG10"), _dataN1._skVal1);
				
				switch(_dataN._costType)
				{
				case 1:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG18"), _dataN._cost);
					_costType = 1;
					_costValue = _dataN._cost;
					break;
				case 2:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG19"), _dataN._cost);
					_costType = 2;
					_costValue = _dataN._cost;
					break;
				}
				_afterSkillTitle.transform.parent.gameObject.SetActive(true);
				_lvUPBtn.SetActive(true);
			}
			else
			{
				_afterSkillTitle.transform.parent.gameObject.SetActive(false);
				_lvUPBtn.SetActive(false);
			}
			break;
		case 6:
			_skillTitle.text = string.Format("{0} {1}", Localization.Get("HERO_HOLYSHIELD"), Localization.Get("TOXIN_MSG17"));
			_level = GameData.Instance._heroSkillLV[_number] - 1;
			_nowLableText.text = string.Format("LV.{0}", (_level + 1).ToString());
			_lvBar.fillAmount = (_level + 1) * 0.1f;
			_dataN = _heroSkill[_number][_level];
			
			_beforeSkillTitle.text = string.Format("LV.{0}", (_level+1));
			_beforeSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG11"), _dataN._sk * 100, _dataN._skVal1);
			
			if (_level < 9)
			{
				_dataN1 = _heroSkill[_number][_level + 1];
				_afterSkillTitle.text = string.Format("LV.{0}", (_level + 2));
				_afterSkillDescription.text = string.Format(Localization.Get("TOXIN_MSG11"), _dataN1._sk * 100, _dataN1._skVal1);
				
				switch(_dataN._costType)
				{
				case 1:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG18"), _dataN._cost);
					_costType = 1;
					_costValue = _dataN._cost;
					break;
				case 2:
					_lvUpText.text = string.Format(Localization.Get("TOXIN_MSG19"), _dataN._cost);
					_costType = 2;
					_costValue = _dataN._cost;
					break;
				}
				_afterSkillTitle.transform.parent.gameObject.SetActive(true);
				_lvUPBtn.SetActive(true);
			}
			else
			{
				_afterSkillTitle.transform.parent.gameObject.SetActive(false);
				_lvUPBtn.SetActive(false);
			}
			break;
		}
	}

	//토닉연구소 오브젝트 열기
	public void OpenToxinRndCenter()
	{
		// Sets the state value that ClosePurchasePop and ClosePopAds return to. The skill tab is
		// then redrawn for the hero currently selected in GameData, not for the last one shown.
		GameData.Instance._uiMN._uiState = 23;
		_number = GameData.Instance._nowSelected._myHeroNum;
		SetSkillText(_number);
		
		// Stops scaled game time while the screen is open. CloseToxinRndCenter sets it back to 1,
		// so any other timeScale in effect before opening is not restored.
		Time.timeScale = 0;
		_toxinRndOpen = true;
		_toxinRndCenter.SetActive(true);
		_scale.enabled = true;
		_scale.ResetToBeginning();
		_alpha.enabled = true;
		_alpha.ResetToBeginning();
	}

	//토닉연구소 오브젝트 닫기
	public void CloseToxinRndCenter()
	{
		// Unlike the popup closers, which return to 23, this resets the shared state to the
		// nothing value, because the whole screen is leaving.
		GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
		Time.timeScale = 1;
		_toxinRndOpen = false;
		_toxinRndCenter.SetActive(false);
	}

	public void SetIcon(int _num)
	{
		// Only the icon whose position equals _num stays active. An out-of-range _num hides every
		// icon.
		for(int i = 0; i < _skillIconList.Count; i++)
		{
			if( _num == i)
			{
				_skillIconList[i].SetActive(true);
			}
			else
			{
				_skillIconList[i].SetActive(false);
			}
		}
	}

	public void PurchaseSkill(){
		// A hero whose entry in _heroHaveChk is 0 cannot be upgraded. The shared toast
		// (UIObjList[2]) shows the message instead, and no dialog opens.
		if (GameData.Instance._heroHaveChk [_number] != 0) {
			// The message depends on the currency set by the last SetSkillText. If _costType is
			// neither 1 nor 2, no SetButton call is made, but the dialog object is still activated
			// below with whatever it held before.
			switch (_costType) {
			case 1:
				_skillObjMN.SetButton( string.Format(Localization.Get("TOXIN_MSG12"),_costValue), gameObject, "ProcessingSkillUP", gameObject, "ClosePurchasePop");
				break;
			case 2:
				_skillObjMN.SetButton( string.Format(Localization.Get("TOXIN_MSG13"),_costValue), gameObject, "ProcessingSkillUP", gameObject, "ClosePurchasePop");
				break;
			}
			// Moves the state on to the purchase-confirm value. ClosePurchasePop sets it back to
			// 23 whether the purchase goes ahead or is cancelled.
			GameData.Instance._uiMN._uiState = 24;
			_skillObj.SetActive(true);
		} else {
			// The shared toast is shown by enabling the TweenAlpha on UIObjList[2] and writing the
			// text into that object's first child label. The same two lines appear throughout the
			// file.
			GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
			GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("TOXIN_MSG14");
		}
	}

	public void ClosePurchasePop()
	{
		GameData.Instance._uiMN._uiState = 23;
		_skillObj.SetActive(false);
	}

	/// <summary>
	/// The confirm callback for skill purchases. It charges _costValue in the currency from
	/// _costType, both cached by SetSkillText, and then raises the hero's level. It does not check
	/// _level again, so it relies on the upgrade button being hidden at level 10.
	/// </summary>
	public void ProcessingSkillUP()
	{
		// The PlayerPrefs flag is written as soon as this runs for hero 4, before the balance is
		// checked, so a failed payment still sets it.
		if (_number == 4) {
			PlayerPrefs.SetInt ("ShadolLVChk", 1);
		}
		// _chk becomes true only when the chosen currency covers the price. A _costType other than
		// 1 or 2 matches no case, so nothing is charged and the level stays the same.
		bool _chk = false;
		
		//재화 구분에 따라 달라짐
		switch (_costType) 
		{
		case 1:
			if(GameData.Instance._playerTotalOrb >= _costValue)
			{
				_chk = true;
				GameData.Instance._playerTotalOrb -= _costValue;
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
			}
			break;
		case 2:
			if(GameData.Instance._playerTotalDiamond >= _costValue)
			{
				_chk = true;
				GameData.Instance._playerTotalDiamond -= _costValue;
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT64");
			}
			break;
		}
		if(_chk)
		{
			// The effect is switched off and on again so that it starts over each time. The level
			// goes up before SetSkillText, so the panel, the next price and _costValue are
			// recomputed for the new level before SetSkillValue reads it.
			_uiButtonMN [_number]._effectForPurchase.SetActive (false);
			GameData.Instance._heroSkillLV[_number]++;
			SetSkillText(_number);
			_playerList[_number].SetSkillValue();
			_uiButtonMN [_number]._effectForPurchase.SetActive (true);
			GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
			GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("TOXIN_MSG15");
			// The save is skipped while the startup loading flag is false. The purchase itself
			// stays applied in memory. The weapon and ad paths save without this check.
			if (GameData.Instance._startMN._loadingDone) {
				GameData.Instance._serialData.Save ();
			}
		}
		// Runs on success and on failure, so the dialog always closes and the state returns to 23.
		ClosePurchasePop();
	}

	/// <summary>
	/// Only shows a fixed toast message. Nothing is bought or changed.
	/// </summary>
	public void notyet()
	{
		GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
		GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text =Localization.Get("GAMEMSG_TXT88");
	}

	public void SetWeaponView(bool _chk)
	{
		// true shows the idle placeholder and hides the highlight. false shows the details view,
		// which every weapon setter selects before filling it.
		switch (_chk) {
		case false:
			_notSeletect.SetActive (false);
			_selected.SetActive (true);
			_selectedObj.SetActive (true);
			break;
		case true:
			_notSeletect.SetActive (true);
			_selected.SetActive (false);
			_selectedObj.SetActive (false);
			break;
		}
	}

	public void SetValueIcon(bool _chk)
	{
		// Restarts the same fade tween used by the skill tab, so the weapon details fade in each
		// time the selection changes.
		_alphaChange.enabled = true;
		_alphaChange.ResetToBeginning ();
		switch (_chk) {
		case false:
			_orbIcon.SetActive (false);
			_diamondIcon.SetActive (true);
			break;
		case true:
			_orbIcon.SetActive (true);
			_diamondIcon.SetActive (false);
			break;
		}
	}

	/// <summary>
	/// The weapon setters only differ in index, currency, text keys and price multiplier. Each one
	/// takes the level L from _limitedLevel[_wsNum] and shows L+1 as the level on offer. The bonus
	/// text is 30 + (L+1) × 10, so L = 0 gives 40, and this item costs (L+1) × 5000 orbs, 5000 at L
	/// = 0. No upper level limit is checked.
	/// </summary>
	public void SetSword4()
	{
		_wsNum = 0;
		
		SetWeaponView (false);
		
		SetValueIcon(true);
		_weaponTitle.text = string.Format( Localization.Get("GAMEMSG_TXT92"), GameData.Instance._limitedLevel [_wsNum]+1);
		_weaponText.text = string.Format(Localization.Get("GAMEMSG_TXT93"), string.Format("{0}{1}{2}", "[FF00E8FF]", 30 + ((GameData.Instance._limitedLevel [_wsNum]+1) * 10), "[-]"));
		_wsValue = (GameData.Instance._limitedLevel [_wsNum]+1) * 5000;
		_weaponValue.text = _wsValue.ToString ();
		_selectedObj.transform.localPosition = _weaponIconList[_wsNum].localPosition;
	}
	
	/// <summary>
	/// Diamond-priced counterpart of SetSword4: (L+1) × 5 diamonds, so 5 at L = 0 and 10 at L = 1.
	/// The bonus text uses the same 30 + (L+1) × 10 formula.
	/// </summary>
	public void SetSword5()
	{
		_wsNum = 1;
		
		SetWeaponView (false);
		
		SetValueIcon(false);
		_weaponTitle.text = string.Format( Localization.Get("GAMEMSG_TXT94"), GameData.Instance._limitedLevel [_wsNum]+1);
		_weaponText.text = string.Format(Localization.Get("GAMEMSG_TXT95"), string.Format("{0}{1}{2}", "[FF00E8FF]", 30 + ((GameData.Instance._limitedLevel [_wsNum]+1) * 10), "[-]"));
		_wsValue = (GameData.Instance._limitedLevel [_wsNum]+1) * 5;
		_weaponValue.text = _wsValue.ToString();
		_selectedObj.transform.localPosition = _weaponIconList[_wsNum].localPosition;
	}
	
	/// <summary>
	/// Orb-priced like SetSword4, at (L+1) × 5000, and with the same bonus formula. It writes slot
	/// 2 of _limitedLevel.
	/// </summary>
	public void SetBow4()
	{
		_wsNum = 2;
		
		SetWeaponView (false);
		
		SetValueIcon(true);
		_weaponTitle.text = string.Format( Localization.Get("GAMEMSG_TXT96"), GameData.Instance._limitedLevel [_wsNum]+1);
		_weaponText.text = string.Format(Localization.Get("GAMEMSG_TXT97"), string.Format("{0}{1}{2}", "[FF00E8FF]", 30 + ((GameData.Instance._limitedLevel [_wsNum]+1) * 10), "[-]"));
		_wsValue = (GameData.Instance._limitedLevel [_wsNum]+1) * 5000;
		_weaponValue.text = _wsValue.ToString();
		_selectedObj.transform.localPosition = _weaponIconList[_wsNum].localPosition;
	}
	
	/// <summary>
	/// Diamond-priced like SetSword5, at (L+1) × 5, and with the same bonus formula. It writes slot
	/// 3.
	/// </summary>
	public void SetBow5()
	{
		_wsNum = 3;
		
		SetWeaponView (false);
		
		SetValueIcon(false);
		_weaponTitle.text = string.Format( Localization.Get("GAMEMSG_TXT98"), GameData.Instance._limitedLevel [_wsNum]+1);
		_weaponText.text = string.Format(Localization.Get("GAMEMSG_TXT99"), string.Format("{0}{1}{2}", "[FF00E8FF]", 30 + ((GameData.Instance._limitedLevel [_wsNum]+1) * 10), "[-]"));
		_wsValue = (GameData.Instance._limitedLevel [_wsNum]+1) * 5;
		_weaponValue.text = _wsValue.ToString();
		_selectedObj.transform.localPosition = _weaponIconList[_wsNum].localPosition;
	}
	
	/// <summary>
	/// Orb-priced at (L+1) × 5000 for slot 4. Only the text keys differ from SetBow4.
	/// </summary>
	public void SetStaff4()
	{
		_wsNum = 4;
		
		SetWeaponView (false);
		
		SetValueIcon(true);
		_weaponTitle.text = string.Format( Localization.Get("GAMEMSG_TXT100"), GameData.Instance._limitedLevel [_wsNum]+1);
		_weaponText.text = string.Format(Localization.Get("GAMEMSG_TXT101"), string.Format("{0}{1}{2}", "[FF00E8FF]", 30 + ((GameData.Instance._limitedLevel [_wsNum]+1) * 10), "[-]"));
		_wsValue = (GameData.Instance._limitedLevel [_wsNum]+1) * 5000;
		_weaponValue.text = _wsValue.ToString();
		_selectedObj.transform.localPosition = _weaponIconList[_wsNum].localPosition;
	}
	
	/// <summary>
	/// Diamond-priced at (L+1) × 5 for slot 5. Only the text keys differ from SetBow5.
	/// </summary>
	public void SetStaff5()
	{
		_wsNum = 5;
		
		SetWeaponView (false);
		
		SetValueIcon(false);
		_weaponTitle.text = string.Format( Localization.Get("GAMEMSG_TXT102"), GameData.Instance._limitedLevel [_wsNum]+1);
		_weaponText.text = string.Format(Localization.Get("GAMEMSG_TXT103"), string.Format("{0}{1}{2}", "[FF00E8FF]", 30 + ((GameData.Instance._limitedLevel [_wsNum]+1) * 10), "[-]"));
		_wsValue = (GameData.Instance._limitedLevel [_wsNum]+1) * 5;
		_weaponValue.text = _wsValue.ToString();
		_selectedObj.transform.localPosition = _weaponIconList[_wsNum].localPosition;
	}
	
	/// <summary>
	/// Orb-priced at twice the sword and bow rate: (L+1) × 10000, so 10000 at L = 0.
	/// </summary>
	public void SetArmor4()
	{
		_wsNum = 6;
		
		SetWeaponView (false);
		
		SetValueIcon(true);
		_weaponTitle.text = string.Format( Localization.Get("GAMEMSG_TXT104"), GameData.Instance._limitedLevel [_wsNum]+1);
		_weaponText.text = string.Format(Localization.Get("GAMEMSG_TXT105"), string.Format("{0}{1}{2}", "[FF00E8FF]", 30 + ((GameData.Instance._limitedLevel [_wsNum]+1) * 10), "[-]"));
		_wsValue = (GameData.Instance._limitedLevel [_wsNum]+1) * 10000;
		_weaponValue.text = _wsValue.ToString();
		_selectedObj.transform.localPosition = _weaponIconList[_wsNum].localPosition;
	}
	
	/// <summary>
	/// Diamond-priced at (L+1) × 10, twice the rate of the other diamond items. 10 at L = 0.
	/// </summary>
	public void SetArmor5()
	{
		_wsNum = 7;
		
		SetWeaponView (false);
		
		SetValueIcon(false);
		_weaponTitle.text = string.Format( Localization.Get("GAMEMSG_TXT106"), GameData.Instance._limitedLevel [_wsNum]+1);
		_weaponText.text = string.Format(Localization.Get("GAMEMSG_TXT107"), string.Format("{0}{1}{2}", "[FF00E8FF]", 30 + ((GameData.Instance._limitedLevel [_wsNum]+1) * 10), "[-]"));
		_wsValue = (GameData.Instance._limitedLevel [_wsNum]+1) * 10;
		_weaponValue.text = _wsValue.ToString();
		_selectedObj.transform.localPosition = _weaponIconList[_wsNum].localPosition;
	}
	
	/// <summary>
	/// Here the bonus text shows L+1 itself, and the orb price grows as (L+1)^1.2, cut to an
	/// integer. L = 0 costs 1, and L = 9 gives 10^1.2 ≈ 15.85, which is cut to 15.
	/// </summary>
	public void SetAllAttack()
	{
		_wsNum = 8;
		
		SetWeaponView (false);
		
		SetValueIcon(true);
		_weaponTitle.text = string.Format( Localization.Get("GAMEMSG_TXT108"), GameData.Instance._limitedLevel [_wsNum]+1);
		_weaponText.text = string.Format(Localization.Get("GAMEMSG_TXT109"), string.Format("{0}{1}{2}", "[FF00E8FF]", ((GameData.Instance._limitedLevel [_wsNum]+1)), "[-]"));
		_wsValue = (int)Mathf.Pow((GameData.Instance._limitedLevel [_wsNum]+1) * 1.0f, 1.2f);
		_weaponValue.text = _wsValue.ToString();
		_selectedObj.transform.localPosition = _weaponIconList[_wsNum].localPosition;
	}
	
	/// <summary>
	/// Here the bonus text shows (L+1) × 10, and the orb price is (L+1)^1.3, cut to an integer. L =
	/// 0 costs 1, and L = 9 gives 10^1.3 ≈ 19.95, which is cut to 19.
	/// </summary>
	public void SetAllHealth()
	{
		_wsNum = 9;
		
		SetWeaponView (false);
		
		SetValueIcon(true);
		_weaponTitle.text = string.Format( Localization.Get("GAMEMSG_TXT110"), GameData.Instance._limitedLevel [_wsNum]+1);
		_weaponText.text = string.Format(Localization.Get("GAMEMSG_TXT111"), string.Format("{0}{1}{2}", "[FF00E8FF]", ((GameData.Instance._limitedLevel [_wsNum]+1) * 10), "[-]"));
		_wsValue = (int)Mathf.Pow((GameData.Instance._limitedLevel [_wsNum]+1) * 1.0f, 1.3f);
		_weaponValue.text = _wsValue.ToString();
		_selectedObj.transform.localPosition = _weaponIconList[_wsNum].localPosition;
	}
	
	/// <summary>
	/// Builds the confirm text from the cached _wsValue. Even indices and 8 and 9 use
	/// GAMEMSG_TXT112 with the markup used for orb prices, and the odd indices 1, 3, 5 and 7 use
	/// GAMEMSG_TXT113 for diamonds, matching the currency ProcessingWSUP charges. An index outside
	/// 0–9 opens the popup with no text set.
	/// </summary>
	public void OpenPopWeapon()
	{
		GameData.Instance._uiMN._uiState = 27;
		_popUpIcon.SetActive (true);
		string _txt = string.Empty;
		switch (_wsNum) 
		{
		case 0:
			_txt = string.Format(Localization.Get("GAMEMSG_TXT112"),string.Format("{0}{1}{2}", "[985DFFFF]", _wsValue, "[-]"));
			_msgPopUpMN.SetButton(_txt, gameObject, "ProcessingWSUP", gameObject, "ClosePopAds");
			break;
		case 1:
			_txt = string.Format(Localization.Get("GAMEMSG_TXT113"), string.Format("{0}{1}{2}", "[5ACFFFFF]", _wsValue, "[-]"));
			_msgPopUpMN.SetButton(_txt, gameObject, "ProcessingWSUP", gameObject, "ClosePopAds");
			break;
		case 2:
			_txt = string.Format(Localization.Get("GAMEMSG_TXT112"), string.Format("{0}{1}{2}", "[985DFFFF]", _wsValue, "[-]"));
			_msgPopUpMN.SetButton(_txt, gameObject, "ProcessingWSUP", gameObject, "ClosePopAds");
			break;
		case 3:
			_txt = string.Format(Localization.Get("GAMEMSG_TXT113"), string.Format("{0}{1}{2}", "[5ACFFFFF]", _wsValue, "[-]"));
			_msgPopUpMN.SetButton(_txt, gameObject, "ProcessingWSUP", gameObject, "ClosePopAds");
			break;
		case 4:
			_txt = string.Format(Localization.Get("GAMEMSG_TXT112"), string.Format("{0}{1}{2}", "[985DFFFF]", _wsValue, "[-]"));
			_msgPopUpMN.SetButton(_txt, gameObject, "ProcessingWSUP", gameObject, "ClosePopAds");
			break;
		case 5:
			_txt = string.Format(Localization.Get("GAMEMSG_TXT113"), string.Format("{0}{1}{2}", "[5ACFFFFF]", _wsValue, "[-]"));
			_msgPopUpMN.SetButton(_txt, gameObject, "ProcessingWSUP", gameObject, "ClosePopAds");
			break;
		case 6:
			_txt = string.Format(Localization.Get("GAMEMSG_TXT112"), string.Format("{0}{1}{2}", "[985DFFFF]", _wsValue, "[-]"));
			_msgPopUpMN.SetButton(_txt, gameObject, "ProcessingWSUP", gameObject, "ClosePopAds");
			break;
		case 7:
			_txt = string.Format(Localization.Get("GAMEMSG_TXT113"), string.Format("{0}{1}{2}", "[5ACFFFFF]", _wsValue, "[-]"));
			_msgPopUpMN.SetButton(_txt, gameObject, "ProcessingWSUP", gameObject, "ClosePopAds");
			break;
		case 8:
			_txt = string.Format(Localization.Get("GAMEMSG_TXT112"), string.Format("{0}{1}{2}", "[985DFFFF]", _wsValue, "[-]"));
			_msgPopUpMN.SetButton(_txt, gameObject, "ProcessingWSUP", gameObject, "ClosePopAds");
			break;
		case 9:
			_txt = string.Format(Localization.Get("GAMEMSG_TXT112"), string.Format("{0}{1}{2}", "[985DFFFF]", _wsValue, "[-]"));
			_msgPopUpMN.SetButton(_txt, gameObject, "ProcessingWSUP", gameObject, "ClosePopAds");
			break;
		}
	}
	
	/// <summary>
	/// The popup is closed first, which sets the state back to 23 before any outcome. Each case
	/// then checks the balance for the item's currency, deducts _wsValue, raises
	/// _limitedLevel[_wsNum], refreshes the currency label, and calls the matching setter so that
	/// the view and _wsValue move on to the next level, before saving.
	/// </summary>
	public void ProcessingWSUP()
	{
		ClosePopAds ();
		switch(_wsNum)
		{
		case 0:
			if(GameData.Instance._playerTotalOrb >= _wsValue)
			{
				GameData.Instance._playerTotalOrb -= _wsValue;
				GameData.Instance._limitedLevel[_wsNum]++;
				Debug.Log(GameData.Instance._limitedLevel[_wsNum]);
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				// Redrawing after the increment makes the next purchase use the new price. For
				// example, L goes from 0 to 1 and the next cost becomes 2 × 5000 = 10000.
				SetSword4();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
			}
			break;
		case 1:
			if(GameData.Instance._playerTotalDiamond >= _wsValue)
			{
				GameData.Instance._playerTotalDiamond -= _wsValue;
				GameData.Instance._limitedLevel[_wsNum]++;
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetSword5();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT64");
			}
			break;
		case 2:
			if(GameData.Instance._playerTotalOrb >= _wsValue)
			{
				GameData.Instance._playerTotalOrb -= _wsValue;
				GameData.Instance._limitedLevel[_wsNum]++;
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetBow4();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
			}
			break;
		case 3:
			if(GameData.Instance._playerTotalDiamond >= _wsValue)
			{
				GameData.Instance._playerTotalDiamond -= _wsValue;
				GameData.Instance._limitedLevel[_wsNum]++;
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetBow5();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT64");
			}
			break;
		case 4:
			if(GameData.Instance._playerTotalOrb >= _wsValue)
			{
				GameData.Instance._playerTotalOrb -= _wsValue;
				GameData.Instance._limitedLevel[_wsNum]++;
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetStaff4();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
			}
			break;
		case 5:
			if(GameData.Instance._playerTotalDiamond >= _wsValue)
			{
				GameData.Instance._playerTotalDiamond -= _wsValue;
				GameData.Instance._limitedLevel[_wsNum]++;
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetStaff5();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT64");
			}
			break;
		case 6:
			if(GameData.Instance._playerTotalOrb >= _wsValue)
			{
				GameData.Instance._playerTotalOrb -= _wsValue;
				GameData.Instance._limitedLevel[_wsNum]++;
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetArmor4();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
			}
			break;
		case 7:
			if(GameData.Instance._playerTotalDiamond >= _wsValue)
			{
				GameData.Instance._playerTotalDiamond -= _wsValue;
				GameData.Instance._limitedLevel[_wsNum]++;
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetArmor5();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT64");
			}
			break;
		case 8:
			if(GameData.Instance._playerTotalOrb >= _wsValue)
			{
				GameData.Instance._playerTotalOrb -= _wsValue;
				GameData.Instance._limitedLevel[_wsNum]++;
				// The all-attack bonus adds the new level each time, so it is cumulative. Levels
				// 1, 2 and 3 add 1, 2 and 3, for a total of 6 after three purchases.
				GameData.Instance._allbonusAt += GameData.Instance._limitedLevel[_wsNum];
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetAllAttack();
				// Each hero's attack is recalculated after the global bonus changes, and the unit
				// info panel is refreshed to show the new stats.
				for (int i = 0; i < GameData.Instance._startMN._heroPlayers.Count; i++)
				{
					GameData.Instance._startMN._heroPlayers[i].CalAttack();
				}
				GameData.Instance._uiUnitInfoMN.StatusNowUI();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
			}
			break;
		case 9:
			if(GameData.Instance._playerTotalOrb >= _wsValue)
			{
				GameData.Instance._playerTotalOrb -= _wsValue;
				GameData.Instance._limitedLevel[_wsNum]++;
				// Adds the new level times 10 on each purchase, so levels 1 and 2 add 10 and 20, a
				// total of 30. Every hero's HP is then recalculated.
				GameData.Instance._allbonusHp += GameData.Instance._limitedLevel[_wsNum] * 10;
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetAllHealth();
				for (int i = 0; i < GameData.Instance._startMN._heroPlayers.Count; i++)
				{
					GameData.Instance._startMN._heroPlayers[i].CalHelthPoint();
				}
				GameData.Instance._uiUnitInfoMN.StatusNowUI();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
			}
			break;
		}
	}

	public void SelectSkill()
	{
		// Tab switch: only _LabList[0] stays active. These methods change visibility only and
		// redraw nothing.
		_LabList [0].SetActive (true);
		_LabList [1].SetActive (false);
		_LabList [2].SetActive (false);
	}

	public void SelectWeapon()
	{
		_LabList [0].SetActive (false);
		_LabList [1].SetActive (true);
		_LabList [2].SetActive (false);
	}

	public void SelectAD()
	{
		_LabList [0].SetActive (false);
		_LabList [1].SetActive (false);
		_LabList [2].SetActive (true);
	}

	public void SetAdsView(int _num)
	{
		// Case 1 shows the price view with the highlight, and case 2 shows the max view, also with
		// the highlight. Any other value changes nothing.
		switch (_num) {
		case 0:
			_notSeletectForAds.SetActive(true);
			_selectedForAds.SetActive(false);
			_maxForAds.SetActive(false);
			_selectedObjForAds.SetActive(false);
			break;
		case 1:
			_notSeletectForAds.SetActive(false);
			_selectedForAds.SetActive(true);
			_maxForAds.SetActive(false);
			_selectedObjForAds.SetActive(true);
			break;
		case 2:
			_notSeletectForAds.SetActive(false);
			_selectedForAds.SetActive(false);
			_maxForAds.SetActive(true);
			_selectedObjForAds.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Ad-tab version of SetValueIcon: true shows the orb icon and false the diamond icon. It
	/// restarts the same shared _alphaChange tween.
	/// </summary>
	public void SetAdsIcon(bool _chk)
	{
		_alphaChange.enabled = true;
		_alphaChange.ResetToBeginning ();
		switch (_chk) {
		case false:
			_orbIconForAds.SetActive(false);
			_diamondIconForAds.SetActive(true);
			break;
		case true:
			_orbIconForAds.SetActive(true);
			_diamondIconForAds.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// The ad upgrades stop at level 20. Below it, the offer for level L+1 is shown: (1 + (L+1) ×
	/// 0.5) × 100, so L = 0 shows 150. The price is (L+1) × 1000 orbs. At L = 20 the max view shows
	/// the current value, (1 + 20 × 0.5) × 100 = 1100.
	/// </summary>
	public void SetAdsGold()
	{
		_adsNum = 0;
		_selectedObjForAds.transform.localPosition = _IconListForAds[_adsNum].localPosition;
		if (GameData.Instance._adsResLevel [_adsNum] < 20) {
			SetAdsView (1);
			SetAdsIcon(true);
			_TitleForAds.text = string.Format (Localization.Get("GAMEMSG_TXT116"), GameData.Instance._adsResLevel [_adsNum] + 1);
			_TextForAds.text = string.Format (Localization.Get("GAMEMSG_TXT117"), string.Format ("{0}{1}{2}", "[FF00E8FF]", (1.0f + ((GameData.Instance._adsResLevel [_adsNum] + 1) * 0.5f)) * 100.0f, "[-]"));
			_adsValue = (GameData.Instance._adsResLevel [_adsNum] + 1) * 1000;
			_ValueForAds.text = _adsValue.ToString ();
		} else {
			SetAdsView (2);
			_maxText.text = string.Format (Localization.Get("GAMEMSG_TXT118"), string.Format ("{0}{1}{2}", "[FF00E8FF]", (1.0f + ((GameData.Instance._adsResLevel [_adsNum]) * 0.5f)) * 100.0f, "[-]"));
		}
	}

	/// <summary>
	/// The offer shows 2 + (L+1) × 0.5, so L = 0 gives 2.5. The price is L+1 diamonds. At the
	/// level-20 maximum the text shows 2 + 20 × 0.5 = 12.
	/// </summary>
	public void SetAdsBossTimer()
	{
		_adsNum = 1;
		_selectedObjForAds.transform.localPosition = _IconListForAds[_adsNum].localPosition;
		if (GameData.Instance._adsResLevel [_adsNum] < 20) {
			SetAdsView (1);
			SetAdsIcon(false);
			_TitleForAds.text = string.Format (Localization.Get("GAMEMSG_TXT119"), GameData.Instance._adsResLevel [_adsNum] + 1);
			_TextForAds.text = string.Format (Localization.Get("GAMEMSG_TXT120"), string.Format ("{0}{1}{2}", "[FF00E8FF]", 2 + ((GameData.Instance._adsResLevel [_adsNum] + 1) * 0.5f), "[-]"));
			_adsValue = (GameData.Instance._adsResLevel [_adsNum] + 1);
			_ValueForAds.text = _adsValue.ToString ();
		} else {
			SetAdsView (2);
			_maxText.text = string.Format (Localization.Get("GAMEMSG_TXT121"), string.Format ("{0}{1}{2}", "[FF00E8FF]", 2 + ((GameData.Instance._adsResLevel [_adsNum]) * 0.5f), "[-]"));
		}
	}

	/// <summary>
	/// The offer shows 10 + (L+1), so L = 0 gives 11. The price is L+1 diamonds. At level 20 the
	/// max view shows 30.
	/// </summary>
	public void SetAdsDmgTimer()
	{
		_adsNum = 2;
		_selectedObjForAds.transform.localPosition = _IconListForAds[_adsNum].localPosition;
		if (GameData.Instance._adsResLevel [_adsNum] < 20) {
			SetAdsView (1);
			SetAdsIcon(false);
			_TitleForAds.text = string.Format (Localization.Get("GAMEMSG_TXT122"), GameData.Instance._adsResLevel [_adsNum] + 1);
			_TextForAds.text = string.Format (Localization.Get("GAMEMSG_TXT123"), string.Format ("{0}{1}{2}", "[FF00E8FF]", 10 + ((GameData.Instance._adsResLevel [_adsNum] + 1)), "[-]"));
			_adsValue = GameData.Instance._adsResLevel [_adsNum] + 1;
			_ValueForAds.text = _adsValue.ToString ();
		} else {
			SetAdsView (2);
			_maxText.text = string.Format (Localization.Get("GAMEMSG_TXT124"), string.Format ("{0}{1}{2}", "[FF00E8FF]", 10 + ((GameData.Instance._adsResLevel [_adsNum])), "[-]"));
		}
	}

	/// <summary>
	/// The offer shows (0.2 + (L+1) × 0.02) × 100, so L = 0 gives 22. The price is (L+1) × 1000
	/// orbs. At level 20 the max view shows (0.2 + 0.4) × 100 = 60.
	/// </summary>
	public void SetAdsDmgRate()
	{
		_adsNum = 3;
		_selectedObjForAds.transform.localPosition = _IconListForAds[_adsNum].localPosition;
		if (GameData.Instance._adsResLevel [_adsNum] < 20) {
			SetAdsView (1);
			SetAdsIcon(true);
			_TitleForAds.text = string.Format (Localization.Get("GAMEMSG_TXT125"), GameData.Instance._adsResLevel [_adsNum] + 1);
			_TextForAds.text = string.Format (Localization.Get("GAMEMSG_TXT126"), string.Format ("{0}{1}{2}", "[FF00E8FF]", (0.2f + ((GameData.Instance._adsResLevel [_adsNum] + 1) * 0.02f)) * 100.0f, "[-]"));
			_adsValue = (GameData.Instance._adsResLevel [_adsNum] + 1) * 1000;
			_ValueForAds.text = _adsValue.ToString ();
		} else {
			SetAdsView (2);
			_maxText.text = string.Format (Localization.Get("GAMEMSG_TXT127"), string.Format ("{0}{1}{2}", "[FF00E8FF]", (0.2f + ((GameData.Instance._adsResLevel [_adsNum]) * 0.02f)) * 100.0f, "[-]"));
		}
	}

	public void OpenPopAds()
	{
		GameData.Instance._uiMN._uiState = 27;
		_popUpIcon.SetActive (true);
		string _txt = string.Empty;
		// The currency markup and the text key follow ProcessingAdsUP: items 0 and 3 are paid with
		// orbs, and items 1 and 2 with diamonds.
		switch (_adsNum)
		{
		case 0:
			_txt = string.Format (Localization.Get("GAMEMSG_TXT112"), string.Format ("{0}{1}{2}", "[985DFFFF]", _adsValue, "[-]"));
			_msgPopUpMN.SetButton (_txt, gameObject, "ProcessingAdsUP", gameObject, "ClosePopAds");
			break;
		case 1:
			_txt = string.Format (Localization.Get("GAMEMSG_TXT113"), string.Format ("{0}{1}{2}", "[5ACFFFFF]", _adsValue, "[-]"));
			_msgPopUpMN.SetButton (_txt, gameObject, "ProcessingAdsUP", gameObject, "ClosePopAds");
			break;
		case 2:
			_txt = string.Format (Localization.Get("GAMEMSG_TXT113"), string.Format ("{0}{1}{2}", "[5ACFFFFF]", _adsValue, "[-]"));
			_msgPopUpMN.SetButton (_txt, gameObject, "ProcessingAdsUP", gameObject, "ClosePopAds");
			break;
		case 3:
			_txt = string.Format (Localization.Get("GAMEMSG_TXT112"), string.Format ("{0}{1}{2}", "[985DFFFF]", _adsValue, "[-]"));
			_msgPopUpMN.SetButton (_txt, gameObject, "ProcessingAdsUP", gameObject, "ClosePopAds");
			break;
		}
	}

	/// <summary>
	/// Cancel callback for both the weapon and ad confirms. Both Processing methods also call it
	/// first, so the popup closes and the state returns to 23 on every path.
	/// </summary>
	public void ClosePopAds()
	{
		GameData.Instance._uiMN._uiState = 23;
		_popUpIcon.SetActive (false);
	}

	/// <summary>
	/// Charges the cached _adsValue and raises _adsResLevel, then stores the effect value in
	/// GameData using the new level in the same formula the preview used for L+1, so the stored
	/// value matches what was offered. There is no level-20 check here, so the cap depends on the
	/// selectors having shown the max view.
	/// </summary>
	public void ProcessingAdsUP()
	{
		ClosePopAds ();
		switch (_adsNum) {
		case 0:
			if(GameData.Instance._playerTotalOrb >= _adsValue)
			{
				GameData.Instance._playerTotalOrb -= _adsValue;
				GameData.Instance._adsResLevel[_adsNum]++;
				// Stored as a plain multiplier, not as the percentage the preview shows. At the
				// new level 1 this is 1 + 0.5 = 1.5, shown earlier as 150.
				GameData.Instance._goldRateForAdsSave = 1.0f + (GameData.Instance._adsResLevel [_adsNum] * 0.5f);
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetAdsGold();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
			}
			break;
		case 1:
			if(GameData.Instance._playerTotalDiamond >= _adsValue)
			{
				GameData.Instance._playerTotalDiamond -= _adsValue;
				GameData.Instance._adsResLevel[_adsNum]++;
				// At the new level 1 this becomes 2 + 0.5 = 2.5, the value the offer showed at L =
				// 0.
				GameData.Instance._bossTimerForAds = 2 + (GameData.Instance._adsResLevel [_adsNum] * 0.5f);
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetAdsBossTimer();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT64");
			}
			break;
		case 2:
			if(GameData.Instance._playerTotalDiamond >= _adsValue)
			{
				GameData.Instance._playerTotalDiamond -= _adsValue;
				GameData.Instance._adsResLevel[_adsNum]++;
				// At the new level 1 this becomes 11. The float field stores the same value the
				// preview shows.
				GameData.Instance._damageRateForAdsTimer = 10f + GameData.Instance._adsResLevel [_adsNum];
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetAdsDmgTimer();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT64");
			}
			break;
		case 3:
			if(GameData.Instance._playerTotalOrb >= _adsValue)
			{
				GameData.Instance._playerTotalOrb -= _adsValue;
				GameData.Instance._adsResLevel[_adsNum]++;
				// Stored as a fraction. At the new level 1 this is 0.2 + 0.02 = 0.22, shown
				// earlier as 22.
				GameData.Instance._damageRateForAdsSave = 0.2f + (GameData.Instance._adsResLevel [_adsNum] * 0.02f);
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString ();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT114");
				SetAdsDmgRate();
				GameData.Instance._serialData.Save();
			}
			else
			{
				GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
				GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
			}
			break;
		}
	}
}
