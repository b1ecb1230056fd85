/*
 * Shows only the skill list entry whose index equals _num and hides every other entry.
 */
using UnityEngine;
using System.Collections.Generic;
public class SkillBottomBtn : MonoBehaviour
{
	public int _num;
	public List <GameObject> _unitSkillList=new List <GameObject>(); // スキル設定リスト
	// Use this for initialization
	void Start ()
	{
	
	}
	/// <summary>
	/// アップデート(フレーム処理)
	/// </summary>
	void Update ()
	{
	}
	
	public void SetSkillIconList()
	{
		for(int i=0;i<_unitSkillList.Count;i++)
		{
			// If _num is negative or not below the list count, every entry ends up hidden.
			if(_num == i)
			{
				_unitSkillList[i].SetActive(true);
			}
			else
			{
				_unitSkillList[i].SetActive(false);
			}
		}
	}
}
