/*
 * Runs the in-game reward flows: a timed random offer of gold or an ad, ad-paid orbs and
 * time-limited gold or damage boosts, a time-scaled free gold claim, and a starter kit of four
 * one-time slots. It registers itself on GameData.Instance in Awake and reads and writes player
 * totals, rates and UI labels through that shared object, saving with _serialData after paying
 * out. An ad goes through GetReward or GetAd, which pick a provider and open a popup, then through
 * ShowAd2Orb, ShowAd2Gold, ShowAd2Dmg or ShowAdvertisement to play it, and GetRealAd pays
 * according to _adType and _adtypeNum. Popups pause by setting Time.timeScale to 0. CloseShowAd2,
 * CloseAdvertisement, CloseStarterKit and GetRealAd set it back to 1. In the starter kit an Open
 * method stores _starterNum, ProceedReward acts on it, and each claimed slot is flagged in
 * GameData._starterKit, which ChkClosing mirrors on the kit UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardMN : MonoBehaviour
{
    public GameObject _eventOBJ;
    public GameObject _hohoOBJ;
    public bool _basicReward;
    public int _basicRewardNum;
    public float _timerForBasicReward = 0.0f;
    /// <summary>
    /// Starts at 0, so the first Update already reaches the limit and calls SetRewardRndValue;
    /// after each offer it is rolled again between the min and max limits.
    /// </summary>
    public float _timerForBasicRewardLim = 0.0f;
    public float _timerForBasicRewardMinLim;
    public float _timerForBasicRewardMaxLim;

    public GameObject _rewardMsgObj;
    public UILabel _rewardMsnStr;
    public GameObject _rewardGoldEff;

    public GameObject _adPopUp;
    public UILabel _adOrbValue;
    public GameObject _goldRewardBtn;

    public float _timer;
    public float _timerForLim = 0.0f;

    public GameObject _adPopUp2;
    public UILabel _ad2OrbText;
    public UILabel _ad2GoldText;
    public UILabel _ad2DmgText;

    private bool _open;
    public bool _adsForDiaChk;

    /// <summary>
    /// Orb amount worked out by GetAd and paid by GetRealAd; it keeps the last computed value
    /// between offers.
    /// </summary>
    public int _adRewardOrb;
    /// <summary>
    /// Provider chosen by GetAd: 1 is the interstitial through _admobMN, 2 the "rewardedVideo"
    /// placement through Unity Ads; ShowAdvertisement and GetRealAd branch on it.
    /// </summary>
    int _adType;
    /// <summary>
    /// 0 for the single-choice popup, 1 gold boost, 2 damage boost, 3 orbs; set by GetReward, GetAd
    /// and the ShowAd2 methods.
    /// </summary>
    public int _adtypeNum;

    public bool _adEffect;
    public float _adEffectTimer;
    public float _adEffectTimerLim;
    public float _adEffectTimerFact;
    // The boost that is counting down (1 gold, 2 damage); _adtypeNum already holds the next offer's choice.
    int _adEffectNum;
    public List<GameObject> _adEffectObjList = new List<GameObject>();
    public List<GameObject> _adEffectIconList = new List<GameObject>();
    public GameObject _starterKit;
    /// <summary>
    /// One entry per starter slot, in the same order as GameData._starterKit; child 1 of an entry
    /// is shown once that slot is claimed.
    /// </summary>
    public List<GameObject> _kitList = new List<GameObject>();
    /// <summary>
    /// Slot the confirm popup is for, 0 to 3, set by FreeGOLD, OpenADS, OpenPURCHASE or
    /// OpenPURCHASE2 and read by ProceedReward.
    /// </summary>
    public int _starterNum;
    public UILabel _starterPopUpText;
    public GameObject _starterPopUp;

    public UILabel _starterGoldText;
    public UILabel _starterOrbText;
    public UILabel _starterDiaText;

    void Awake()
    {
        // Registers this instance so code holding GameData.Instance can reach these reward
        // methods.
        GameData.Instance._rewardMN = this;
    }

    // Use this for initialization
    void Start ()
    {
        // A zero tick count means the free gold clock was never started; starting it here gives
        // GetFreeGold a point to measure from.
        if (GameData.Instance._tickTimerForGold == 0)
        {
            GameData.Instance._tickTimerForGold = System.DateTime.UtcNow.Ticks;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	    // The offer timer only runs while basic rewards are on and no offer is showing. The boost
	    // countdown sits inside that branch, so it also stops while an offer is visible and skips
	    // the frame on which the offer timer rolls over.
	    if(_basicReward && !_eventOBJ.activeInHierarchy)
        {
            if(_timerForBasicReward < _timerForBasicRewardLim)
            {
                _timerForBasicReward += Time.deltaTime;

                if (_adEffect)
                {
                    // When the boost expires its rate goes back to zero; _adEffectNum 1 is the gold
                    // boost and 2 the damage boost, indexing the lists at _adEffectNum - 1.
                    if (_adEffectTimer > _adEffectTimerLim)
                    {
                        _adEffectTimer = 0.0f;
                        _adEffect = false;

                        _adEffectObjList[_adEffectNum - 1].SetActive(false);
                        switch (_adEffectNum)
                        {
                            case 1:
                                GameData.Instance._goldRateForAds = 0.0f;
                                break;
                            case 2:
                                GameData.Instance._damageRateForAds = 0.0f;
                                break;
                        }
                    }
                    else
                    {
                        _adEffectTimer += Time.deltaTime;
                        // _adEffectTimerFact is 1 / _adEffectTimerLim, so the fill falls linearly
                        // from 1 to 0: with a 60 s limit the factor is about 0.0167 and the fill
                        // reads 0.5 at 30 s.
                        _adEffectIconList[_adEffectNum - 1].GetComponent<UISprite>().fillAmount = 1 - (_adEffectTimer * _adEffectTimerFact);
                    }
                }
            }
            else
            {
                _timerForBasicReward = 0.0f;
                // If no ad is ready SetRewardRndValue changes nothing, so the timer counts up to
                // the same limit again before the next try.
                SetRewardRndValue();
            }
        }
	}

    public void SetRewardRndValue()
    {
        bool _adReady = false;
        // An offer only appears when at least one provider has an ad ready; otherwise the event
        // object stays hidden.
        if (GameData.Instance._admobMN.interstial.IsLoaded() || UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            _adReady = true;
        }

        if (_adReady)
        {
            _eventOBJ.SetActive(true);

            _timerForBasicRewardLim = Random.Range(_timerForBasicRewardMinLim, _timerForBasicRewardMaxLim);

            // Integer Random.Range excludes its maximum, so this is 0 or 1.
            _basicRewardNum = Random.Range(0, 2);
        }
    }

    /// <summary>
    /// Handles the offer's choices: 0 flags the next ShowAdvertisement for the Unity Ads path and
    /// opens the single popup with an amount of 1, 1 pays gold at once, 2 plays an ad if one is
    /// ready and falls back to gold.
    /// </summary>
    public void GetReward(int _num)
    {
        switch(_num)
        {
            case 0:
                // With timeScale at 0 every Time.deltaTime timer in Update stops until a close or
                // payout method sets it back to 1.
                Time.timeScale = 0.0f;
                _adsForDiaChk = true;
                _adtypeNum = 0;
                _adOrbValue.text = string.Format(Localization.Get("GAMEMSG_TXT204"),1);
                GameData.Instance._uiMN._uiState = 26;
                _adPopUp.SetActive(true);
                break;
            case 1:
                GetGold();
                _rewardMsgObj.SetActive(true);
                break;
            case 2:
                if (GameData.Instance._admobMN.interstial.IsLoaded() || UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
                {
                    GetAd();
                }
                else
                {
                    GetGold();
                    _rewardMsgObj.SetActive(true);
                }
                break;
        }
    }

    public void GetGold()
    {
        _rewardGoldEff.SetActive(true);
        // The amount is the current stage times an int roll from 10 to 49, scaled by _s_goldR:
        // stage 5, roll 20 and a rate of 1.5 give 100 * 1.5 = 150.
        int _rewardValue = GameData.Instance._gmSt._nowStage * Random.Range(10, 50);

        // The stored amount and the message are both multiplied by _s_goldR.
        GameData.Instance._playerTotalGold += (long)(_rewardValue * GameData.Instance._s_goldR);
        _rewardMsnStr.text = string.Format(Localization.Get("REWARD_GOLD_MSG"), (long)(_rewardValue * GameData.Instance._s_goldR));

        // Label 3 is refreshed from the new total with thousands separators and its TweenScale is
        // enabled.
        GameData.Instance._gmSt._uiMN._UILabelList[3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
        GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;

        Debug.Log("SAVE 28");
        GameData.Instance._warningPass = true;
        GameData.Instance._serialData.Save();
    }

    public void GetOrb()
    {
        GameData.Instance._playerTotalDiamond++;
        // Writes to _rewardMsnStr, the same message label GetGold uses.
        _rewardMsnStr.text = string.Format(Localization.Get("REWARD_DIAMOND_MSG"),1);
        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;

        Debug.Log("SAVE 27");
        GameData.Instance._serialData.Save();

        GameData.Instance._warningPass = true;

        Debug.Log(GameData.Instance._playerTotalDiamond);
    }

    public void GetAd()
    {
        // GetReward calls this only after checking that some ad is ready, so a provider is found
        // below.
        Time.timeScale = 0.0f;

        // Orbs are 10 plus the truncated 1 + stage times a roll from 0.5 to 1, scaled by _a_orbR
        // with a floor of 10: stage 10 and roll 0.75 give 10 + (int)8.5 = 18.
        int _rndOrb = 10 + (int)(1.0f + (GameData.Instance._gmSt._nowStage * Random.Range(0.5f, 1.0f)));
        _adRewardOrb = (int)(_rndOrb * GameData.Instance._a_orbR);
        if (_adRewardOrb < 10) _adRewardOrb = 10;

        float _admobChanceRand = Random.Range(0.0f, 1.0f);
        Debug.Log(_admobChanceRand);

        // _ect3R is the chance of trying the interstitial first; a roll above it prefers Unity
        // Ads, and each branch falls back to the other provider.
        if (_admobChanceRand <= GameData.Instance._ect3R)
        {
            Debug.Log("admob");

            if (GameData.Instance._admobMN.interstial.IsLoaded())
            {
                // The interstitial pays half, at least 1, and this comes after the floor of 10:
                // stage 0 at rate 1 gives 11, then 5.
                _adRewardOrb = (int)(_adRewardOrb * 0.5f);
                if (_adRewardOrb < 1) _adRewardOrb = 1;

                _adType = 1;
            }
            else if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
            {
                _adType = 2;
            }
        }
        else
        {
            Debug.Log("unityads");

            if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
            {
                _adType = 2;
            }
            else if (GameData.Instance._admobMN.interstial.IsLoaded())
            {
                _adType = 1;
                _adRewardOrb = (int)(_adRewardOrb * 0.5f);
                if (_adRewardOrb < 1) _adRewardOrb = 1;
            }
        }

        // Unity Ads opens the three-choice popup for orbs, gold boost or damage boost; the
        // interstitial opens the single popup with _adtypeNum 0.
        if (_adType == 2)
        {
            // Resetting here restarts a boost already counting down as soon as this popup opens,
            // not when the new ad pays.
            _adEffectTimer = 0.0f;
            string _colorValueGoldTime = "[FF0000FF]" + GameData.Instance._goldRateForAdsTimer.ToString() + "[-]";
            // Rates are fractions shown times 100 with one decimal, so 0.25 reads 25.0; only the
            // damage text adds a percent sign here.
            string _colorValueGoldRate = "[FF0000FF]" + (GameData.Instance._goldRateForAdsSave * 100).ToString("N1") + "[-]";
            string _colorValueDmgTime = "[FF0000FF]" + GameData.Instance._damageRateForAdsTimer.ToString() + "[-]";
            string _colorValueDmgRate = "[FF0000FF]" + (GameData.Instance._damageRateForAdsSave * 100).ToString("N1") + "%" + "[-]";

            _ad2GoldText.text = string.Format(Localization.Get("GAMEMSG_TXT83"), _colorValueGoldTime, _colorValueGoldRate);
            _ad2DmgText.text = string.Format(Localization.Get("GAMEMSG_TXT84"), _colorValueDmgTime, _colorValueDmgRate);
            _ad2OrbText.text = string.Format(Localization.Get("GAME_ORB_PopUP"), _adRewardOrb);

            GameData.Instance._uiMN._uiState = 25;
            _adPopUp2.SetActive(true);
        }
        else
        {
            _adtypeNum = 0;
            _adOrbValue.text = string.Format(Localization.Get("GAME_ORB_PopUP"), _adRewardOrb);
            GameData.Instance._uiMN._uiState = 26;
            _adPopUp.SetActive(true);
        }
    }

    public void ShowAd2Orb()
    {
        _adtypeNum = 3;
        ShowAdvertisement();
    }

    /// <summary>
    /// Sets the boost length and fill factor and raises GameData's gold rate at once, before the ad
    /// is shown; GetRealAd then starts the countdown.
    /// </summary>
    public void ShowAd2Gold()
    {
        _adtypeNum = 1;
        _adEffectTimerLim = GameData.Instance._goldRateForAdsTimer;
        _adEffectTimerFact = 1.0f / _adEffectTimerLim;

        GameData.Instance._goldRateForAds = GameData.Instance._goldRateForAdsSave;

        ShowAdvertisement();
    }

    /// <summary>
    /// Same steps as ShowAd2Gold for the damage rate and timer.
    /// </summary>
    public void ShowAd2Dmg()
    {
        _adtypeNum = 2;
        _adEffectTimerLim = GameData.Instance._damageRateForAdsTimer;
        _adEffectTimerFact = 1.0f / _adEffectTimerLim;

        GameData.Instance._damageRateForAds = GameData.Instance._damageRateForAdsSave;

        ShowAdvertisement();
    }

    public void CloseShowAd2()
    {
        // GetRealAd also calls this when a Unity Ads reward is paid, which unpauses and resets the
        // UI state.
        Time.timeScale = 1.0f;
        _adPopUp2.SetActive(false);
        GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
    }

    public void ShowAdForBoss()
    {
        // Tries the Unity Ads rewarded video first, then the interstitial, and reports failure to
        // the boss attack manager when neither is ready.
        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            GetComponent<UnityADS>().ShowBossAds();
        }
        else if (GameData.Instance._admobMN.interstial.IsLoaded())
        {
            GameData.Instance._admobMN.ShowInterstitialAdBoss();
        }
        else
        {
            GameData.Instance._bossAttackMN.FailAdForBossSkill();
        }
    }

    public void GetRealAd()
    {
        // _adType 1 adds the orbs directly; _adType 2 acts on the popup choice in _adtypeNum. Both
        // paths end with a save.
        Time.timeScale = 1.0f;

        switch (_adType)
        {
            case 1:
                GameData.Instance._playerTotalOrb += _adRewardOrb;
                GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
                GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;

                // Entry 2 of _UIObjList is the shared reward message: its alpha tween is restarted
                // and its first child's label gets the text.
                GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
                GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().ResetToBeginning();
                GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("REWARD_ORB_MSG"),_adRewardOrb);

                break;
            case 2:
                // A new boost ends the other one still counting down; the orb choice (3) leaves it as it is.
                if (_adtypeNum != 3)
                {
                    if (_adEffect && _adEffectNum != _adtypeNum)
                    {
                        _adEffectObjList[_adEffectNum - 1].SetActive(false);
                        if (_adEffectNum == 1) GameData.Instance._goldRateForAds = 0.0f;
                        else GameData.Instance._damageRateForAds = 0.0f;
                    }
                    // _adEffectTimer was already reset in GetAd, so Update now runs this boost
                    // from zero up to _adEffectTimerLim.
                    _adEffectNum = _adtypeNum;
                    _adEffect = true;
                }

                CloseShowAd2();

                switch (_adtypeNum)
                {
                    case 1:
                        _adEffectObjList[_adtypeNum - 1].SetActive(true);
                        TweenScale _tScale = _adEffectObjList[_adtypeNum - 1].GetComponent<TweenScale>();
                        _tScale.enabled = true;
                        _tScale.ResetToBeginning();

                        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
                        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().ResetToBeginning();
                        // The message takes _adEffectTimerLim, the boost length set by ShowAd2Gold
                        // or ShowAd2Dmg.
                        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("GAMEMSG_TXT85"),_adEffectTimerLim);
                        break;
                    case 2:
                        _adEffectObjList[_adtypeNum - 1].SetActive(true);
                        TweenScale _tScale2 = _adEffectObjList[_adtypeNum - 1].GetComponent<TweenScale>();
                        _tScale2.enabled = true;
                        _tScale2.ResetToBeginning();

                        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
                        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().ResetToBeginning();
                        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("GAMEMSG_TXT86"), _adEffectTimerLim);
                        break;
                    case 3:
                        GameData.Instance._playerTotalOrb += _adRewardOrb;
                        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
                        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;

                        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
                        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().ResetToBeginning();
                        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("REWARD_ORB_MSG"), _adRewardOrb);
                        break;
                }

                break;
        }

        Debug.Log("SAVE 26");
        GameData.Instance._warningPass = true;
        GameData.Instance._serialData.Save();
    }

    public void GetRealDiamonds()
    {
        // Adds one diamond, refreshes its label and the shared message, then saves; unlike GetOrb
        // it does not set _warningPass.
        GameData.Instance._playerTotalDiamond++;
        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;

        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().ResetToBeginning();
        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("REWARD_DIAMOND_MSG"), 1);

        GameData.Instance._serialData.Save();
    }

    public void ShowAdvertisement()
    {
        _adPopUp.SetActive(false);

        // The flag from GetReward case 0 takes priority and is cleared before use, so only one ad
        // goes to UnityADS with _diaView set; otherwise _adType from GetAd picks the provider.
        if (_adsForDiaChk)
        {
            _adsForDiaChk = false;
            GetComponent<UnityADS>()._diaView = true;
            GetComponent<UnityADS>().ShowRewardedAd();
        }
        else
        {
            switch (_adType)
            {
                case 1:
                    GameData.Instance._admobMN.ShowInterstitialAd();
                    break;
                case 2:
                    GetComponent<UnityADS>().ShowRewardedAd();
                    break;
            }
        }
    }

    public void CloseAdvertisement()
    {
        Time.timeScale = 1.0f;
        _adPopUp.SetActive(false);
        GameData.Instance._uiMN._uiState = (int)UINowState.nothing;
    }

    public void GetFreeGold()
    {
        long _currentTicks = System.DateTime.UtcNow.Ticks;
        // Ticks are 100 ns, so the 1e-8 factor gives 0.1 per elapsed second: 10 s gives 1.0.
        double _timeInterval = (_currentTicks - GameData.Instance._tickTimerForGold) * 0.00000001f;
        // Atan rises fast then levels off below pi/2, so a claim stays under about 1.57 times the
        // base. At stage 2 with _f_goldR 1 and no gold boost the base is 200: 10 s gives about
        // 157, 100 s about 294.
        int _rewardedGold = (int)(Mathf.Atan((float)_timeInterval) * (100.0f + 50.0f * GameData.Instance._gmSt._nowStage) * GameData.Instance._f_goldR * (1.0f + GameData.Instance._goldRateForAds));

        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("REWARD_GOLD_MSG"), _rewardedGold);

        GameData.Instance._playerTotalGold += _rewardedGold;
        GameData.Instance._gmSt._uiMN._UILabelList[3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
        GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;

        // Restarting the clock after paying makes the next claim start low again.
        GameData.Instance._tickTimerForGold = System.DateTime.UtcNow.Ticks;
        _goldRewardBtn.SetActive(false);

        Debug.Log("SAVE 25");
        GameData.Instance._serialData.Save();
    }

    public void OpenStarterKit()
    {
        // Pauses, plays the kit's scale tween from its start and fills the three amount labels;
        // CloseStarterKit undoes the pause.
        GameData.Instance._startMN.CloseMSGBox();
        GameData.Instance._uiMN._uiState = 11;

        Time.timeScale = 0.0f;
        _starterKit.SetActive(true);
        _starterKit.GetComponent<TweenScale>().ResetToBeginning();
        _starterKit.GetComponent<TweenScale>().enabled = true;

        // Base amounts 5000 gold, 100 orbs and 10 diamonds are scaled by GameData rates and
        // truncated.
        _starterGoldText.text = string.Format(Localization.Get("UI_TEXT12"), (int)(5000 * GameData.Instance._st_goldR));
        _starterOrbText.text = string.Format(Localization.Get("UI_TEXT14"), (int)(100 * GameData.Instance._st_ortB));
        _starterDiaText.text = string.Format(Localization.Get("UI_TEXT16"), (int)(10 * GameData.Instance._st_diaR));

        ChkClosing();
    }

    public void ChkClosing()
    {
        // Only shows markers, never hides one; GameData._starterKit needs at least _kitList.Count
        // entries.
        for (int i = 0; i < _kitList.Count; i++)
        {
            if(GameData.Instance._starterKit[i] != 0)
            {
                _kitList[i].transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    public void FreeGOLD()
    {
        // FreeGOLD, OpenADS, OpenPURCHASE and OpenPURCHASE2 only store a slot, set a UI state and
        // show the confirm popup; ProceedReward does the work.
        GameData.Instance._uiMN._uiState = 14;

        _starterPopUp.SetActive(true);
        _starterNum = 0;
        _starterPopUpText.text = string.Format(Localization.Get("STARTER_GOLD_TITLE"), (int)(5000 * GameData.Instance._st_goldR));
    }

    public void OpenADS()
    {
        GameData.Instance._uiMN._uiState = 15;

        _starterPopUp.SetActive(true);
        _starterNum = 1;
        _starterPopUpText.text = string.Format(Localization.Get("STARTER_ORB_TITLE"), (int)(100 * GameData.Instance._st_ortB));
    }

    public void OpenPURCHASE()
    {
        GameData.Instance._uiMN._uiState = 16;

        _starterPopUp.SetActive(true);
        // Both purchase popups set GameData._starterChk as soon as they open, before any purchase
        // starts.
        GameData.Instance._starterChk = true;
        _starterNum = 2;
        _starterPopUpText.text = string.Format(Localization.Get("STARTER_DIAMOND_TITLE"), (int)(50000 * GameData.Instance._st_goldR));
    }

    public void OpenPURCHASE2()
    {
        GameData.Instance._uiMN._uiState = 16;

        _starterPopUp.SetActive(true);
        GameData.Instance._starterChk = true;
        _starterNum = 3;
        _starterPopUpText.text = string.Format(Localization.Get("STARTER_DIAMOND2_TITLE"), (int)(25 * GameData.Instance._st_diaR));
    }

    public void CloseStarterKit()
    {
        Time.timeScale = 1.0f;
        _starterKit.SetActive(false);
        GameData.Instance._uiMN._uiState = 10;
    }

    public void ProceedReward()
    {
        _starterPopUp.SetActive(false);

        // Slot 0 is granted here; slot 1 goes through UnityADS; slots 2 and 3 go to the purchase
        // manager with _StarTerNum 0 and 1.
        switch(_starterNum)
        {
            case 0:
                // The slot is flagged before ChkClosing so its marker shows at once.
                GameData.Instance._starterKit[0] = 1;
                ChkClosing();

                GameData.Instance._itmeMN.RewardItem(95, 99999);

                GameData.Instance._playerTotalGold += (long)(5000 * GameData.Instance._st_goldR);
                GameData.Instance._gmSt._uiMN._UILabelList[3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
                GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;

                GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
                GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("STARTER_GOLD_RESULT"), (int)(5000 * GameData.Instance._st_goldR));

                Debug.Log("SAVE 24");
                GameData.Instance._serialData.Save();
                break;
            case 1:
                GetComponent<UnityADS>().ShowStarterADS();
                break;
            case 2:
                GameData.Instance._purchaseMN._StarTerNum = 0;
                GameData.Instance._purchaseMN.BuyForStarter();
                break;
            case 3:
                GameData.Instance._purchaseMN._StarTerNum = 1;
                GameData.Instance._purchaseMN.BuyForStarter();
                break;
        }
    }

    public void ClosePopUP()
    {
        _starterPopUp.SetActive(false);
        // Restores UI state 11, the value OpenStarterKit set; the game stays paused.
        GameData.Instance._uiMN._uiState = 11;
    }

    public void GetStarterAdOrb()
    {
        // Grants slot 1, the OpenADS slot: flags it, gives the item and 100 orbs scaled by
        // _st_ortB, then saves.
        GameData.Instance._starterKit[1] = 1;
        ChkClosing();
        GameData.Instance._itmeMN.RewardItem(15, 99999);

        int _rewardOrb = (int)(100 * GameData.Instance._st_ortB);

        GameData.Instance._playerTotalOrb += _rewardOrb;
        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>().enabled = true;

        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("STARTER_ORB_RESULT"), _rewardOrb);

        Debug.Log("SAVE 23");
        GameData.Instance._serialData.Save();
    }

    public void GetStarterPurchased()
    {
        // Grants slot 2, the OpenPURCHASE slot, with 50000 gold scaled by _st_goldR.
        GameData.Instance._starterKit[2] = 1;
        ChkClosing();

        GameData.Instance._itmeMN.RewardItem(51, 99999);

        GameData.Instance._playerTotalGold += (long)(50000 * GameData.Instance._st_goldR);
        GameData.Instance._gmSt._uiMN._UILabelList[3].text = string.Format("{0:#,###}", GameData.Instance._playerTotalGold);
        GameData.Instance._gmSt._uiMN._UILabelList[3].GetComponent<TweenScale>().enabled = true;

        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("STARTER_DIAMOND_RESULT"), (int)(50000 * GameData.Instance._st_goldR));

        Debug.Log("SAVE 22");
        GameData.Instance._serialData.Save();
    }

    public void GetStarterPurchased2()
    {
        // Grants slot 3, the OpenPURCHASE2 slot, with 25 diamonds scaled by _st_diaR.
        GameData.Instance._starterKit[3] = 1;
        ChkClosing();

        GameData.Instance._itmeMN.RewardItem(114, 99999);

        GameData.Instance._playerTotalDiamond += (long)(25 * GameData.Instance._st_diaR);
        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>().enabled = true;

        GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
        GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = string.Format(Localization.Get("STARTER_DIAMOND2_RESULT"), (int)(25 * GameData.Instance._st_diaR));

        Debug.Log("SAVE 99");
        GameData.Instance._serialData.Save();
    }
}
