/*
 * Sells one level of a bonus shared by every hero. A purchase costs _myCost plus _mylv squared,
 * and it only goes through if the player's gold covers that price. It then deducts the gold and
 * posts the new total and a message to shared labels. After that it raises the level, refreshes
 * this button's labels and has each listed hero recalculate.
 */
using UnityEngine;

public class AllBonusStat : MonoBehaviour {

	public UILabel _addVal;
	public UILabel _goldCost;
	public UILabel _nowLV;
	public UILabel _nextLV;

	/// <summary>
	/// This is the base price; the full price adds _mylv squared, so _myCost 100 at _mylv 3 costs
	/// 109, then 116 once the level rises.
	/// </summary>
	public int _myCost;
	public int _mylv;

	public void SetAllATBonus(){
		// Mathf.Pow returns a float, so the price is compared as a float and truncated to long
		// when deducted.
		if(GameData.Instance._playerTotalGold >=
		   _myCost+Mathf.Pow(_mylv,2)){
			GameData.Instance._playerTotalGold -=
				(long)(_myCost+Mathf.Pow(_mylv,2));
			// Shared label 3 shows the gold total and label 2 shows status messages; enabling
			// their tweens animates the change.
			GameData.Instance._gmSt._uiMN._UILabelList[3].text =
						string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
			GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;
			GameData.Instance._gmSt._uiMN._UILabelList[2].text =
						"ALL HEROS'S AT IS UPGRADE";
			GameData.Instance._gmSt._uiMN._UILabelList[2].GetComponent<TweenAlpha>().enabled = true;
			// The level rises before the labels refresh, so they show the price and levels of the
			// next purchase.
			_mylv++;
			GameData.Instance._allbonusAt+=0.1f;
			_addVal.text = GameData.Instance._allbonusAt.ToString("N1");
			_goldCost.text = (_myCost+Mathf.Pow(_mylv,2)).ToString("N0");
			_nowLV.text = string.Format("LV {0:D}", _mylv);
			_nextLV.text = string.Format("LV {0:D}", _mylv+1);

			for(int i=0; i<GameData.Instance._gmSt._playerList.Count; i++){
				GameData.Instance._gmSt._playerList[i].GetComponent<player>().CalStat();
			}

		}else{
			// When gold is short, nothing is spent or changed; only the message is shown.
			GameData.Instance._gmSt._uiMN._UILabelList[2].text =
				"YOU NEED MORE GOLDS";
			GameData.Instance._gmSt._uiMN._UILabelList[2].GetComponent<TweenAlpha>().enabled = true;
		}
	}

	public void SetAllHPBonus(){
		if(GameData.Instance._playerTotalGold >=
		   _myCost+Mathf.Pow(_mylv,2)){
			GameData.Instance._playerTotalGold -=
				(long)(_myCost+Mathf.Pow(_mylv,2));
			GameData.Instance._gmSt._uiMN._UILabelList[3].text =
						string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
			GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;
			GameData.Instance._gmSt._uiMN._UILabelList[2].text =
					"ALL HERO'S HP IS UPGRADE";
			GameData.Instance._gmSt._uiMN._UILabelList[2].GetComponent<TweenAlpha>().enabled = true;
			_mylv++;
			GameData.Instance._allbonusHp+=1;
			_addVal.text = GameData.Instance._allbonusHp.ToString("N1");
			_goldCost.text = (_myCost+Mathf.Pow(_mylv,2)).ToString("N0");
			_nowLV.text = string.Format("LV {0:D}", _mylv);
			_nextLV.text = string.Format("LV {0:D}", _mylv+1);

			for(int i=0; i<GameData.Instance._gmSt._playerList.Count; i++){
				GameData.Instance._gmSt._playerList[i].GetComponent<player>().CalStat();
			}

		}else{
			GameData.Instance._gmSt._uiMN._UILabelList[2].text =
				"YOU NEED MORE GOLDS";
			GameData.Instance._gmSt._uiMN._UILabelList[2].GetComponent<TweenAlpha>().enabled = true;
		}
	}
}
