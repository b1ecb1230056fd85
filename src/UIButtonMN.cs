/*
 * Backs one hero button in a roster. A click fills the UIUnitInfo panel with this hero's data,
 * showing the level-up view for an owned hero or, for a locked one, a price in orbs or diamonds as
 * chosen by _diaChk. BuyThisObj writes the confirmation text, and BuyThisObjProcess pays, unlocks
 * the hero, grants its starting items, refreshes the panel and saves. SetAllStat also syncs the
 * weapon and armor slots and filters the item list to the hero's attack type.
 */
using UnityEngine;

public class UIButtonMN : MonoBehaviour {
	/// <summary>
	/// Hero index. It indexes _heroHaveChk and picks the starter items, and minus one it selects
	/// the hero text entry.
	/// </summary>
	public int _num;
	public int _heroCost;
	public SkillBottomBtn _skillMN;
	public string _name;
	public player _playerSt;
	public UIUnitInfo _unitMN;
	public string myClass;
	public bool _purchased;
	/// <summary>
	/// When true the hero is priced in diamonds, otherwise in orbs.
	/// </summary>
	public bool _diaChk;
	public GameObject _diaObj;
	public GameObject _orbObj;
	public GameObject _lockOBJ;
	public GameObject _InfoOBJ;
	public MenuSwitcher _menuMN;
	public Animator _anim;
	public ItemSeletor _ATSlot;
	public ItemSeletor _HPSlot;
	public UILabel _skillLV;
	public TweenColor _colorForPurchase;
	public GameObject _effectForPurchase;
	public GameObject _heroPopUp;
	public GameObject _dieObj;
	public Color _before;
	public Color _after;

	// Use this for initialization
	void Start () {
	    
	}

	// Update is called once per frame
	void Update () {
		// Shows _dieObj only while the linked player is in the die state; if either reference is
		// null nothing changes.
		if (_dieObj != null) {
				if (_playerSt != null) {
						if (_playerSt._playerState == player.PlayerState.die) {
								_dieObj.SetActive (true);
						} else {
								_dieObj.SetActive (false);
						}
				}
		}
	}

	/// <summary>
	/// Button handler. It points the panel at this hero, refreshes stats through SetAllStat, then
	/// switches between the owned view and the purchase view.
	/// </summary>
	public void ClickThisObj(){
		_unitMN._playerST = _playerSt;
		
		_unitMN.SetPlayerICon (_num);
		_unitMN.ShowNowMoveMode ();
		_unitMN.ShowNowAttackMode ();
		SetAllStat ();
		if(GameData.Instance._toxinRnDSkillMN._toxinRndOpen)
			GameData.Instance._toxinRnDSkillMN.SetSkillText (_num);
		
		if (_purchased) {
				_unitMN._lvUpObj.SetActive (true);
				_unitMN._purchaseObj.SetActive (false);
				transform.GetChild (0).GetComponent <UISprite>().color = _after;
		} else {
				_unitMN._lvUpObj.SetActive (false);
				_unitMN._purchaseObj.SetActive (true);
			if(_diaChk){
				_unitMN._diaPurchase.SetActive(true);
				// "N0" formats with group separators and no decimals, for example 12000 shows as
				// "12,000" under an English culture.
				_unitMN._diaPurchaseTxt.text = _heroCost.ToString("N0");
				_unitMN._orbPurchase.SetActive(false);
			}else{
				_unitMN._orbPurchase.SetActive(true);
				_unitMN._orbPurchaseTxt.text = _heroCost.ToString("N0");
				_unitMN._diaPurchase.SetActive(false);
			}
				
				// Only the text at _num minus 1 stays active, for example _num 3 shows entry 2.
				for (int i = 0; i < _unitMN._heroTxtList.Count; i++) {
						if (i == (_num - 1)) {
							_unitMN._heroTxtList [i].SetActive (true);
						} else {
							_unitMN._heroTxtList [i].SetActive (false);
						}
				}
				// Retargets the panel's purchase and confirm buttons' UIButtonMessage at this
				// object, so their messages go to this button.
				_unitMN._purchaseObj.GetComponent <UIButtonMessage> ().target = gameObject;
				_unitMN._heroBtnYes.GetComponent <UIButtonMessage> ().target = gameObject;
				transform.GetChild (0).GetComponent <UISprite>().color = _before;
		}
	}

