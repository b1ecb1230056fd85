using UnityEngine;

public class PurchasePopUP : MonoBehaviour {
	public float _timer;
	public float _timerForLim;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		_timer = 0;
	}

	// Update is called once per frame
	void Update () {
		if(_timer < _timerForLim)
		{
			_timer += Time.unscaledDeltaTime;
		}
		else
		{
			_timer = 0;
		}
	}
}
