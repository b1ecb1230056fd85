/*
 * Acts as the hub for UI panels, popups and messages, registering itself on the GameData singleton
 * in Awake so other managers can reach it. Start shows or hides the two new buttons from a saved
 * flag, then binds the shared message tween and label from the third UI object. Update, on Android
 * only, maps the back key to a close action chosen by the integer _uiState, which this class and
 * other components set as panels open. Popups are opened by index so that only one is visible at a
 * time, and the quit dialog pauses scaled time until it is closed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public float _clickTimeChk;
    public int _clickNum;
    public GameObject _talkAnim;
    public UIGrid _uiGrid;
    public ItemSwordMN _ItemSwordMN;
    public GameObject _iTemMessageBox;
    public GameObject _messageBox;
    public TweenAlpha _messageTweenAlpha;
    public UILabel _messageText;
    public GameObject _quitObj;
    /// <summary>
    /// Selects the back-key action in Update; values are compared against UINowState casts and
    /// plain literals, and any value with no case does nothing.
    /// </summary>
    public int _uiState;

    /// <summary>
    /// Index 4 is the panel hidden by CloseNoticePanel, so the list needs at least five entries.
    /// </summary>
    public List<GameObject> _UIPanleList = new List<GameObject>();
    /// <summary>
    /// Popups toggled by PopUpManager; Start also reads index 2 for the shared message tween and
    /// label.
    /// </summary>
    public List<GameObject> _UIObjList = new List<GameObject>();
    public List<UILabel> _UILabelList = new List<UILabel>();

    /// <summary>
    /// When false, the Android back key is ignored whatever _uiState holds.
    /// </summary>
    public bool _useBack = true;

    //-----상단 POP창 관리-------
    public ItemSwordMN _topBG;

    public OpenItemBox _itemPopUp;

    public bool paused;
    public bool puaseFirst;

    public List<GameObject> _questMenuList = new List<GameObject>();
    public UILabel _reccomendationText;
    public UILabel _reccomendationNo;

    public List<GameObject> _hiddenObj = new List<GameObject>();

    public GameObject _newBtn1;
    public GameObject _newBtn2;

    void Awake()
    {
        // Awake runs before any Start, so other components can use this reference from their own
        // Start.
        GameData.Instance._uiMN = this;
    }

    void Start()
    {
        // GetInt returns 0 for a missing key, so the new buttons show until BannerGet1 has been
        // saved as 1.
        if (PlayerPrefs.GetInt("BannerGet1") != 1)
        {
            OpenNewBTN();

        }
        else
            CloseNewBTN();

        // GetChild(0) needs a child, and the list needs a third entry; if the child has no
        // UILabel, the inspector values are kept.
        if (_UIObjList[2].transform.GetChild(0).GetComponent<UILabel>() != null)
        {
            _messageTweenAlpha = _UIObjList[2].GetComponent<TweenAlpha>();
            _messageText = _UIObjList[2].transform.GetChild(0).GetComponent<UILabel>();
        }
    }

    void Update()
    {
        // The Android back button arrives in Unity as KeyCode.Escape.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (_useBack)
                {
                    switch (_uiState)
                    {
                        case (int)UINowState.nothing:
                            OpenQuitObj();
                            break;
                        case (int)UINowState.shop:
                            GameData.Instance._gmSt._menuMN.CloseShopObj();
                            break;
                        case 2:
                            GameData.Instance._gmSt._menuMN.CloseGoldStoreMenu();
                            break;
                        case 3:
                            GameData.Instance._gmSt._menuMN.CloseOrbStoreMenu();
                            break;
                        case 4:
                            GameData.Instance._gmSt._menuMN.CloseItemMenu();
                            break;
                        case 5:
                            GameData.Instance._gmSt._menuMN.CloseItemMenu();
                            break;
                        case 6:
                            _topBG.PopUpSellObj();
                            break;
                        case 7:
                            _topBG.PopUpAbsorbObj();
                            break;
                        case (int)UINowState.sellingBox:
                            _itemPopUp.CloseItemBox();
                            break;
                        case 9:
                            GameData.Instance._gmSt._menuMN.CloseQuestMenu();
                            break;
                        case 10:
                            GameData.Instance._startMN.CloseMSGBox();
                            break;
                        case 11:
                            GameData.Instance._rewardMN.CloseStarterKit();
                            break;
                        case 12:
                            GameData.Instance._gmSt._menuMN.OpenHeroes();
                            break;
                        case (int)UINowState.notification:
                            GameData.Instance._noticeMN.CloseNotice();
                            break;
                        case 14:
                            GameData.Instance._rewardMN.ClosePopUP();
                            break;
                        case 15:
                            GameData.Instance._rewardMN.ClosePopUP();
                            break;
                        case 16:
                            GameData.Instance._rewardMN.ClosePopUP();
                            break;
                        case 17:
                            GameData.Instance._rewardMN.CloseAdvertisement();
                            break;
                        case 18:
                            GameData.Instance._purchaseMN.CloseDiaPop();
                            break;
                        case 19:
                            GameData.Instance._purchaseMN.CloseGoldPop();
                            break;
                        case 20:
                            GameData.Instance._purchaseMN.CloseOrbPop();
                            break;
                        case 21:
                            GameData.Instance._startMN.CloseManagerGame();
                            break;
                        case 22:
                            GameData.Instance._startMN.CloseImmediatle();
                            break;
                        case 23:
                            GameData.Instance._toxinRnDSkillMN.CloseToxinRndCenter();
                            break;
                        case 24:
                            GameData.Instance._toxinRnDSkillMN.ClosePurchasePop();
                            break;
                        case 26:
                            GameData.Instance._rewardMN.CloseAdvertisement();
                            break;
                        case 25:
                            GameData.Instance._rewardMN.CloseShowAd2();
                            break;
                        case 27:
                            GameData.Instance._toxinRnDSkillMN.ClosePopAds();
                            break;
                    }
                }
            }
        }
    }

    void OnApplicationFocus(bool focusStatus)
    {

    }

    public void ResumeThisGame()
    {
        paused = false;
    }

    /// <summary>
    /// Setting state 21 routes the next back press to case 21, which calls CloseManagerGame, the
    /// same call QuitGameFunction makes.
    /// </summary>
    public void OpenQuitObj()
    {
        _uiState = 21;
        // A time scale of 0 freezes scaled time until CloseQuitObj restores 1.
        Time.timeScale = 0;
        _quitObj.SetActive(true);
    }

    public void QuitGameFunction()
    {
        Debug.Log("Start End");
        GameData.Instance._startMN.CloseManagerGame();
    }

    public void CloseQuitObj()
    {
        // Returning to nothing makes the next back press open the quit dialog again.
        _uiState = (int)UINowState.nothing;
        Time.timeScale = 1;
        paused = false;
        _quitObj.SetActive(false);
    }

    private void MainTask()
    {
        _clickNum = 0;
    }

    public void UpdateSoulData()
    {

    }

    public void UpdateGoldData()
    {

    }

    public void PopUpDevilSet()
    {
        PopUpManager(0);
    }

    //-------팝업을 번호로 열어줌-------
    public void PopUpManager(int num)
    {
        // Closes every entry except num, which is toggled; with three objects and num 1, objects 0
        // and 2 are hidden and 1 flips. A num outside the list closes them all.
        for (int i = 0; i < _UIObjList.Count; i++)
        {
            if (i == num)
            {
                // activeInHierarchy is false under an inactive parent, so such an object is set
                // active rather than hidden.
                if (!_UIObjList[num].gameObject.activeInHierarchy)
                {
                    _UIObjList[num].SetActive(true);
                }
                else
                {
                    _UIObjList[num].SetActive(false);
                }
            }
            else
            {
                _UIObjList[i].SetActive(false);
            }
        }
    }

    public void CloseNoticePanel()
    {
        _UIPanleList[4].SetActive(false);
    }

    public void ItemMessageBox(string _str)
    {
        // Enabling and resetting the tween restarts its fade on every call, even if a previous
        // message is still fading.
        _iTemMessageBox.GetComponent<TweenAlpha>().enabled = true;
        _iTemMessageBox.GetComponent<TweenAlpha>().ResetToBeginning();
        _iTemMessageBox.transform.GetChild(0).GetComponent<UILabel>().text = _str;
    }

    public void MessageBox(string _str)
    {
        _messageBox.GetComponent<TweenAlpha>().enabled = true;
        _messageBox.GetComponent<TweenAlpha>().ResetToBeginning();
        _messageBox.transform.GetChild(0).GetComponent<UILabel>().text = _str;
    }

    public void CopyUserCode()
    {
        // Copies the user number held by the start manager, then confirms with a localized message
        // through SetMSG.
        UniPasteBoard.SetClipBoardString(GameData.Instance._startMN._userNo.ToString());
        SetMSG(Localization.Get("GAMEMSG_TXT140"));
    }

    public void SetMSG(string _str)
    {
        // Relies on the tween and label bound in Start or assigned in the inspector.
        _messageTweenAlpha.enabled = true;
        _messageTweenAlpha.ResetToBeginning();
        _messageText.text = _str;
    }

    public void SetReccomendation()
    {
        // Both values come from GameData rather than the start manager used by CopyUserCode.
        _reccomendationText.text = GameData.Instance._userNo;

        _reccomendationNo.text = GameData.Instance._reccomendationNum.ToString();
    }

    public void OpenQuestMenu()
    {
        // The three entries act as tabs, and each open method leaves exactly one of them active,
        // so the list needs at least three entries.
        _questMenuList[0].SetActive(true);
        _questMenuList[1].SetActive(false);
        _questMenuList[2].SetActive(false);
    }

    public void OpenReccomendMenu()
    {
        _questMenuList[0].SetActive(false);
        _questMenuList[1].SetActive(true);
        _questMenuList[2].SetActive(false);
    }

    public void OpenFacebookMenu()
    {
        _questMenuList[0].SetActive(false);
        _questMenuList[1].SetActive(false);
        _questMenuList[2].SetActive(true);
    }

    public void SetHidden(bool chk)
    {
        // Passing true shows every listed object and false hides them all.
        for(int i=0;i<_hiddenObj.Count;i++)
        {
            _hiddenObj[i].SetActive(chk);
        }
    }

    public void OpenNewBTN()
    {
        // Called from Start while the BannerGet1 flag is not 1.
        _newBtn1.SetActive(true);
        _newBtn2.SetActive(true);
    }

    public void CloseNewBTN()
    {
        _newBtn1.SetActive(false);
        _newBtn2.SetActive(false);
    }



}