	/// <summary>
	/// Unlocks the button visually and marks it purchased; _num 5 also turns on the toxin button.
	/// </summary>
	public void OpenLockUI(){
			_lockOBJ.SetActive (false);
			_InfoOBJ.SetActive (true);
			_purchased = true;
			OpenEffect ();
			transform.GetChild (0).GetComponent <UISprite>().color = _after;
		if (_num == 5) {
			GameData.Instance._toxinRnDSkillMN._toxinButton.SetActive (true);
				}
	}

	public void OpenEffect(){
		_effectForPurchase.SetActive (true);
	}
	
	/// <summary>
	/// Copies this hero's cost, names and player into the panel and aligns _clickObj1 horizontally
	/// with this button. It then fills the weapon and armor slots and ends by opening the heroes
	/// menu through _menuMN.
	/// </summary>
	public void SetAllStat(){
		_unitMN._uiButtonMN = this;
		_unitMN._playerST = _playerSt;
		_unitMN._nowUnitCost = _heroCost;
		_unitMN._className.text = Localization.Get (myClass);
		_unitMN._name.text = Localization.Get (_name);
		_unitMN.SetThisUnit();
		
		_unitMN._clickObj1.transform.localPosition = new Vector3 (transform.localPosition.x, _unitMN._clickObj1.transform.localPosition.y, 0);
		
		// With a previous selection, SetArOn is called on the old selection and then on the new
		// one. With none, _nowSelected stays null and no switch happens.
		if (GameData.Instance._nowSelected != null) {
				GameData.Instance._nowSelected._effectMN.SetArOn ();
				GameData.Instance._nowSelected = _playerSt;
				GameData.Instance._nowSelected._effectMN.SetArOn ();
		} 
		
		// Attack type maps to equip type: sword 0, arrow 1, magic 2, as ShowSwordIconList expects.
		switch (_playerSt._attackType) {
		case player.AttackType.sword:
			ShowSwordIconList(0);
			break;
		case player.AttackType.arrow:
			ShowSwordIconList(1);
			break;
		case player.AttackType.magic:
			ShowSwordIconList(2);
			break;
		}
		
		// With a sword equipped, the slot copies its number and grade and hides all three
		// attack-type placeholder icons. The sword's own SetItem runs only when the item manager's
		// _type is 0; armor uses type 1 below.
		if(_playerSt._mySword != null){
			_ATSlot._num = _playerSt._mySword._num;
			_ATSlot._grade = _playerSt._mySword._grade;
			_ATSlot.SetItem ();
			_ATSlot._atIconList[0].gameObject.SetActive(false);
			_ATSlot._atIconList[1].gameObject.SetActive(false);
			_ATSlot._atIconList[2].gameObject.SetActive(false);
			if(GameData.Instance._itmeMN._itemSwordMN._type == 0){
				_playerSt._mySword.SetItem ();
			}
		}else{
			// With no weapon, the slot gets number 99999 and grade 0, and only the placeholder
			// icon for the hero's attack type is shown.
			GameData.Instance._itmeMN._itemSwordMN.SetInitial ();
			_ATSlot._num = 99999;
			_ATSlot._grade = 0;
			_ATSlot.SetItem ();
			switch (_playerSt._attackType) {
			case player.AttackType.sword:
				_ATSlot._atIconList[0].gameObject.SetActive(true);	
				_ATSlot._atIconList[1].gameObject.SetActive(false);
				_ATSlot._atIconList[2].gameObject.SetActive(false);
				ShowSwordIconList(0);
				break;
			case player.AttackType.arrow:
				_ATSlot._atIconList[0].gameObject.SetActive(false);
				_ATSlot._atIconList[1].gameObject.SetActive(true);	
				_ATSlot._atIconList[2].gameObject.SetActive(false);
				ShowSwordIconList(1);
				break;
			case player.AttackType.magic:				
				_ATSlot._atIconList[0].gameObject.SetActive(false);
				_ATSlot._atIconList[1].gameObject.SetActive(false);
				_ATSlot._atIconList[2].gameObject.SetActive(true);
				ShowSwordIconList(2);
				break;
			}
		}
		if(_playerSt._myArmor != null){
			_HPSlot._num = _playerSt._myArmor._num;
			_HPSlot._grade = _playerSt._myArmor._grade;
			_HPSlot.SetItem ();
			if(GameData.Instance._itmeMN._itemSwordMN._type == 1){
				_playerSt._myArmor.SetItem ();
			}
		}else{
			// Armor gets the same empty treatment, without placeholder icons.
			GameData.Instance._itmeMN._itemSwordMN.SetInitial ();
			_HPSlot._num = 99999;
			_HPSlot._grade = 0;
			_HPSlot.SetItem ();
		}
		_menuMN.OpenHeroes ();
	}
	
