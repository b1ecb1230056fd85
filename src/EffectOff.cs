/*
 * Hides the effect after _timerForLim seconds of physics time, and destroys it when _delete is
 * set. The timer is reset, so a reactivated pooled effect runs its full time again.
 */
using UnityEngine;

public class EffectOff : MonoBehaviour
{
	
	float _timer;
	public float _timerForLim;
	public bool _delete;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		_timer += Time.fixedDeltaTime;
		if (_timer > _timerForLim)
		{
				_timer = 0;
				gameObject.SetActive(false);
				if(_delete)
				{
					Destroy(gameObject);
				}
		}
	}
}
