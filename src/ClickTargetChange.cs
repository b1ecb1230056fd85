/*
 * Reads pointer input each frame to direct heroes. Pressing on an active enemy makes it the
 * selected hero's target. Pressing on a hero whose _skillDummy is set selects it, slows time and
 * starts a drag with a stretching cursor. On release, the dragged hero walks to the release point,
 * or attacks if the last held frame was over an enemy, and normal speed returns.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClickTargetChange : MonoBehaviour
{
	public float _at;
	public GameObject _cetnerObj;
	public GameObject _cursorObj;
	public List<UIButtonMN> _playerUIList = new List<UIButtonMN>();

	private bool _move;
	private bool _noMove;
	private GameObject _noObj;
	bool _chk = true;	
	public float _timer;
	
	public bool _showBottomView;//한번만
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		// A held left mouse button or any touch counts as pressed.
		if(Input.GetMouseButton(0) || Input.touchCount > 0)//왼쪽마우스 버튼
		{
			_timer = 0;
			// Reset on every held frame, so only the final frame before release decides between
			// walking and attacking.
			_noMove = false;
			
			if (UICamera.lastHit.collider != null) //타겟을 잡았다.
			{
				//적군을 클릭했을경우
				if (UICamera.lastHit.collider.tag == "Enemy"
					&& UICamera.lastHit.collider.gameObject.activeInHierarchy)
				{
					GameData.Instance._nowSelected._target = UICamera.lastHit.collider.gameObject;
					_noMove = true;
				}
				
				//플레이어 클릭별도 처리해야될 일이 있다면
				if (UICamera.lastHit.collider.tag == "Player" && !_move)
				{
					_noObj = UICamera.lastHit.collider.gameObject;
					player _tempst = _noObj.GetComponent<player>();
					if (_tempst._skillDummy)
					{
						GameData.Instance._nowSelected = _tempst;
						_playerUIList[_noObj.GetComponent<player>()._myHeroNum].ClickThisObj();
						_noObj.GetComponent<player>()._moveOrder = true;
						// At 0.01 the battle nearly stands still during the drag; release sets it
						// back to 1.
						Time.timeScale = 0.01f;
						_cetnerObj.SetActive(true);
						_cetnerObj.transform.position = _noObj.transform.position;
						_move = true;//무브시작
					}
				}
				
			}
			else
			{
				if(_noObj != null)
				{
					_noObj.GetComponent<player>()._target = null;
				}
			}
			
				if(_showBottomView)
				{
					// The bottom banner is closed on the first press after _showBottomView is set,
					// and the flag is then cleared.
					GameData.Instance._admobMN.CloseBottomBanner();
				}
				_showBottomView = false;	
				_timer = 0;
		}
		else //마우스 버튼이 떼지면
		{
			_cetnerObj.SetActive(false);
			
			if (_move)//이동이 있었다면
			{
				Time.timeScale = 1;
				if (_noObj != null)
				{
					if (!_noMove)
					{
						_noObj.GetComponent<player>()._moveOrder = true;
						_noObj.GetComponent<player>()._moveVector = UICamera.mainCamera.ScreenToWorldPoint(UICamera.lastEventPosition);
						_noObj.GetComponent<player>()._playerState = player.PlayerState.walk;
					}
					else
					{
						_noObj.GetComponent<player>()._moveOrder = false;
						_noObj.GetComponent<player>()._playerState = player.PlayerState.attack;
						_noMove = false;
					}
				}
			}
			
			_noObj = null;
			_move = false;
			_noMove = false;

		}
		
		if(_move)
		{
				Vector3 _nowPos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.lastEventPosition);
				float _dis = (_nowPos - _noObj.transform.position).magnitude;
				_cursorObj.transform.up = (_nowPos - _noObj.transform.position).normalized;
				
				UISprite _spt = _cursorObj.transform.GetChild(0).GetComponent<UISprite>();
				// The cursor is 58 wide and its length is the world distance times 600, e.g. 0.5
				// units gives 300.
				_spt.SetDimensions(58,(int)(_dis*600f));
			
		}
				
	}
}
