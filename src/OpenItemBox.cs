/*
 * Runs the item-box purchase popup for five box kinds, chosen by _num from 0 to 4. An OpenItemBox
 * entry point shows the box and calls OpenBox, which pauses the game and fills the price text.
 * OpenThisBox checks inventory room and pays in orbs or diamonds. It then sets _basicChk, so
 * Update plays the opening for _timerForOpenLim real seconds before calling the reward method on
 * GameData._itmeMN. CloseItemBox hides everything and restores the time scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenItemBox : MonoBehaviour {
    /// <summary>
    /// Box kind, 0 to 4. It indexes both lists below and picks the price, the texts and the reward.
    /// </summary>
    public int _num;
    public UILabel _title;
    public UILabel _mainText;
    public GameObject _yesBtn;
    public GameObject _noBtn;
    public GameObject _closeBtn;
    public GameObject _openEffect;
    /// <summary>
    /// Closed and opened art for each box kind, kept in parallel. Both lists need at least five
    /// entries, since _num goes up to 4.
    /// </summary>
    public List<GameObject> _boxList = new List<GameObject>();
    public List<GameObject> _openBoxList = new List<GameObject>();

    /// <summary>
    /// Set after a successful payment; while it is true, Update runs the opening timer.
    /// </summary>
    public bool _basicChk;
    public float _timerForOpen;
    public float _timerForOpenLim;

    /// <summary>
    /// _saveForRealTime holds the previous frame's real clock, with 0 meaning not started.
    /// _saveForRealTimeSave sums the real seconds that have passed.
    /// </summary>
    public float _saveForRealTime;
    public float _saveForRealTimeSave;

    // Use this for initialization
    void Awake()
    {
        GameData.Instance._openBoxMN = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (_basicChk)
        {
            // This is checked before adding the current frame's time, so the box finishes on the
            // frame after the sum passes the limit.
            if (_saveForRealTimeSave > _timerForOpenLim)
            {
                // _useBack stays false while the timer runs and is set back to true here.
                GameData.Instance._uiMN._useBack = true;
                _saveForRealTime = 0;
                _saveForRealTimeSave = 0;
                _basicChk = false;
                _openEffect.SetActive(false);
                _boxList[_num].SetActive(false);
                _openBoxList[_num].SetActive(false);
                _closeBtn.SetActive(true);
                // The object is hidden before the reward call, but the switch still runs within
                // this same Update.
                this.gameObject.SetActive(false);
                switch (_num)
                {
                    case 0:
                        GameData.Instance._itmeMN.OpenNormalSword();
                        break;
                    case 1:
                        GameData.Instance._itmeMN.OpenGoodSword();
                        break;
                    case 2:
                        GameData.Instance._itmeMN.OpenBestSword();
                        break;
                    case 3:
                        GameData.Instance._itmeMN.OpenGoodArmor();
                        break;
                    case 4:
                        GameData.Instance._itmeMN.OpenBestArmor();
                        break;
                }
            }
            else
            {
                float _realDelta = 0;

                GameData.Instance._uiMN._useBack = false;

                // The first frame only records the clock and adds 0. Example: with a limit of 2
                // and frames at 10.0, 10.5, 11.2 and 12.1, the sum reaches 2.1 at 12.1 and the
                // next frame finishes.
                if (_saveForRealTime != 0)
                {
                    // Real time is used because OpenBox set Time.timeScale to 0, which stops
                    // scaled time.
                    _realDelta = Time.realtimeSinceStartup - _saveForRealTime;
                }
                _saveForRealTime = Time.realtimeSinceStartup;

                _saveForRealTimeSave += _realDelta;
            }


        }
    }

    public void OpenBox()
    {
        // The pause is why Update counts real time; CloseItemBox sets the scale back to 1.
        Time.timeScale = 0f;
        // Hides every box first so that only the chosen kind is shown.
        for (int i = 0; i < _boxList.Count; i++) {
            _boxList[i].SetActive(false);
            _openBoxList[i].SetActive(false);
        }
        _boxList[_num].SetActive(true);
        _openBoxList[_num].SetActive(false);
        _closeBtn.SetActive(false);
        // The number formatted into each message equals the price OpenThisBox charges for that
        // kind.
        switch (_num) {
            case 0:
                _title.text = Localization.Get("UI_ITEM_OPEN1");
                _mainText.text = string.Format(Localization.Get("UI_MENT_2"), 10);
                break;
            case 1:
                _title.text = Localization.Get("UI_ITEM_OPEN2");
                _mainText.text = string.Format(Localization.Get("UI_MENT_3"), 50);
                break;
            case 2:
                _title.text = Localization.Get("UI_ITEM_OPEN3");
                _mainText.text = string.Format(Localization.Get("UI_MENT_4"), 10);
                break;
            case 3:
                _title.text = Localization.Get("UI_ITEM_OPEN4");
                _mainText.text = string.Format(Localization.Get("UI_MENT_5"), 200);
                break;
            case 4:
                _title.text = Localization.Get("UI_ITEM_OPEN5");
                _mainText.text = string.Format(Localization.Get("UI_MENT_6"), 70);
                break;
        }
    }

    public void OpenThisBox() {
        int _orbPrice = 0;
        int _diaPrice = 0;
        bool _haveRoom = true;

        // Kind 0 costs 10 orbs, 1 costs 50 orbs, 2 costs 10 diamonds, 3 costs 200 orbs and 4 costs
        // 70 diamonds. Kinds 0 to 2 need both _totSwordNum and _totArmorNum under 50; kinds 3 and
        // 4 need only _totArmorNum under 50.
        switch (_num) {
            case 0:
                _orbPrice = 10;
                if (GameData.Instance._totSwordNum < 50 && GameData.Instance._totArmorNum < 50)
                {
                    _haveRoom = true;
                }
                else {
                    _haveRoom = false;
                }

                break;
            case 1:
                _orbPrice = 50;
                if (GameData.Instance._totSwordNum < 50 && GameData.Instance._totArmorNum < 50)
                {
                    _haveRoom = true;
                }
                else
                {
                    _haveRoom = false;
                }
                break;
            case 2:
                _diaPrice = 10;
                if (GameData.Instance._totSwordNum < 50 && GameData.Instance._totArmorNum < 50)
                {
                    _haveRoom = true;
                }
                else
                {
                    _haveRoom = false;
                }
                break;
            case 3:
                _orbPrice = 200;
                if (GameData.Instance._totArmorNum < 50)
                {
                    _haveRoom = true;
                }
                else {
                    _haveRoom = false;
                }
                break;
            case 4:
                _diaPrice = 70;
                if (GameData.Instance._totArmorNum < 50)
                {
                    _haveRoom = true;
                }
                else
                {
                    _haveRoom = false;
                }
                break;
        }
        if (_haveRoom)
        {
            // A non-zero diamond price means the box is paid in diamonds; otherwise it is paid in
            // orbs.
            if (_diaPrice != 0)
            {
                // Example: a player with 75 diamonds who opens kind 4 is left with 5. A player
                // with 60 gets the message instead, and nothing is deducted.
                if (GameData.Instance._playerTotalDiamond >= _diaPrice)
                {
                    _boxList[_num].SetActive(false);
                    _openBoxList[_num].SetActive(true);
                    GameData.Instance._playerTotalDiamond -= _diaPrice;
                    GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
                    GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;
                    // Starts the opening timer in Update and hides the yes and no buttons for the
                    // opening.
                    _basicChk = true;
                    _mainText.text = string.Format(Localization.Get("GAMEMSG_TXT35"));
                    _yesBtn.SetActive(false);
                    _noBtn.SetActive(false);
                    _openEffect.SetActive(true);
                }
                else {
                    // Not enough currency: the shared warning object fades in with its text, and
                    // the popup stays open.
                    GameData.Instance._gmSt._uiMN._UIObjList[(int)UIObjIndex.noGold].GetComponent<TweenAlpha>().enabled = true;
                    GameData.Instance._gmSt._uiMN._UIObjList[(int)UIObjIndex.noGold].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT64");
                }
            }
            else {
                if (GameData.Instance._playerTotalOrb >= _orbPrice)
                {
                    _boxList[_num].SetActive(false);
                    _openBoxList[_num].SetActive(true);
                    GameData.Instance._playerTotalOrb -= _orbPrice;
                    GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
                    GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;
                    _basicChk = true;
                    _mainText.text = string.Format(Localization.Get("GAMEMSG_TXT35"));
                    _yesBtn.SetActive(false);
                    _noBtn.SetActive(false);
                    _openEffect.SetActive(true);
                }
                else
                {
                    GameData.Instance._gmSt._uiMN._UIObjList[(int)UIObjIndex.noGold].GetComponent<TweenAlpha>().enabled = true;
                    GameData.Instance._gmSt._uiMN._UIObjList[(int)UIObjIndex.noGold].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
                }
            }
        }
        else {
            // No room: the warning is shown, the popup closes, and an item menu opens. The HP menu
            // opens when _myArmorList already holds 50 or more items; otherwise the AT menu opens.
            GameData.Instance._gmSt._uiMN._UIObjList[(int)UIObjIndex.noGold].GetComponent<TweenAlpha>().enabled = true;
            GameData.Instance._gmSt._uiMN._UIObjList[(int)UIObjIndex.noGold].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT37");
            this.gameObject.SetActive(false);
            if (GameData.Instance._myArmorList.Count >= 50)
            {
                GameData.Instance._gmSt._menuMN.OpenHPItemMenu();
            }
            else {
                GameData.Instance._gmSt._menuMN.OpenATItemMenu();
            }
        }
    }

    public void CloseItemBox() {
        for (int i = 0; i < _boxList.Count; i++)
        {
            _boxList[i].SetActive(false);
            _openBoxList[i].SetActive(false);
        }
        // Undoes the pause from OpenBox before returning the UI state to the shop.
        Time.timeScale = 1f;
        this.gameObject.SetActive(false);
        GameData.Instance._uiMN._uiState = (int)UINowState.shop;
    }

    /// <summary>
    /// Same box as OpenItemBox10, but it leaves _uiState unchanged.
    /// </summary>
    public void OpenItemBox1() {
        this.gameObject.SetActive(true);
        _num = 0;
        _boxList[_num].SetActive(true);
        _openBoxList[_num].SetActive(false);
        _closeBtn.SetActive(false);
        _yesBtn.SetActive(true);
        _noBtn.SetActive(true);
        OpenBox();
    }

    /// <summary>
    /// Each entry point sets the UI state, shows the closed box and the yes and no buttons, and
    /// lets OpenBox fill the texts. The mapping is 10 to kind 0, 50 to kind 1, 100 to kind 2, 200
    /// to kind 3 and 1000 to kind 4.
    /// </summary>
    public void OpenItemBox10() {
        GameData.Instance._uiMN._uiState = (int)UINowState.sellingBox;
        this.gameObject.SetActive(true);
        _num = 0;
        _boxList[_num].SetActive(true);
        _openBoxList[_num].SetActive(false);
        _closeBtn.SetActive(false);
        _yesBtn.SetActive(true);
        _noBtn.SetActive(true);
        OpenBox();
    }

    public void OpenItemBox50()
    {
        GameData.Instance._uiMN._uiState = (int)UINowState.sellingBox;
        this.gameObject.SetActive(true);
        _num = 1;
        _boxList[_num].SetActive(true);
        _openBoxList[_num].SetActive(false);
        _closeBtn.SetActive(false);
        _yesBtn.SetActive(true);
        _noBtn.SetActive(true);
        OpenBox();
    }

    public void OpenItemBox100()
    {
        GameData.Instance._uiMN._uiState = (int)UINowState.sellingBox;
        this.gameObject.SetActive(true);
        _num = 2;
        _boxList[_num].SetActive(true);
        _openBoxList[_num].SetActive(false);
        _closeBtn.SetActive(false);
        _yesBtn.SetActive(true);
        _noBtn.SetActive(true);
        OpenBox();
    }

    public void OpenItemBox200()
    {
        GameData.Instance._uiMN._uiState = (int)UINowState.sellingBox;
        this.gameObject.SetActive(true);
        _num = 3;
        _boxList[_num].SetActive(true);
        _openBoxList[_num].SetActive(false);
        _closeBtn.SetActive(false);
        _yesBtn.SetActive(true);
        _noBtn.SetActive(true);
        OpenBox();
    }

    public void OpenItemBox1000()
    {
        GameData.Instance._uiMN._uiState = (int)UINowState.sellingBox;
        this.gameObject.SetActive(true);
        _num = 4;
        _boxList[_num].SetActive(true);
        _openBoxList[_num].SetActive(false);
        _closeBtn.SetActive(false);
        _yesBtn.SetActive(true);
        _noBtn.SetActive(true);
        OpenBox();
    }
}
