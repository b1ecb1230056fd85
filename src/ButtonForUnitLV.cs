/*
 * Spends gold to raise the linked hero's level by one, recalculates its stats and refreshes the
 * cost and level labels, or shows a shortage message instead.
 */
using UnityEngine;


public class ButtonForUnitLV : MonoBehaviour
{
	public player _myLord;
	
	public UILabel _lv;
	public UILabel _gold;
	
	public void SetMyUnitLV () //레벨 업시 실현
	{
		// The cost is ten gold per current level: level 7 costs 70 and the button then shows 80.
		if (GameData.Instance._playerTotalGold >= _myLord._charLV * 10)
			{
				GameData.Instance._playerTotalGold -= _myLord._charLV * 10;
				GameData.Instance._gmSt._uiMN._UILabelList[3].text =
					string.Format("{0:#,###}",GameData.Instance._playerTotalGold);
				_myLord._charLV++;
				_myLord.CalStat();
				_gold.text =  (_myLord._charLV * 10).ToString();
				_lv.text =  _myLord._charLV.ToString();
				
				GameData.Instance._gmSt._uiMN._UILabelList[2].text = "HERO'S LV IS UPGRADE";
				GameData.Instance._gmSt._uiMN._UILabelList[2].GetComponent<TweenAlpha>().enabled = true;
			}//END CHK
		else
		{
			GameData.Instance._gmSt._uiMN._UILabelList[2].text = "YOU NEED MORE GOLDS";
			GameData.Instance._gmSt._uiMN._UILabelList[2].GetComponent<TweenAlpha>().enabled = true;
		}
	}
}
