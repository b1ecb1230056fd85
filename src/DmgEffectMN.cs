/*
 * Shows damage text by reusing pooled labels in round-robin order. Each call activates the next
 * label, applies the miss or normal gradient, sets the text and enables its position and alpha
 * tweens.
 */
using UnityEngine;
using System.Collections.Generic;

public class DmgEffectMN : MonoBehaviour {

public int _nowNum;
	
	public Color32 _gradNormalTop;
	public Color32 _gradNormalBottom;
	
	public Color32 _gradTop;
	public Color32 _gradBottom;
	
	public List<GameObject> _dmgList = new List<GameObject>();
	
	public void SetNowEffectDmg(string _txt,bool _miss)
	{
		_dmgList[_nowNum].SetActive(true);
		
		if(_miss)
		{
			_dmgList[_nowNum].GetComponent<UILabel>().gradientTop = _gradTop;
			_dmgList[_nowNum].GetComponent<UILabel>().gradientBottom = _gradBottom;
		}
		else
		{
			_dmgList[_nowNum].GetComponent<UILabel>().gradientTop = _gradNormalTop;
			_dmgList[_nowNum].GetComponent<UILabel>().gradientBottom = _gradNormalBottom;
		}
		
		_dmgList[_nowNum].GetComponent<UILabel>().text = _txt;
		_dmgList[_nowNum].GetComponent<TweenPosition>().enabled = true;
		_dmgList[_nowNum].GetComponent<TweenAlpha>().enabled = true;
		
		_nowNum++;
		// Wraps after the last entry: with 8 labels, the ninth call reuses label 0 even if it is
		// still animating.
		if(_nowNum > _dmgList.Count -1)
		{
			_nowNum = 0;
		}
	}
}
