/*
 * Runs a timed dialogue scene. Start finds the unit whose player _eventID matches _EventID,
 * searching the player list or the enemy list of GameData's game state. It shows the first line
 * and points the talk bubble and the camera at that unit. Update then calls SetNextText each time
 * _eventSkipSpeed seconds of real time pass. Once the lines run out, SetNextScene either activates
 * the chained _nextScene, or hides this event and its parent and starts the stage. The handlers at
 * the end are invoked by name through SendMessage.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {

    public bool _player;
    public int _EventID;
    public Transform _myUnit;
    public List<string> _textList = new List<string>();
    public UIButtonMN _myUnityPurchase;
    public UILabel _mainText;
    public int _textNum;
    public GameObject _nextScene;
    public bool _specialEvent;
    public string _eventName;
    private float _tempTimer;

    public bool _middieTrigger;
    public int _middleTriggerNum;
    public string _middleTriggerName;

    void Start () {
        // Real time ignores Time.timeScale, so line pacing holds even when the game is slowed or
        // paused.
        _tempTimer = Time.realtimeSinceStartup;
        if (_player)
        {
            // If several units share the ID, the last match wins. If none match, _myUnit keeps its
            // assigned value.
            for (int i=0; i < GameData.Instance._gmSt._playerList.Count; ++i)
            {
                if (_EventID == GameData.Instance._gmSt._playerList[i].GetComponent<player>()._eventID)
                {
                    _myUnit = GameData.Instance._gmSt._playerList[i].transform;
                }
            }
        }

        else
        {
            for (int i = 0; i < GameData.Instance._gmSt._enemyList.Count; ++i)
            {
                if (_EventID == GameData.Instance._gmSt._enemyList[i].GetComponent<player>()._eventID)
                {
                    _myUnit = GameData.Instance._gmSt._enemyList[i].transform;
                }
            }
        }
        // _textList must hold at least one line. If _textNum starts at 0, the first tick shows
        // index 0 again.
        _mainText.text = _textList[0];
        // Setting _chk makes SetNextScene wait until the camera clears it.
        if (_myUnit!=null)
        {
            GameData.Instance._gmSt._uiMN._talkAnim.SetActive(true);
            GameData.Instance._gmSt._uiMN._talkAnim.transform.position = new Vector3(_myUnit.position.x, _myUnit.position.y+0.15f, 0);
            GameData.Instance._gmSt._camMN._mainTarget = _myUnit.gameObject;
            GameData.Instance._gmSt._camMN._chk = true;
            GameData.Instance._gmSt._camMN._timer1 = 0;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // For example, with _eventSkipSpeed 2 a line advances about every 2 seconds. After the
        // last line, SetNextScene is retried at the same rate until it succeeds.
        if (Time.realtimeSinceStartup - _tempTimer > GameData.Instance._eventSkipSpeed)
        {
            SetNextText();
            _tempTimer = Time.realtimeSinceStartup;
        }
	}

    public void SetNextText()
    {
        if (_textNum>= _textList.Count)
        {
            SetNextScene();
        }
        else
        {
            _mainText.gameObject.SetActive(false);
            _mainText.text = _textList[_textNum];
            _mainText.gameObject.SetActive(true);
            // The mid-dialogue handler fires as line _middleTriggerNum appears.
            // DontRequireReceiver makes an unknown method name a silent no-op.
            if (_middieTrigger && _textNum==_middleTriggerNum)
            {
                SendMessage(_middleTriggerName, SendMessageOptions.DontRequireReceiver);
            }
            _textNum++;
        }
    }
    public void SetNextScene()
    {
        // While the camera's _chk is true nothing happens, and Update keeps retrying.
        if (!GameData.Instance._gmSt._camMN._chk)
        {
            if (_nextScene == null)
            {
                if (_specialEvent)
                {
                    SendMessage(_eventName, SendMessageOptions.DontRequireReceiver);
                }
                GameData.Instance._gmSt._uiMN._talkAnim.SetActive(false);
                gameObject.SetActive(false);
                // This needs a parent transform.
                transform.parent.gameObject.SetActive(false);
                GameData.Instance._gmSt.StageStart();
            }
            else
            {
                // Once this object is inactive its Update stops, so pacing passes to whatever runs
                // in _nextScene.
                gameObject.SetActive(false);
                _nextScene.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The handlers below are called through _eventName or _middleTriggerName. Each sets the banner
    /// text in _UIObjList[2], then enables its TweenAlpha to play it.
    /// </summary>
    void OpenLVBtn()
    {
        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = "이제 금화를 이용하여 영웅의 레벨을 올릴수 있습니다.";
        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[1].gameObject.SetActive(true);
    }

    void CudaDeleteObj()
    {
        // This needs a matched _myUnit and an assigned _myUnityPurchase. The unit dies, then the
        // purchase button is clicked and made clickable again.
        _myUnit.GetComponent<player>().SetDie();
        _myUnityPurchase.ClickThisObj();
        _myUnityPurchase.GetComponent<BoxCollider>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = "강력한 원딜러인 쿠다가 파티에 합류했습니다.";
        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[1].gameObject.SetActive(true);
    }

    void Stage7Alchemist()
    {
        // This enables the collider on _UIObjList[4] and shows _UIObjList[3]; Stage7AlchemistEnd
        // hides the latter.
        GameData.Instance._gmSt._uiMN._UIObjList[4].gameObject.GetComponent<BoxCollider>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[3].gameObject.SetActive(true);
        Debug.Log("now test");
    }

    void Stage7AlchemistEnd()
    {
        GameData.Instance._gmSt._uiMN._UIObjList[3].gameObject.SetActive(false);
        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = "이제 알케미스트 기능을 활용해서 전체 능력치를 변경할수 있습니다.";
        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
    }

    void Stage20YHPSkill()
    {
        // The lookup uses the exact instance name, so it fails if that boss is absent or renamed.
        GameObject.Find("Boss20(Clone)").GetComponent<Boss20_Event>().OpenUnit();
    }

    void Stage20End()
    {
        // The enemy list and enemy score are reset before the unit dies.
        GameData.Instance._gmSt._enemyList.Clear();
        GameData.Instance._gmSt._nowEnemyScore = 0;
        _myUnit.GetComponent<player>().SetDie();
        _myUnityPurchase.ClickThisObj();
        _myUnityPurchase.GetComponent<BoxCollider>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = "강력한 검사인 Y.H.P가 파티에 합류했습니다.";
        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[1].gameObject.SetActive(true);
    }
}
