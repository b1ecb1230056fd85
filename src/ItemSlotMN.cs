/*
 * Fills one item slot's UI from an ItemSwordItem. It moves the icon under _iconPos and shows the
 * localized name, the grade stars and stat lines built from localized format strings. It also
 * shows or hides the reward buttons according to the item's entry in GameData's _itemRewardChk.
 * SetValue needs _itemMN assigned and calls SlotChkBtn and SetAddText along the way. GetDiareward
 * marks that entry as 2, adds one diamond, refreshes the diamond label and a popup, hides the
 * button and saves.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSlotMN : MonoBehaviour {

	/// <summary>
	/// SetAddText appends to this text, and SetValue only replaces it when both extra values are
	/// zero.
	/// </summary>
	public string _addText = string.Empty;
	[HideInInspector] public int _type;

	public Transform _iconPos;

	public ItemSwordItem _itemMN;
	public UILabel _title;
	public UILabel _text;
	public UILabel _hiddenText;
	public UILabel _hiddenDescription;
	
	public GameObject _icon;
	public List<GameObject> _starList = new List<GameObject> ();
	public GameObject _btnObj;
	public GameObject _btnClose;
	
	public void SetValue () 
	{ 
		if(_itemMN != null)
		{
			_icon.transform.parent = _iconPos;
			_icon.transform.localPosition = Vector3.zero;
			_icon.transform.localScale = new Vector3(1f,1f,1f);
			_itemMN.GetComponent<BoxCollider>().enabled = false;
			
			SlotChkBtn();

			_title.text = Localization.Get(_itemMN._name);
			_type = _itemMN._equipType;
			// Stars are only switched on here, never off, and _grade must not exceed
			// _starList.Count.
			for(int i=0; i<_itemMN._grade; i++)
			{
				_starList[i].SetActive(true);
			}

			string _txt = string.Empty;
			if(_itemMN._hp != 0)	
			{
				// Each localized format receives the text built so far and the new value as its
				// two arguments, so the lines chain in the order hp, at, then the add stats.
				_txt = string.Format(Localization.Get("GAMEMSG_TXT16"),_txt,_itemMN._hp.ToString("N0"));
			}

			if(_itemMN._at != 0)	
			{
				_txt = string.Format(Localization.Get("GAMEMSG_TXT15"),_txt,_itemMN._at.ToString("N0"));
			}

			if(_itemMN._addBA != 0)
			{
				// Fractional stats are scaled by 100 and rounded by N0, so 0.25 is shown as "25".
				_txt = string.Format(Localization.Get("GAMEMSG_TXT17"),_txt,(_itemMN._addBA *100).ToString("N0"));
			}

			if(_itemMN._addCR != 0)
			{
				_txt = string.Format(Localization.Get("GAMEMSG_TXT18"),_txt,(_itemMN._addCR *100).ToString("N0"));
			}

			if(_itemMN._addST != 0)
			{
				_txt = string.Format(Localization.Get("GAMEMSG_TXT19"),_txt,(_itemMN._addST *100).ToString("N0"));
			}

			if(_itemMN._addAAT != 0)
			{
				_txt = string.Format(Localization.Get("GAMEMSG_TXT20"),_txt,(_itemMN._addAAT *100).ToString("N0"));
			}

			if(_itemMN._addAS != 0)
			{
				// This stat keeps one decimal, so 0.015 is shown as "1.5".
				_txt = string.Format(Localization.Get("GAMEMSG_TXT21"),_txt,(_itemMN._addAS *100).ToString("N1"));
			}

			if(_itemMN._addDF != 0)
			{
				// Unlike the other add stats, _addDF is shown without the 100 scaling.
				_txt = string.Format(Localization.Get("GAMEMSG_TXT22"),_txt,(_itemMN._addDF).ToString("N0"));
			}

			if(_itemMN._addMF != 0)
			{
				_txt = string.Format(Localization.Get("GAMEMSG_TXT23"),_txt,(_itemMN._addMF *100).ToString("N0"));
			}

			if(_itemMN._addDG != 0)
			{
				_txt = string.Format(Localization.Get("GAMEMSG_TXT24"),_txt,(_itemMN._addDG *100).ToString("N0"));
			}

			if(_itemMN._addAHP != 0)
			{
				_txt = string.Format(Localization.Get("GAMEMSG_TXT25"),_txt,(_itemMN._addAHP *100).ToString("N0"));
			}
			
			_text.text = _txt;

			_hiddenText.text = string.Format("{0} : {1}",Localization.Get("GAMEMSG_TXT91"), _itemMN._cost);
			
			// When _add3TypeValue is nonzero both extra types are added; otherwise only type 2 is.
			if(_itemMN._add2TypeValue != 0 || _itemMN._add3TypeValue != 0)
			{
				if(_itemMN._add3TypeValue == 0)
				{
					SetAddText(_itemMN._add2Type,_itemMN._add2TypeValue);
				}
				else
				{
					SetAddText(_itemMN._add2Type,_itemMN._add2TypeValue);
					SetAddText(_itemMN._add3Type,_itemMN._add3TypeValue);
				}
			}
			else
			{
				_addText = " : 0";
			}
		_hiddenDescription.text = _addText;
		}
	}

	public void SlotChkBtn()
	{
		// _num is 1-based. State 0 shows both buttons, 1 shows only _btnObj, 2 shows neither, and
		// any other value leaves them as they are.
		switch(GameData.Instance._itemRewardChk[_itemMN._num-1])
		{
		case 0:
		{
			_btnObj.SetActive(true);
			_btnClose.SetActive(true);
		}
			break;
		case 1:
		{
			_btnObj.SetActive(true);
			_btnClose.SetActive(false);
		}
			break;
		case 2:
		{
			_btnObj.SetActive(false);
			_btnClose.SetActive(false);
		}
			break;
		}
	}

	public void SetAddText(int _value, float _value2)
	{
		// Type codes reuse the format keys SetValue uses for the add stats; 0, 6 and unknown codes
		// add nothing, and type 5 uses N0 here instead of N1.
		switch(_value)
		{
		case 0:
			break;
		case 1:
		{
			_addText = string.Format(Localization.Get("GAMEMSG_TXT17"),_addText,(_value2 *100).ToString("N0"));
		}
			break;
		case 2:
		{
			_addText = string.Format(Localization.Get("GAMEMSG_TXT18"),_addText,(_value2 *100).ToString("N0"));
		}
			break;
		case 3:
		{
			_addText = string.Format(Localization.Get("GAMEMSG_TXT19"),_addText,(_value2 *100).ToString("N0"));
		}
			break;
		case 4:
		{
			_addText = string.Format(Localization.Get("GAMEMSG_TXT20"),_addText,(_value2 *100).ToString("N0"));
		}
			break;
		case 5:
		{
			_addText = string.Format(Localization.Get("GAMEMSG_TXT21"),_addText,(_value2 *100).ToString("N0"));
		}
			break;
		case 6:
			break;
		case 7:
		{
			_addText = string.Format(Localization.Get("GAMEMSG_TXT22"),_addText,(_value2).ToString("N0"));
		}
			break;
		case 8:
		{
			_addText = string.Format(Localization.Get("GAMEMSG_TXT23"),_addText,(_value2 *100).ToString("N0"));
		}
			break;
		case 9:
		{
			_addText = string.Format(Localization.Get("GAMEMSG_TXT24"),_addText,(_value2 *100).ToString("N0"));
		}
			break;
		case 10:
		{
			_addText = string.Format(Localization.Get("GAMEMSG_TXT25"),_addText,(_value2 *100).ToString("N0"));
		}
			break;
		}
	}

	public void GetDiareward()
	{
		// Setting the state to 2 makes a later SlotChkBtn hide both buttons.
		GameData.Instance._itemRewardChk[_itemMN._num-1] = 2;
		GameData.Instance._playerTotalDiamond += 1;
		GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
		GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
		GameData.Instance._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
		GameData.Instance._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("GAMEMSG_TXT8"),1);
		GameData.Instance._itmeMN.ItemIconOpen(0);
		_btnObj.SetActive(false);
		// Saves the claim and the new diamond total after the UI updates.
		GameData.Instance._serialData.Save();
	}
}
