/*
 * Reuses pooled coins in turn at a given position.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinManager : MonoBehaviour
{
	private int _nowCoin;
	public List<GameObject> _coinList = new List<GameObject>();
	
	public void CallCoinUse(Vector3 _pos)
	{
		_coinList[_nowCoin].transform.position = _pos;
		_coinList[_nowCoin].SetActive(true);
		_coinList[_nowCoin].GetComponent<CoinAnimEnd>()._use = true;
		_nowCoin++;
		// The index wraps only after 10, so it cycles through entries 0 to 10 and the list needs
		// at least 11 coins.
		if (_nowCoin > 10)
		{
			_nowCoin = 0;
		}
	}
}
