/*
 * Drives one reward entry in a tutorial-goal list by reading a per-entry state from the GameData
 * arrays. An entry number below 17 indexes _tutorialChk directly, and 17 or above indexes
 * _tutorialChkForReset at _num minus 17. State 0 keeps the entry locked behind _notBtn, state 1
 * makes it claimable, and state 2 marks it claimed and hides it. Start sets the first look, Update
 * follows state changes made elsewhere every frame, and GetRevenue pays the reward, moves the
 * state to 2 and saves.
 */
using UnityEngine;

public class TutorialClearBTN : MonoBehaviour {
	/// <summary>
	/// Entry index; it picks both the state array that is read and the reward case that GetRevenue
	/// applies.
	/// </summary>
	public int _num;
	/// <summary>
	/// Becomes true once the entry's state reads 1; GetRevenue pays out only while this is set.
	/// </summary>
	public bool _enable;
	/// <summary>
	/// Stays true until the reward is claimed; GetRevenue clears it before paying, so a second
	/// click pays nothing.
	/// </summary>
	public bool _got = true;
	public GameObject _notBtn;
	public GameObject _clearBtn;
	// Use this for initialization
	void Start () {
		// State 0 at start means the entry is not yet reached, so both buttons are hidden and
		// claiming is refused.
		if (_num < 17) {
				if (GameData.Instance._tutorialChk [_num] == 0) {
					_enable = false;
					_got = true;
					_clearBtn.SetActive (false);
					_notBtn.SetActive (false);
				}
		} else {
				// Example: _num 19 reads _tutorialChkForReset[2].
				int _resetIndex = _num - 17;
				if (GameData.Instance._tutorialChkForReset [_resetIndex] == 0) {
					_enable = false;
					_got = true;
					_clearBtn.SetActive (false);
					_notBtn.SetActive (false);
				}
		}
	}
	
	// Update is called once per frame
	void Update () {	
		// Polled every frame so that a state written by other code, such as TutorialMN moving
		// entry 0 from 0 to 1, appears here without an explicit refresh call.
		if (_num < 17) {
			// State 1 removes the locking cover and allows claiming.
			if(GameData.Instance._tutorialChk[_num]==1){
				_notBtn.SetActive(false);
				_enable = true;
			}

			// State 2 means the reward is already taken: this entry object is deactivated and
			// _clearBtn is shown. Once the object is inactive, Unity stops calling this Update.
			if(GameData.Instance._tutorialChk[_num]==2){
				// The parent's UIGrid is switched off while this entry is hidden and switched back
				// on afterwards, when the entry is no longer active.
				transform.parent.GetComponent<UIGrid>().enabled = false;
				gameObject.SetActive(false);
				_notBtn.SetActive(false);
				_clearBtn.SetActive(true);
				_got = false;
				transform.parent.GetComponent<UIGrid>().enabled = true;
			}else if(GameData.Instance._tutorialChk[_num]==0){
				// State 0 brings the cover back, so an entry reset to 0 returns to the locked
				// look.
				_notBtn.SetActive(true);
			}
		} else {
			// Same index shift as in Start: _num 17 maps to slot 0.
			int _resetIndex = _num - 17;
				if (GameData.Instance._tutorialChkForReset [_resetIndex] == 1) {
						_notBtn.SetActive (false);
						_enable = true;
				}
				
				if (GameData.Instance._tutorialChkForReset [_resetIndex] == 2) {
						transform.parent.GetComponent<UIGrid> ().enabled = false;
						gameObject.SetActive (false);
						_notBtn.SetActive (false);
						_clearBtn.SetActive (true);
						_got = false;
						transform.parent.GetComponent<UIGrid> ().enabled = true;
		} else if (GameData.Instance._tutorialChkForReset [_resetIndex] == 0) {
						// Unlike the lower range, a reset-range entry that is back at 0 also
						// reactivates its own object.
						gameObject.SetActive (true);
						_notBtn.SetActive (true);
				}
		}
	}

