/*
 * Fetches a notice list from the game server, picks the first entry the player has not seen yet,
 * and shows it either as a text popup or as an update popup. GetNotification fills notiDatas and
 * then calls LastNotification. LastNotification records seen ids in PlayerPrefs under "NoticeChk"
 * and calls OpenNotice for text notices. CloseNotice then either runs LastNotification again for
 * the next unseen entry or, once _closeGame is set, opens the store page and quits. While _use is
 * true the game stays paused through Time.timeScale.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class NoticeManager : MonoBehaviour
{
    /// <summary>
    /// One parsed notice, filled straight from the JSON keys with the same names.
    /// </summary>
    private struct NotificationData
    {
        public int id;
        public int NotifyType;
        public string Contents;
    }

    /// <summary>
    /// Filled by GetNotification in the order the server sends and read by LastNotification. It is
    /// cleared at the start of each fetch.
    /// </summary>
    List<NotificationData> notiDatas = new List<NotificationData>();

    GameObject mGoMain;

    /// <summary>
    /// While true the game stays paused, because Update rewrites Time.timeScale every frame from
    /// this flag.
    /// </summary>
    public bool _use;
    public GameObject _NoticePopUp;
    public UILabel _NoticeText;
    public string _gameVer;

    // PopUPUpdate
    bool _closeGame = false;
    /// <summary>
    /// Shown when a version-gate notice does not match this build; its label gets the localized
    /// text.
    /// </summary>
    public GameObject NoticePopUPUpdate;
    public UILabel _NoticePopUPUpdateText;

    void Awake() {
        GameData.Instance._noticeMN = this;
    }

	// Use this for initialization
	void Start () {
        mGoMain = gameObject;
        _gameVer = GameData.Instance._startMN.GameVersion;
        Debug.Log(_gameVer );
        // The whole object starts hidden, so Update runs only after something activates it again.
        mGoMain.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (_use)
        {
            Time.timeScale = 0f;
        }
        else {
            Time.timeScale = 1f;
        }
	}

    public void CloseNotice()
    {
        GameData.Instance._uiMN._uiState = (int)UINowState.nothing;

        _use = false;
        // Unpausing here, and not only in Update, matters for GameEnd: WaitForSeconds counts
        // scaled time and would never finish at a time scale of zero.
        Time.timeScale = 1f;
        _NoticePopUp.SetActive(false);
        Debug.Log(_closeGame);
        // _closeGame is set only by a mismatched version gate. Otherwise the next unseen notice,
        // if there is one, is shown.
        if (_closeGame)
        {
            StartCoroutine(GameEnd());
        }
        else {
            LastNotification();
        }
    }

    IEnumerator GameEnd() {
        yield return new WaitForSeconds(1f);
        Debug.Log("App Quit");
        // Opens this platform's store page before quitting; any other platform quits directly.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("http://itunes.apple.com/app/id<APP_STORE_ID>?mt=8");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=<ANDROID_PACKAGE_ID>");
            
        }
        Application.Quit();
    }

    public void OpenNotice()
    {
        _use = true;
        Time.timeScale = 0f;
        _NoticePopUp.SetActive(true);
        GameData.Instance._uiMN._uiState = (int)UINowState.notification;
    }

    public void ClikcNotice()
    {
        // Resetting the stored id to 0 makes every notice with a positive id count as unseen again
        // on the next check.
        PlayerPrefs.SetInt("NoticeChk", 0);
        GameData.Instance._gmSt.CallNotifi();
    }



    public IEnumerator GetNotification()
    {
        // Clearing first keeps a repeated fetch from adding the same entries twice.
        notiDatas.Clear();
        string sendURL = string.Format("{0}/notification/list", GameData.Instance.serverUrl);
        WWW www = new WWW(sendURL);
        // A plain GET on serverUrl followed by /notification/list; the coroutine resumes once the
        // request completes.
        yield return www;

        if (www.isDone)
        {
            if (www.error == null)
            {
                // Expects a JSON array of objects with id, NotifyType and Contents keys.
                var N = Json.Deserialize(www.text) as List<object>;
                if (N.Count > 0)
                {
                    for (int i = 0; i < N.Count; i++)
                    {
                        var aData = N[i] as Dictionary<string, object>;

                        NotificationData newData;

                        newData.id = Convert.ToInt32(aData["id"]);
                        newData.NotifyType = Convert.ToInt32(aData["NotifyType"]);
                        newData.Contents = (string)aData["Contents"];

                        notiDatas.Add(newData);
                    }
                }

                LastNotification();
            }
            else
            {
                // notiDatas was just cleared, so the LastNotification call inside CloseNotice
                // finds nothing new to show.
                CloseNotice();
            }

        }
    }

    void LastNotification()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run every entry with an id
        // above 0 counts as unseen.
        int _nowID = PlayerPrefs.GetInt("NoticeChk");
        bool _chk = false;
        if (notiDatas.Count > 0)
        {
            for (int i = 0; i < notiDatas.Count; i++)
            {
                // Only the first entry in list order whose id is above the stored one gets
                // handled, because of the break below, so the server's order decides which notice
                // comes first.
                if (_nowID < notiDatas[i].id) {
                    Debug.Log(notiDatas[i].NotifyType);
                    // Android uses type 2 as the version gate and type 1 as the text notice; other
                    // platforms use types 3 and 4 in the same roles.
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        if (notiDatas[i].NotifyType == 2)
                        {
                            //게임 강퇴
                            var _STR = notiDatas[i].Contents.ToString();
                            // Contents is split on '#': [0] is the required game version, [1] the
                            // default text, [2] the Korean text and [3] the Japanese text. For
                            // "1.2#A#B#C" with Korean selected, the label gets "B".
                            string[] _Array = _STR.Split('#');
                            if (_Array[0].ToString() == GameData.Instance._startMN.GameVersion)
                            {
                                // On a matching version the entry is marked seen and nothing
                                // opens, so the next check moves past it.
                                _closeGame = false;
                                PlayerPrefs.SetInt("NoticeChk", notiDatas[i].id);
                            }
                            else {
                                // A mismatch stores no id, so this gate fires again on every check
                                // until GameVersion matches [0].
                                _closeGame = true;
                                if (Localization.language == ("Korean"))
                                {
                                    _NoticePopUPUpdateText.text = _Array[2];
                                }
                                else if (Localization.language == ("Japanese"))
                                {
                                    _NoticePopUPUpdateText.text = _Array[3];
                                }
                                else
                                {
                                    _NoticePopUPUpdateText.text = _Array[1];
                                    
                                }
                                NoticePopUPUpdate.SetActive(true);
                            }
                        }

                        if (notiDatas[i].NotifyType == 1) {
                            _chk = true;
                            // The id is saved before the popup opens. Example: with stored id 5
                            // and ids [3, 6, 8], notice 6 is shown; after CloseNotice, notice 8 is
                            // shown.
                            PlayerPrefs.SetInt("NoticeChk",notiDatas[i].id);
                            var _STR = notiDatas[i].Contents.ToString();
                            // Text notices ignore field [0] but use the same language layout as
                            // the version gate.
                            string[] _Array = _STR.Split('#');
                            if (Localization.language == ("Korean"))
                            {
                                _NoticeText.text = _Array[2];
                            }
                            else if (Localization.language == ("Japanese"))
                            {
                                _NoticeText.text = _Array[3];
                            }
                            else
                            {
                                _NoticeText.text = _Array[1];
                            }
                        }
                    }
                    else {
                        if (notiDatas[i].NotifyType == 3) {
                            //게임 강퇴
                            var _STR = notiDatas[i].Contents.ToString();
                            string[] _Array = _STR.Split('#');
                            if (_Array[0].ToString() == GameData.Instance._startMN.GameVersion)
                            {
                                _closeGame = false;
                                PlayerPrefs.SetInt("NoticeChk", notiDatas[i].id);
                            }
                            else
                            {
                                _chk = false;
                                _closeGame = true;
                                if (Localization.language == ("Korean"))
                                {
                                    _NoticePopUPUpdateText.text = _Array[2];
                                }
                                else if (Localization.language == ("Japanese"))
                                {
                                    _NoticePopUPUpdateText.text = _Array[3];
                                }
                                else
                                {
                                    _NoticePopUPUpdateText.text = _Array[1];
                                }
                                NoticePopUPUpdate.SetActive(true);
                            }
                        }

                        if (notiDatas[i].NotifyType == 4)
                        {
                            _chk = true;
                            PlayerPrefs.SetInt("NoticeChk", notiDatas[i].id);
                            var _STR = notiDatas[i].Contents.ToString();
                            string[] _Array = _STR.Split('#');
                            if (Localization.language == ("Korean"))
                            {
                                _NoticeText.text = _Array[2];
                            }
                            else if (Localization.language == ("Japanese"))
                            {
                                _NoticeText.text = _Array[3];
                            }
                            else
                            {
                                _NoticeText.text = _Array[1];
                            }
                        }
                    }
                    break;
                }
            }
            // Only text notices open the paused popup; a mismatched gate shows NoticePopUPUpdate
            // instead.
            if (_chk) {
                OpenNotice();
            }
        }
    }
}
