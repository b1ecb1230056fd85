/*
 * Hides a pooled coin _timerLim seconds after _use is set; the timer restarts from 0 for its next
 * use.
 */
using UnityEngine;


public class CoinAnimEnd : MonoBehaviour
{
	public float _timer;
	public float _timerLim;
	public bool _use;
	
	void Update ()
	{
		if(_use)
		{
			if(_timer < _timerLim)
			{
				_timer += Time.deltaTime;
			}
			else
			{
				_timer = 0;
				gameObject.transform.gameObject.SetActive(false);
				
			}
		}
	}
}
