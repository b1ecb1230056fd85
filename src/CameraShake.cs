/*
 * Shakes the object while _use is set. For _timer1Lim seconds, each frame adds a random x and y
 * offset of up to _valMove plus a small scale change. It then restores the position saved in Start
 * and sets unit scale.
 */
using UnityEngine;


public class CameraShake : MonoBehaviour
{
	public bool _use;
	public float _timer1;
	public float _timer1Lim;
	public Vector3 _iniPos;
	public float _valMove;
	
	// Use this for initialization
	void Start () 
	{
		_iniPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_use)
		{
			if(_timer1 < _timer1Lim)
			{
				_timer1 += Time.deltaTime;
				float y = Random.Range (-_valMove, _valMove);
				float x = Random.Range (-_valMove, _valMove);
				transform.localPosition += new Vector3(x,y,0);
				transform.localScale += new Vector3(x*0.02f,x*0.02f,0);
			}
			else
			{
				_use = false;
				_timer1 = 0;
				transform.localPosition = _iniPos;
				transform.localScale = new Vector3(1,1,1);
			}
		}
	}
	
}
