/*
 * Runs a paged tutorial overlay that freezes game time while it is shown. Start opens it unless
 * the PlayerPrefs key "Toturial" is 1. NextTotu steps through the children of _totuPool, and
 * SkipTotu closes it and stores the flag so later launches skip it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialMN : MonoBehaviour {
	public GameObject _totuObj;
	public Transform _totuPool;
	public List<GameObject> _totuList = new List<GameObject>();
	public int _nowTotuNum;
	public bool _use;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Toturial") != 1) {
			    ResetTotu ();
		}else{
			SkipTotu();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(_use){
			// Reapplied every frame, so any other code that sets timeScale is overridden until
			// SkipTotu clears _use.
			Time.timeScale = 0;
		}
	}

	public void ResetTotu(){
		_totuObj.SetActive (true);
		_use = true;
		_nowTotuNum = 0;
		_totuList.Clear ();
		for (int i = 0; i < _totuPool.childCount; i++) {
			_totuList.Add(_totuPool.GetChild(i).gameObject);
			_totuList[i].SetActive(false);
		}

		// Needs at least one child in _totuPool; page 0 is shown first.
		_totuList [0].SetActive (true);
	}
	
	public void NextTotu(){
		if(_nowTotuNum == _totuList.Count - 1){
			    SkipTotu ();
		}else{
			_nowTotuNum ++;
			// Moves tutorial entry 0 from state 0 to 1, which makes its reward claimable in
			// TutorialClearBTN.
			if(GameData.Instance._tutorialChk[0] == 0)
				GameData.Instance._tutorialChk [0] = 1;
			Debug.Log ("SAVE 31");
			GameData.Instance._serialData.Save();
			PopUpTotu();
		}
	}

	public void PopUpTotu(){
		for (int i = 0; i < _totuList.Count; i++) {
			if(i == _nowTotuNum){
				_totuList [i].SetActive (true);
			}else{
				_totuList [i].SetActive (false);
			}
		}
	}

	public void SkipTotu(){
		_use = false;
		_totuObj.SetActive (false);
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("Toturial", 1);
	}
}
