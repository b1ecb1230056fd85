/*
 * Shows exactly one tile from the list by its index and hides every other one.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwitchMapTile : MonoBehaviour {


	public List<GameObject> _mapTiles = new List<GameObject>();

	void Start () {
	
	}


	void Update () {
	
	}

	/// <summary>
	/// An index outside the list's range matches no tile, so all tiles are hidden.
	/// </summary>
	public void SwitchTile(int _num)
	{
		for(int i = 0 ; i < _mapTiles.Count ; i++)
		{
			if(i == _num)
			{
				_mapTiles[i].SetActive(true);


			}
			else
			{
				_mapTiles[i].SetActive(false);
			}
		}
	
	
	}
}
