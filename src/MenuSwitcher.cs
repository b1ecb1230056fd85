/*
 * Switches the game's menu panels and store pages on and off. Opening a panel pauses play by
 * setting Time.timeScale to 0, and closing one mostly resumes at the game's skip speed. Most opens
 * and closes also write a numeric state into the UI manager's _uiState. Awake publishes the
 * component as GameData.Instance._menuMN. Tab methods light one child marker across _menuList and
 * show the matching _ObjList panel, while the shop methods show one page of _purchaseObjList under
 * _shoObj.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuSwitcher : MonoBehaviour
{
		public GameObject _ItemMenu;
		public GameObject _GoldStore;
		public GameObject _OrbStore;
		public GameObject _DiaStore;
		public GameObject _freeStore;
		public GameObject _RichMenu;
		public GameObject _questMenu;
		public GameObject _SkillMenu;
		public GameObject _getAtItem;
		public GameObject _getHpItem;
		public GameObject _credit;
		public GameObject _atSelected;
		public GameObject _hpSelected;
		public GameObject _shoObj;

		/// <summary>
		/// OpenHeroes, OpenOption and OpenAlchemist toggle child 0, 1 and 2 of these entries, and
		/// _ObjList holds the panels matched to them by index.
		/// </summary>
		public List<GameObject> _menuList = new List<GameObject>();
		public List<GameObject> _ObjList = new List<GameObject>();
		/// <summary>
		/// Pages are chosen by index: 0 from OpenDiamondStore, 1 from OpenOrbStore, 2 from
		/// OpenGoldStore, 3 from OpenFreeStore.
		/// </summary>
		public List<GameObject> _purchaseObjList = new List<GameObject>();
		
		void Awake()
		{
				// Registering in Awake makes the instance reachable through GameData before any
				// Start method runs.
				GameData.Instance._menuMN = this;
		}

		public void OpenOption()
		{
				// State 12 is written as a raw number rather than a UINowState member.
				GameData.Instance._uiMN._uiState = 12;
				// Index 1 is shared with OpenAlchemist, so both show _ObjList[1], but this one
				// toggles child 1 where OpenAlchemist toggles child 2.
				int _index = 1;
				for (int i=0;i<_menuList.Count; i++)
				{
						if (i == _index)
						{
								_menuList[i].transform.GetChild(1).gameObject.SetActive(true);
						}else
						{
								// Entry 4 is skipped in the clearing pass, so its child keeps
								// whatever state it had.
								if(i != 4)
								{
										_menuList[i].transform.GetChild(1).gameObject.SetActive(false);					
								}
						}
				}
				
				// After this loop only _ObjList[_index] is active; if the list is shorter than
				// _index + 1, every panel ends up hidden.
				for (int j=0;j<_ObjList.Count; j++)
				{
						if (j == _index)
						{
								_ObjList[j].gameObject.SetActive(true);
						}else
						{
								_ObjList[j].gameObject.SetActive(false);
						}
				}
		}

		public void OpenHeroes()
		{
				GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
				int _index = 0;
				for (int i=0;i<_menuList.Count; i++)
				{
						if (i == _index)
						{
								_menuList[i].transform.GetChild(0).gameObject.SetActive(true);
						}else
						{
								if(i != 4)
								{
										_menuList[i].transform.GetChild(0).gameObject.SetActive(false);					
								}
						}
				}
				
				for (int j=0;j<_ObjList.Count; j++)
				{
						if (j == _index)
						{
								_ObjList[j].gameObject.SetActive(true);
						}else
						{
								_ObjList[j].gameObject.SetActive(false);
						}
				}
		}

		public void OpenAlchemist()
		{
				int _index = 1;
				for (int i=0;i<_menuList.Count; i++)
				{
						if (i == _index)
						{
								_menuList[i].transform.GetChild(2).gameObject.SetActive(true);
						}else
						{
								if(i != 4)
								{
										_menuList[i].transform.GetChild(2).gameObject.SetActive(false);					
								}
						}
				}
				
				for (int j=0;j<_ObjList.Count; j++)
				{
						if (j == _index)
						{
								_ObjList[j].gameObject.SetActive(true);
						}else
						{
								_ObjList[j].gameObject.SetActive(false);
						}
				}
		}

		public void OpenATItemMenu(){
				// A time scale of 0 freezes time-scaled movement and animation while the menu is
				// up; CloseItemMenu restores it.
				Time.timeScale = 0f;
				_ItemMenu.SetActive(true);


				// With a sword equipped, its display is refreshed and the icon list picked by
				// attack type: sword 0, arrow 1, magic 2. Any other type shows no list, and with
				// no sword the item view is reset instead.
				if(GameData.Instance._nowSelected._mySword != null){
						GameData.Instance._nowSelected._mySword.SetItem();
						switch(GameData.Instance._nowSelected._attackType)
						{
						case player.AttackType.sword :
								GameData.Instance._serialData._heroUIList[0].GetComponent<UIButtonMN>().ShowSwordIconList(0);
								break;
						case player.AttackType.arrow :
								GameData.Instance._serialData._heroUIList[0].GetComponent<UIButtonMN>().ShowSwordIconList(1);
								break;
						case player.AttackType.magic :
								GameData.Instance._serialData._heroUIList[0].GetComponent<UIButtonMN>().ShowSwordIconList(2);
								break;
						}
				}else{
						GameData.Instance._itmeMN._itemView.transform.GetChild(0).GetComponent<ItemSwordMN>().SetInitial();
				}
				

				// Shows the AT item list's parent and hides the HP one; OpenHPItemMenu does the
				// reverse.
				GameData.Instance._itmeMN._itemParentAT.transform.parent.gameObject.SetActive(true);
				GameData.Instance._itmeMN._itemParentHP.transform.parent.gameObject.SetActive(false);

				// No format arguments are passed, so the localized text comes through unchanged
				// unless it contains braces, which make string.Format throw.
				GameData.Instance._itmeMN._itmeMenuTitle.text = string.Format(Localization.Get ("UI_TEXT8"));
				GameData.Instance._itmeMN._itemNumber.text = string.Format("{0}", GameData.Instance._totSwordNum);
				// States 4 and 5 mark the AT and HP item menus respectively.
				GameData.Instance._uiMN._uiState = 4;
		}

		public void OpenHPItemMenu(){
				Time.timeScale = 0f;
				_ItemMenu.SetActive(true);


				if(GameData.Instance._nowSelected._myArmor != null){
						GameData.Instance._nowSelected._myArmor.SetItem();
				}else{
						GameData.Instance._itmeMN._itemView.transform.GetChild(0).GetComponent<ItemSwordMN>().SetInitial();
				}
				
				
				GameData.Instance._itmeMN._itemParentAT.transform.parent.gameObject.SetActive(false);
				GameData.Instance._itmeMN._itemParentHP.transform.parent.gameObject.SetActive(true);

				GameData.Instance._itmeMN._itmeMenuTitle.text = string.Format(Localization.Get ("UI_TEXT7"));
				
				GameData.Instance._itmeMN._itemNumber.text = string.Format("{0}", GameData.Instance._totArmorNum);

				GameData.Instance._uiMN._uiState = 5;
		
				// Only the armor path makes this extra call, after the state is set.
				GameData.Instance._itmeMN.itemMenuForArmor();		
		}

		public void CloseItemMenu(){
				// Resuming at _gameSkipSpeed rather than 1 keeps a fast-forward setting across the
				// pause; with a skip speed of 2, play continues at double speed.
				Time.timeScale = GameData.Instance._gmSt._gameSkipSpeed;
				_ItemMenu.SetActive(false);
				GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
		}

		/// <summary>
		/// Opening one store hides the other stores, the item menu and the quest menu;
		/// OpenDiaStoreMenu, by contrast, leaves _ItemMenu as it is.
		/// </summary>
		public void OpenGoldStoreMenu(){
				Time.timeScale = 0f;
				_GoldStore.SetActive(true);
				_OrbStore.SetActive(false);
				_ItemMenu.SetActive(false);
				_DiaStore.SetActive(false);
				_questMenu.SetActive(false);
				GameData.Instance._uiMN._uiState = 2;
		}

		public void CloseGoldStoreMenu(){
				// Store closes resume at the game's skip speed, like the item and quest menus.
				Time.timeScale = GameData.Instance._gmSt._gameSkipSpeed;
				_GoldStore.SetActive(false);
				GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
		}		

		public void OpenOrbStoreMenu(){
				Time.timeScale = 0f;
				_GoldStore.SetActive(false);
				_OrbStore.SetActive(true);
				_ItemMenu.SetActive(false);
				_DiaStore.SetActive(false);
				_questMenu.SetActive(false);
				GameData.Instance._uiMN._uiState = 3;
		}
		
		public void CloseOrbStoreMenu(){
				Time.timeScale = GameData.Instance._gmSt._gameSkipSpeed;
				_OrbStore.SetActive(false);
				GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
		}	

		public void OpenDiaStoreMenu(){
				Time.timeScale = 0f;
				_DiaStore.SetActive(true);
				_GoldStore.SetActive(false);
				_OrbStore.SetActive(false);
				_questMenu.SetActive(false);				
				GameData.Instance._uiMN._uiState = (int)UINowState.shop;
		}
		
		public void CloseDiaStoreMenu(){
				Time.timeScale = GameData.Instance._gmSt._gameSkipSpeed;
				_DiaStore.SetActive(false);
				GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
		}
		
				
		public void CloseSkillMenu(){
				Time.timeScale = GameData.Instance._gmSt._gameSkipSpeed;
				_SkillMenu.SetActive(false);
		}

		public void OpenQuestMenu(){
				Time.timeScale = 0f;
				_questMenu.SetActive(true);
				_ItemMenu.SetActive(false);
				GameData.Instance._uiMN._uiState = 9;
		}
		
		public void CloseQuestMenu(){
				Time.timeScale = GameData.Instance._gmSt._gameSkipSpeed;
				_questMenu.SetActive(false);
				GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
		}


		/// <summary>
		/// Switches to the alchemist tab first, then hides the _getAtItem object.
		/// </summary>
		public void OpenGetATMenu(){
				OpenAlchemist();
				_getAtItem.SetActive(false);
		}

		public void OpenGetHPMenu(){
				OpenAlchemist();
				_getHpItem.SetActive(false);
		}

		/// <summary>
		/// _atSelected and _hpSelected mark which item tab is active, and the two are always set
		/// opposite each other.
		/// </summary>
		public void SwordItemButton()
		{
				_atSelected.SetActive(true);
				_hpSelected.SetActive(false);
				OpenATItemMenu();
		}

		public void ArmorItemButton()
		{		
				_atSelected.SetActive(false);
				_hpSelected.SetActive(true);
				OpenHPItemMenu();
		}

		public void OpenCredit(){
				Time.timeScale = 0f;
				_credit.SetActive(true);
		}

		public void CloseCredit(){
				// Resumes at a fixed speed of 1, not the skip speed, and leaves _uiState
				// unchanged.
				Time.timeScale = 1f;
				_credit.SetActive(false);
		}





		/// <summary>
		/// Activates only _purchaseObjList[_num] and hides every other page; an index out of range,
		/// such as 5 with four pages, hides them all.
		/// </summary>
		public void OpenMenu(int _num)
		{
				for (int i=0;i<_purchaseObjList.Count;i++)
				{
						if(i == _num)
						{
								_purchaseObjList[i].SetActive(true);
						}else
						{
								_purchaseObjList[i].SetActive(false);		
						}
				}
		}

		/// <summary>
		/// All four shop openers set the shop state, pause and show _shoObj; they differ only in
		/// the page index passed to OpenMenu.
		/// </summary>
		public void OpenDiamondStore()
		{
				GameData.Instance._uiMN._uiState = (int)UINowState.shop;
				Time.timeScale = 0f;
				_shoObj.SetActive(true);
				OpenMenu(0);
		}

		public void OpenOrbStore()
		{
				GameData.Instance._uiMN._uiState = (int)UINowState.shop;
				Time.timeScale = 0f;
				_shoObj.SetActive(true);
				OpenMenu(1);
		}
		
		public void OpenGoldStore()
		{
				GameData.Instance._uiMN._uiState = (int)UINowState.shop;
				Time.timeScale = 0f;
				_shoObj.SetActive(true);
				OpenMenu(2);
		}
	
		public void OpenFreeStore()
		{
				GameData.Instance._uiMN._uiState = (int)UINowState.shop;
				Time.timeScale = 0f;
				_shoObj.SetActive(true);
				OpenMenu(3);
		}

		public void CloseShopObj()
		{
				Time.timeScale = GameData.Instance._gmSt._gameSkipSpeed;
				_shoObj.SetActive(false);
				GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
		}
}
