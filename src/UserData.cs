/*
 * Inspector-driven injector: setting _insert adds _Gold, _orb and _diamond to GameData's totals on
 * the next frame, refreshes the three currency labels and sets every hero's attack and health
 * levels to _atLv and _hpLv.
 */
using UnityEngine;

public class UserData : MonoBehaviour {

	public long _Gold;
	public long _orb;
	public long _diamond;
	public int _atLv;
	public int _hpLv;
	public bool _insert = false;
	void Awake()
	{
		GameData.Instance._userData = this;
	}

	void Update()
	{
		if(_insert)
		{
		 	GameData.Instance._playerTotalGold += _Gold;
			GameData.Instance._playerTotalOrb += _orb;
			GameData.Instance._playerTotalDiamond += _diamond;

			GameData.Instance._gmSt._uiMN._UILabelList [3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
			GameData.Instance._gmSt._uiMN._UILabelList [3].GetComponent<TweenScale> ();
			GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
			GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.orb].GetComponent<TweenScale> ();
			GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
			GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent<TweenScale> ();

			// The loop runs over the attack-level list and writes the same index into the
			// health-level list, so that list needs at least as many entries.
			for(int i = 0; i < GameData.Instance._heroAttackLV.Count; i++)
			{
				GameData.Instance._heroAttackLV[i] = _atLv ;
				GameData.Instance._heroHelathLV[i] = _hpLv;
			}

			Debug.Log("Gold Insert");
			// Cleared last so each set runs the injection once; setting it again adds the amounts
			// again.
			_insert = false;

		}		
	}

}