	/// <summary>
	/// Button handler that pays an entry's reward. It acts only while _got is true. When _enable is
	/// false it just shows the GAMEMSG_TXT53 message. Otherwise it writes state 2 into the matching
	/// array, shows GAMEMSG_TXT52, adds the reward chosen by _num and saves.
	/// </summary>
	public void GetRevenue(){
		if (_got) {
						if (_enable) {
								// Cleared before any payout so that a repeated call cannot pay
								// twice.
								_got = false;
								_clearBtn.SetActive (true);
								
								// Written back so that Update and the next Start see the entry as
								// claimed.
								if (_num < 17) {
										GameData.Instance._tutorialChk [_num] = 2;
								} else {
										GameData.Instance._tutorialChkForReset [_num - 17] = 2;
								}
								
								// UI object 2 carries the message text in its first child's
								// UILabel; enabling its TweenAlpha plays it. UIButtonMN uses the
								// same slot for its purchase messages.
								GameData.Instance._gmSt._uiMN._UIObjList [2].GetComponent <TweenAlpha> ().enabled = true;
								GameData.Instance._gmSt._uiMN._UIObjList [2].transform.GetChild (0).GetComponent <UILabel> ().text = Localization.Get ("GAMEMSG_TXT52");
								
								// Cases 1 to 3 have no branch, so those entries change state and
								// save but add nothing. Case 0 gives an item through RewardItem,
								// cases 4 to 8 add gold, and cases 9 to 22 add diamonds.
								switch (_num) {
								case 0:
										GameData.Instance._itmeMN.RewardItem (0, 99999);
										break;
								case 4:
					
										// Gold label index 3 gets the new total with thousands
										// separators, for example 12500 shows as "12,500", and its
										// TweenScale is enabled.
										GameData.Instance._playerTotalGold += 1000;
										GameData.Instance._gmSt._uiMN._UILabelList [3].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalGold);
										GameData.Instance._gmSt._uiMN._UILabelList [3].GetComponent <TweenScale> ().enabled = true;
										break;
								case 5:
					
										GameData.Instance._playerTotalGold += 2000;
										GameData.Instance._gmSt._uiMN._UILabelList [3].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalGold);
										GameData.Instance._gmSt._uiMN._UILabelList [3].GetComponent <TweenScale> ().enabled = true;
										break;
								case 6:
					
										GameData.Instance._playerTotalGold += 5000;
										GameData.Instance._gmSt._uiMN._UILabelList [3].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalGold);
										GameData.Instance._gmSt._uiMN._UILabelList [3].GetComponent <TweenScale> ().enabled = true;
										break;
								case 7:
					
										GameData.Instance._playerTotalGold += 10000;
										GameData.Instance._gmSt._uiMN._UILabelList [3].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalGold);
										GameData.Instance._gmSt._uiMN._UILabelList [3].GetComponent <TweenScale> ().enabled = true;
										break;
								case 8:
					
										GameData.Instance._playerTotalGold += 100000;
										GameData.Instance._gmSt._uiMN._UILabelList [3].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalGold);
										GameData.Instance._gmSt._uiMN._UILabelList [3].GetComponent <TweenScale> ().enabled = true;
										break;
								case 9:
					
										// The plain ToString text is overwritten on the next line
										// by the separator format, so the formatted string is what
										// stays on the diamond label.
										GameData.Instance._playerTotalDiamond += 10;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 10:
					
										GameData.Instance._playerTotalDiamond += 15;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 11:
					
										GameData.Instance._playerTotalDiamond += 20;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 12:
					
										GameData.Instance._playerTotalDiamond += 50;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 13:
					
										GameData.Instance._playerTotalDiamond += 100;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 14:
					
										GameData.Instance._playerTotalDiamond += 10;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 15:
					
										GameData.Instance._playerTotalDiamond += 50;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 16:
					
										GameData.Instance._playerTotalDiamond += 100;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 17:
					
										// Cases 17 to 22 belong to the reset range whose state
										// lives in _tutorialChkForReset.
										GameData.Instance._playerTotalDiamond += 1;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 18:
					
										GameData.Instance._playerTotalDiamond += 5;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 19:
					
										GameData.Instance._playerTotalDiamond += 10;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 20:
					
										GameData.Instance._playerTotalDiamond += 10;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 21:
					
										GameData.Instance._playerTotalDiamond += 2;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								case 22:
					
										GameData.Instance._playerTotalDiamond += 5;
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString ();
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].text = string.Format ("{0:#,###}", GameData.Instance._playerTotalDiamond);
										GameData.Instance._gmSt._uiMN._UILabelList [(int)UILabelIndex.diamond].GetComponent <TweenScale> ().enabled = true;
										break;
								}
				Debug.Log ("SAVE 31");
								GameData.Instance._warningPass = true;
								// Save is called once per successful claim, after both the state
								// change and the reward have been applied, including entries whose
								// case adds nothing.
								GameData.Instance._serialData.Save();
						} else {
								// Reached when the entry is not yet claimable. It shows the
								// GAMEMSG_TXT53 message and leaves _got untouched, so a later
								// claim still works.
								GameData.Instance._gmSt._uiMN._UIObjList [2].GetComponent <TweenAlpha> ().enabled = true;
								GameData.Instance._gmSt._uiMN._UIObjList [2].transform.GetChild (0).GetComponent <UILabel> ().text = Localization.Get ("GAMEMSG_TXT53");
						}
				}
	}
}
