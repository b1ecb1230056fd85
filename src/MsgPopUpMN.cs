/*
 * Fills a yes/no popup: sets its label and points each button's UIButtonMessage at a target object
 * and the method name it calls.
 */
using UnityEngine;

public class MsgPopUpMN : MonoBehaviour{

		public UILabel _text;
		public UIButtonMessage _yesBtn;
		public UIButtonMessage _noBtn;





		
		public void SetButton(string _str, GameObject _yesObj, string _yesDes, GameObject _noObj, string _noDes)
		{
				Debug.Log("button Set");
				_text.text = _str;
				_yesBtn.target = _yesObj;
				_yesBtn.functionName = _yesDes;
				_noBtn.target = _noObj;
				_noBtn.functionName = _noDes;
		}

}
