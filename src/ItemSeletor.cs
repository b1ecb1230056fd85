/*
 * Shows only the object at index _num-1 in _itemList and turns on the first _grade stars in
 * _starList, hiding the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSeletor : MonoBehaviour {
	
	public int _num;
	public int _grade;
	public List<GameObject> _itemList = new List<GameObject>();
	public List<GameObject> _starList = new List<GameObject>();
	public List<GameObject> _atIconList = new List<GameObject>();

	// Use this for initialization
	void Start () 
	{
	}
	
	public void SetItem()
	{
		for(int i=0; i<_itemList.Count ; i++)
		{
			if(_itemList[i] != null)
			{
				if(_num-1 == i)
				{
					_itemList[i].SetActive(true);
				}
				else
				{
					_itemList[i].SetActive(false);
				}
			}
			// SetStar runs once per list entry, so with an empty _itemList the stars are never
			// updated.
			SetStar();
		}
	}

	public void SetStar()
	{
		for(int i=0; i<_starList.Count; i++)
		{
			if(i < _grade)
			{
				_starList[i].SetActive(true);
			}
			else
			{
				_starList[i].SetActive(false);
			}
		}
	}
}
