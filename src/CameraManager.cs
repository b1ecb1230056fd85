/*
 * Zooms in on a target while _chk is set. On the first frame it pauses the game and parents
 * _mainObj under _PivotPool, placed at the target. It then grows and lifts the pivot, measuring
 * real time so the zoom still advances while timeScale is 0. After the limit, _mainObj goes back
 * to _BasicPool, and if _reposition is set the zoom stops and its position is reset.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour 
{
	
	public GameObject _mainCamera;
	public bool _chk;
	public bool _reposition;
	public GameObject _mainTarget;
	public Transform _mainObj;
	public Transform _PivotPool;
	
	public float _timer1;
	public float _timer1Lim;
	public bool _first = true;
	private float _tempTimer;

	public Transform _BasicPool;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if(_chk)
		{
			if(_timer1 < _timer1Lim)
			{
				if(_tempTimer != 0)
				{
					// Real time is used because the game is paused here. The first frame only
					// records the clock, since _tempTimer is still 0.
					_timer1 += Time.realtimeSinceStartup - _tempTimer;
				}
				_tempTimer = Time.realtimeSinceStartup;
				
				if(_first)
				{
					Time.timeScale = 0;
					_mainObj.transform.localScale = new Vector3(1f,1f,1f);
					_PivotPool.transform.localScale = new Vector3(1f,1f,1f);
					_PivotPool.transform.position = new Vector3(_mainTarget.transform.position.x,_mainTarget.transform.position.y,0);
					_mainObj.parent = _PivotPool;
					_first = false;
				}
				// Slerp clamps t to 1, so the pivot reaches scale 1.5 and height 200 once _timer1
				// reaches 1.
				_PivotPool.localScale = Vector3.Slerp(_PivotPool.localScale,new Vector3(1.5f,1.5f,1.5f),_timer1);
				_PivotPool.localPosition = Vector3.Slerp(_PivotPool.localPosition,new Vector3(0,200,0),_timer1);
			}
			else
			{
				_tempTimer = 0;
				_timer1 = 0;
				_mainObj.parent = _BasicPool;
				_PivotPool.transform.localScale = new Vector3(1f,1f,1f);
				if(_reposition)
				{
					_chk = false;
					_reposition = false;
					ResetPostion();
				}
			}
			
			
			if(!_first)
			{
				_mainCamera.transform.position = new Vector3(_mainTarget.transform.position.x,_mainTarget.transform.position.y,0);
				_mainCamera.transform.localPosition = new Vector3(_mainCamera.transform.localPosition.x,_mainCamera.transform.localPosition.y - 200,0);
			}

			
		}
		else
		{
			
		}
	}
	
	public void ResetPostion()
	{
		_mainObj.parent = _BasicPool;
		_mainObj.transform.localPosition = Vector3.zero;
		_mainObj.transform.localScale = new Vector3(1f,1f,1f);
	}
}