	/// <summary>
	/// Keeps only the items under _itemParentAT whose _equipType equals num, re-enables the grid
	/// and opens the matching menu. A num outside 0 to 2 hides every item and opens no menu.
	/// </summary>
	public void ShowSwordIconList(int num){
			for (int i = 0; i < GameData.Instance._itmeMN._itemParentAT.childCount; i++) {
					GameObject _itemObj = GameData.Instance._itmeMN._itemParentAT.GetChild(i).gameObject;
					ItemSwordItem _itemTemp= _itemObj.GetComponent<ItemSwordItem>();
						if (_itemTemp._equipType == num) {
								_itemObj.SetActive (true);
						} else {
								_itemObj.SetActive (false);
						}
			}
			UIGrid grid = GameData.Instance._itmeMN._itemParentAT.GetComponent<UIGrid>();
			grid.enabled = true;
	
			switch (num) {
			case 0:
				GameData.Instance._itmeMN.itemMenuForAttack ();
				break;
			case 1:
				GameData.Instance._itmeMN.itemMenuForBow ();
				break;
			case 2:
				GameData.Instance._itmeMN.itemMenuForStaff ();
				break;
			}
	}

	/// <summary>
	/// Buys this hero with orbs or diamonds, depending on _diaChk. With enough funds it deducts the
	/// cost, unlocks through OpenLockUI, activates the player object, records ownership in
	/// _heroHaveChk, rebuilds pool and stage, grants two starter items for _num 1 to 6, refreshes
	/// the panel and saves. With too little it only shows the shortfall. _unitMN.BuyThisObj is
	/// called at the end in every case.
	/// </summary>
	public void BuyThisObjProcess(){
		if (!_diaChk) {
						// Funds are checked before anything is taken; on failure only the message
						// changes.
						if (GameData.Instance._playerTotalOrb >= _heroCost) {
								GameData.Instance._playerTotalOrb -= _heroCost;
								GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString ();
								GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.orb].GetComponent <TweenScale> ();

								GameData.Instance._gmSt._uiMN._UIObjList [2].GetComponent <TweenAlpha> ().enabled = true;
								GameData.Instance._gmSt._uiMN._UIObjList [2].transform.GetChild (0).GetComponent <UILabel> ().text = string.Format (Localization.Get ("GAMEMSG_TXT54"), Localization.Get (_name));

								OpenLockUI ();
								_playerSt.gameObject.SetActive (true);
								_unitMN._purchaseObj.SetActive (false);
								GameData.Instance._heroHaveChk[_num] = 1;
								GameData.Instance._gmSt.SetPlayerPool ();
								GameData.Instance._gmSt.SetPlayerStage ();
				
								switch (_num) {
								case 1:
										GameData.Instance._itmeMN.RewardItem(30, 1);
										GameData.Instance._itmeMN.RewardItem(92, 1);
										break;
								case 2:
										GameData.Instance._itmeMN.RewardItem(1, 2);
										GameData.Instance._itmeMN.RewardItem(91, 2);
										break;
								case 3:
										GameData.Instance._itmeMN.RewardItem(2, 3);
										GameData.Instance._itmeMN.RewardItem(96, 3);
										break;
								case 4:
										GameData.Instance._itmeMN.RewardItem(60, 4);
										GameData.Instance._itmeMN.RewardItem(94, 4);
										break;
								case 5:
										GameData.Instance._itmeMN.RewardItem(61, 5);
										GameData.Instance._itmeMN.RewardItem(95, 5);
										// OpenLockUI above already activates this button for _num
										// 5; the diamond path relies on that call alone.
										GameData.Instance._toxinRnDSkillMN._toxinButton.SetActive (true);
										break;	
								case 6:
										GameData.Instance._itmeMN.RewardItem(35, 6);
										GameData.Instance._itmeMN.RewardItem(101, 6);
										break;
								}
								// ClickThisObj runs after OpenLockUI has set _purchased, so the
								// panel now shows the owned view. ClickThisObj already calls
								// SetAllStat, which then runs a second time.
								ClickThisObj ();
								SetAllStat ();
								Debug.Log ("SAVE 33");
								GameData.Instance._serialData.Save();
						} else {
								// Shortfall example: a cost of 500 with 320 orbs gives 180, shown
								// through GAMEMSG_TXT55.
								long _shortfall = _heroCost - GameData.Instance._playerTotalOrb;
								GameData.Instance._gmSt._uiMN._UIObjList [2].GetComponent <TweenAlpha> ().enabled = true;
								GameData.Instance._gmSt._uiMN._UIObjList [2].transform.GetChild (0).GetComponent <UILabel> ().text = string.Format (Localization.Get ("GAMEMSG_TXT55"), _shortfall);
						}
				} else {
								if (GameData.Instance._playerTotalDiamond >= _heroCost) {
										GameData.Instance._playerTotalDiamond -= _heroCost;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ();

										GameData.Instance._gmSt._uiMN._UIObjList [2].GetComponent <TweenAlpha> ().enabled = true;
										GameData.Instance._gmSt._uiMN._UIObjList [2].transform.GetChild (0).GetComponent <UILabel> ().text = string.Format (Localization.Get ("GAMEMSG_TXT54"), Localization.Get (_name));
										
										OpenLockUI ();
										_playerSt.gameObject.SetActive (true);
										_unitMN._purchaseObj.SetActive (false);

										GameData.Instance._heroHaveChk [_num] = 1;
										GameData.Instance._gmSt.SetPlayerPool ();
										GameData.Instance._gmSt.SetPlayerStage ();

										switch (_num) {
										case 1:
											GameData.Instance._itmeMN.RewardItem(30, 1);
											GameData.Instance._itmeMN.RewardItem(92, 1);
												break;
										case 2:
											GameData.Instance._itmeMN.RewardItem(1, 2);
											GameData.Instance._itmeMN.RewardItem(91, 2);
												break;
										case 3:
											GameData.Instance._itmeMN.RewardItem(2, 3);
											GameData.Instance._itmeMN.RewardItem(96, 3);
												break;
										case 4:
											GameData.Instance._itmeMN.RewardItem(60, 4);
											GameData.Instance._itmeMN.RewardItem(94, 4);
												break;
										case 5:
											GameData.Instance._itmeMN.RewardItem(61, 5);
											GameData.Instance._itmeMN.RewardItem(95, 5);
												break;
										case 6:
											GameData.Instance._itmeMN.RewardItem(35, 6);
											GameData.Instance._itmeMN.RewardItem(101, 6);
												break;
										}
										ClickThisObj ();
										SetAllStat ();
										Debug.Log ("SAVE 32");
										GameData.Instance._serialData.Save();
								} else {
										// Same calculation for diamonds, shown through
										// GAMEMSG_TXT62.
										long _shortfall = _heroCost - GameData.Instance._playerTotalDiamond;
										GameData.Instance._gmSt._uiMN._UIObjList [2].GetComponent <TweenAlpha> ().enabled = true;
										GameData.Instance._gmSt._uiMN._UIObjList [2].transform.GetChild (0).GetComponent <UILabel> ().text = string.Format (Localization.Get ("GAMEMSG_TXT62"), _shortfall);
								}
						}
		_unitMN.BuyThisObj ();
	}

	/// <summary>
	/// Prepares the confirmation text with the cost and the localized name, using GAMEMSG_TXT63 for
	/// diamond heroes and GAMEMSG_TXT56 for orb heroes, then hands off to _unitMN.BuyThisObj.
	/// </summary>
	public void BuyThisObj(){
		if (_diaChk) {
						_unitMN._heroPopTxt.text = string.Format (Localization.Get ("GAMEMSG_TXT63"), _heroCost, Localization.Get (_name));
				} else {
						_unitMN._heroPopTxt.text = string.Format (Localization.Get ("GAMEMSG_TXT56"), _heroCost, Localization.Get (_name));
				}
		_unitMN.BuyThisObj ();
	}
}
