/*
 * Runs a blacksmith screen where the player picks a weapon of grade 3 or more and level 30 or more
 * and pays orbs, diamonds or a free use to reroll its added stats. ResetItemAbility fills a pool
 * with clones of the qualifying items. SetPosResetMenu then shows one chosen item with its price
 * and stats, and stores its grade, price, cost value and stat text in fields. ProcessResetStat
 * charges for the reset; on success PopUpResetProcess rerolls and starts a timed animation. Update
 * advances that animation until PopUpResetDone shows the before and after stats and may refund
 * part of the price, and ResetDone shows the menu again for the same item.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BlackSmithMN : MonoBehaviour {
  
    //아이템 뷰 창 UI
    public GameObject _itemView;
    public Transform _itemPool;
    /// <summary>
    /// Cached from GameData in Start; MakeCopyFromItems reads its two item parents, so the pool can
    /// only be filled after Start has run.
    /// </summary>
    private ItemManager _itemMN;

    //리셋 창 UI
    public Transform _iconPosForReset;
    public UILabel _titleForReset;
    public UILabel _desForRest;
    public UILabel _costForItem;
    public UILabel _valueForReset;
    /// <summary>
    /// The item being reset, set by SetPosResetMenu and used by the process and done steps; the
    /// icon under _iconPosForReset is only a clone of it.
    /// </summary>
    public ItemSwordItem _resetItemMN;

    //창을 여는 버튼들
    public GameObject _topMenu;
    public UILabel _firstMessage;
    public UILabel _noItemMessage;

    public GameObject _iconForOrb;
    public GameObject _iconForDia;
    public GameObject _resetPopUp;
    public GameObject _resetDonePopUp;
    
    //연출부분
    public Boolean _resetStart;
    /// <summary>
    /// _timerForReset counts seconds since the reset animation began; Update finishes the reset
    /// once it reaches _timerForResetLim.
    /// </summary>
    public float _timerForReset;
    public float _timerForResetLim;
    public TweenRotation _hammerAnimation;

    public UILabel _resetBeforeTxt;
    public UILabel _resetAfterTxt;
    /// <summary>
    /// Stat text from before the reroll, shown as the before side in PopUpResetDone.
    /// </summary>
    public string _saveTxtForReset;
    public UILabel _resetProcessTxt;
    public GameObject _processBar;
    public UISprite _processBarObj;
    public GameObject _blackSmithEff;

    /// <summary>
    /// True when the reroll raised the item's cost value; it picks the late progress text, the
    /// result text and whether a refund is paid.
    /// </summary>
    public Boolean _costChk;
    /// <summary>
    /// _nowGrade and _nowPrice are set by SetPosResetMenu and decide the currency and amount in
    /// ProcessResetStat and the refund in PopUpResetDone.
    /// </summary>
    public int _nowGrade;
    public int _nowPrice;

    public GameObject _doneEff;

    public UILabel _freeMessage;

    /// <summary>
    /// Item cost value from before the reroll, compared with the new value in PopUpResetProcess.
    /// </summary>
    public long _resetCostSave;
    /// <summary>
    /// Set when the current reset used a free use; PopUpResetDone clears it and skips the refund.
    /// </summary>
    public Boolean _freeChk;

    // Use this for initialization
    void Start () {
        _itemMN = GameData.Instance._itmeMN;
    }
	
	// Update is called once per frame
	void Update () {
	    if(_resetStart)
        {
            if(_timerForReset < _timerForResetLim)
            {
                // While the game is paused (time scale 0) the scaled delta is zero, so unscaled
                // time keeps the animation moving.
                if(Time.timeScale == 0)
                {
                    _timerForReset += Time.unscaledDeltaTime;
                }
                else
                {
                    _timerForReset += Time.deltaTime;
                }

                // The fill is tied to the timer, not to the limit: after 2.5 seconds the bar is at
                // 0.5, and it is full at 5 seconds.
                _processBarObj.fillAmount = _timerForReset * 0.2f;

                // The messages step by fractions of the limit. With a 5 second limit the text
                // changes after 2 seconds, and again after 3.5 seconds to one of two texts
                // depending on whether the cost value went up.
                if(_timerForReset > _timerForResetLim * 0.4f)
                {
                    _resetProcessTxt.text = Localization.Get("GAMEMSG_TXT223");
                }

                if(_timerForReset > _timerForResetLim * 0.7f)
                {
                    if(_costChk)
                    {
                        _resetProcessTxt.text = Localization.Get("GAMEMSG_TXT224");
                    }
                    else
                    {
                        _resetProcessTxt.text = Localization.Get("GAMEMSG_TXT225");
                    }
                }
            }
            else
            {
                // Once the limit is reached the result is shown once, then the flag and timer are
                // cleared so the next reset starts from zero.
                PopUpResetDone();
                _resetStart = false;
                _timerForReset = 0;
            }
        }
	}

    //각성 메뉴를 켜는 버튼
    public void ResetItemAbility()
    {
        // The loading overlay is closed in finally, so it never stays open when building the list
        // throws; on failure the item view is closed and an error message is shown instead of the
        // list.
        GameData.Instance._startMN.OpenLoading();

        bool _resetFailed = false;

        try
        {
            MakeCopyFromItems();
        }
        catch(Exception e)
        {
            _resetFailed = true;
            Debug.Log(e);
        }
        finally
        {
            GameData.Instance._startMN.CloseLoading();

            if(_resetFailed == false)
            {
                PopUpItemView();
            }
            else
            {
                CloseItemView();
                GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT222"));
            }
        }
    }

    /// <summary>
    /// Rebuilds the selectable list: it clears old clones, collects qualifying originals from
    /// _itemParentAT and _itemParentHP, and adds one configured clone per original to _itemPool.
    /// </summary>
    public void MakeCopyFromItems()
    {
        // Destroy is deferred to the end of the frame, so childCount stays the same during this
        // loop and every old clone gets removed.
        if(_itemPool.childCount > 0)
        {
            for(int i = 0; i < _itemPool.childCount; i++)
            {
                Destroy(_itemPool.GetChild(i).gameObject);
            }
        }

        ItemSwordItem _swordItem;
        GameObject _item;

        // Originals and their components are kept in parallel lists so that each clone can be
        // linked to its source by index.
        List<GameObject> _itemPoolAdd = new List<GameObject>();
        List<ItemSwordItem> _itemAdd = new List<ItemSwordItem>();

        for(int i = 0; i < _itemMN._itemParentAT.childCount; i++)
        {
            _item = _itemMN._itemParentAT.GetChild(i).gameObject;

            _swordItem = _item.GetComponent<ItemSwordItem>();

            // Only items of grade 3 or higher and level 30 or higher qualify; the same test is
            // applied to both parent lists.
            if (_swordItem._grade >= 3 && _swordItem._lv >= 30)
            {
                _itemPoolAdd.Add(_item);
                _itemAdd.Add(_swordItem);
            }

            _item = null;
        }

        for (int i = 0; i < _itemMN._itemParentHP.childCount; i++)
        {
            _item = _itemMN._itemParentHP.GetChild(i).gameObject;

            _swordItem = _item.GetComponent<ItemSwordItem>();

            if (_swordItem._grade >= 3 && _swordItem._lv >= 30)
            {
                _itemPoolAdd.Add(_item);
                _itemAdd.Add(_swordItem);
            }

            _item = null;
        }

        Debug.Log(_itemPoolAdd.Count);

        _itemPool.GetComponent<UIGrid>().enabled = false;

        for (int i = 0; i < _itemPoolAdd.Count; i++)
        {
            // Each clone is made active and set to unit scale under the pool, whatever the state
            // of its source.
            _item = Instantiate(_itemPoolAdd[i]);
            _item.SetActive(true);
            _item.transform.parent = _itemPool;
            _item.transform.localScale = new Vector3(1, 1, 1);

            //판매 버튼 끄기
            _item.transform.GetChild(1).gameObject.SetActive(false);

            //착용중인 상태바 끄기
            _item.transform.GetChild(2).gameObject.SetActive(false);

            // Blacksmith mode and a reference to this manager are set on every clone.
            _item.GetComponent<ItemSwordItem>()._blackSmithMode = true;
            _item.GetComponent<ItemSwordItem>()._blackSmithMN = this;

            //원본 찾기 위한
            _item.GetComponent<ItemSwordItem>()._backUpItem = _itemAdd[i];
        }
        
        _itemPool.GetComponent<UIGrid>().enabled = true;

        // The empty-list message shows exactly when no item passed the grade and level test.
        if (_itemPoolAdd.Count > 0)
        {
            _noItemMessage.gameObject.SetActive(false);
        }
        else
        {
            _noItemMessage.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the list and the first prompt and hides the reset menu until an item is chosen.
    /// </summary>
    public void PopUpItemView()
    {
        _itemView.SetActive(true);
        _topMenu.SetActive(false);
        _firstMessage.gameObject.SetActive(true);
    }

    public void CloseItemView()
    {
        _itemView.SetActive(false);
    }

    /// <summary>
    /// Must run before ProcessResetStat, which reads the grade, price and saved values set here.
    /// The free-use count is wrapped in NGUI colour markup and placed into the localized free
    /// message.
    /// </summary>
    public void SetPosResetMenu(ItemSwordItem _itemMN)
    {
        string _sumNumber = string.Format("[FF2121FF]{0}[-]", GameData.Instance._freeResetNumber);
        _freeMessage.text = string.Format(Localization.Get("GAMEMSG_TXT243"), _sumNumber);

        _topMenu.SetActive(true);
        _firstMessage.gameObject.SetActive(false);
        _resetItemMN = _itemMN;

        // Any earlier icon is removed before the new clone is placed; as in MakeCopyFromItems, the
        // removal is deferred.
        if (_iconPosForReset.childCount > 0)
        {
            for(int i=0; i< _iconPosForReset.childCount; i++)
            {
                Destroy(_iconPosForReset.GetChild(i).gameObject);
            }
        }

        // The icon is a clone placed at the slot origin, and its collider is turned off so it
        // takes no clicks.
        GameObject _itemCopied = Instantiate(_itemMN.gameObject);
        _itemCopied.SetActive(true);

        _itemCopied.transform.parent = _iconPosForReset;
        _itemCopied.transform.localPosition = Vector3.zero;

        _itemCopied.transform.localScale = new Vector3(1, 1, 1);

        //콜라이더 끄기
        _itemCopied.GetComponent<BoxCollider>().enabled = false;

        //판매 버튼 끄기
        _itemCopied.transform.GetChild(1).gameObject.SetActive(false);

        //착용중인 상태바 끄기
        _itemCopied.transform.GetChild(2).gameObject.SetActive(false);

        //아이템 이름 표시
        _titleForReset.text = Localization.Get(_itemMN._name);

        //아이템 등급, 가격
        int _itemGrade = _itemMN._grade;

        int _itemPrice = 0;

        // Grades below 5 cost orbs and grade 5 or more costs diamonds. With a _cost of 100, grade
        // 3 costs 300 orbs and grade 4 costs 500 orbs; with a _cost of 5000, a grade 5 item costs
        // 5000*0.01-10 = 40 diamonds.
        if (_itemGrade < 5)
        {
            //색상 등급
            _iconForOrb.SetActive(true);
            _iconForDia.SetActive(false);

            if (_itemGrade == 3)
            {
                //연금
                _itemPrice = (_itemMN._cost * 3);
            }
            else
            {
                //제작
                _itemPrice = (_itemMN._cost * 5);
            }
        }
        else
        {
            //무색 등급
            _iconForOrb.SetActive(false);
            _iconForDia.SetActive(true);

            //제작
            _itemPrice = (int)(_itemMN._cost * 0.01f) - 10;
        }

        // Stored for ProcessResetStat and PopUpResetDone, which read them after this method
        // returns.
        _nowGrade = _itemGrade;
        _nowPrice = _itemPrice;

        //능력치 적용
        string _desText = "";

        //강화 치명타 확률
        if (_itemMN._addBA != 0)
        {
            _desText = string.Format(Localization.Get("GAMEMSG_TXT17"), _desText, ((_itemMN._addBA * 100).ToString("N0")));
        }

        //자동 치명타 확률
        if (_itemMN._addCR != 0)
        {
            _desText = string.Format(Localization.Get("GAMEMSG_TXT18"), _desText, ((_itemMN._addCR * 100).ToString("N0")));
        }

        //치명타 데미지 확률
        if (_itemMN._addST != 0)
        {
            _desText = string.Format(Localization.Get("GAMEMSG_TXT19"), _desText, ((_itemMN._addST * 100).ToString("N0")));
        }

        //자동 클릭 공격
        if (_itemMN._addAAT != 0)
        {
            _desText = string.Format(Localization.Get("GAMEMSG_TXT20"), _desText, ((_itemMN._addAAT * 100).ToString("N0")));
        }

        //자동 공격 속도
        if (_itemMN._addAS != 0)
        {
            _desText = string.Format(Localization.Get("GAMEMSG_TXT21"), _desText, ((_itemMN._addAS * 100).ToString("N1")));
        }

        //방어구 함유량
        if (_itemMN._addDF != 0)
        {
            _desText = string.Format(Localization.Get("GAMEMSG_TXT22"), _desText, (_itemMN._addDF.ToString("N0")));
        }

        //마법 방어 함유량
        if (_itemMN._addMF != 0)
        {
            _desText = string.Format(Localization.Get("GAMEMSG_TXT23"), _desText, ((_itemMN._addMF * 100).ToString("N0")));
        }

        //회피율
        if (_itemMN._addDG != 0)
        {
            _desText = string.Format(Localization.Get("GAMEMSG_TXT24"), _desText, ((_itemMN._addDG * 100).ToString("N0")));
        }

        //체력 회복
        if (_itemMN._addAHP != 0)
        {
            _desText = string.Format(Localization.Get("GAMEMSG_TXT25"), _desText, ((_itemMN._addAHP * 100).ToString("N0")));
        }

        _desForRest.text = string.Format(Localization.Get("GAMEMSG_TXT218"), _desText);

        //가격을 표시
        _costForItem.text = string.Format("{0}: {1}", Localization.Get("GAMEMSG_TXT91"), _itemMN._costValue);

        // The shown description becomes the before text, and the current cost value is kept for
        // the later comparison.
        _saveTxtForReset = _desForRest.text;

        _resetCostSave = _itemMN._costValue;

        _valueForReset.text = _itemPrice.ToString();
    }

    public void ProcessResetStat()
    {
        //재화를 확인하고 비용을 차감한다
        Boolean _checkMoney = false;

        // A free use is always spent first, whatever the grade, and then nothing is charged.
        if (GameData.Instance._freeResetNumber > 0)
        {
            GameData.Instance._freeResetNumber--;

            _freeChk = true;
            _checkMoney = true;
        }
        else
        {
            // Grades 3 and 4 pay in orbs and grade 5 in diamonds; the balance is checked first, so
            // this charge never takes it below zero.
            switch (_nowGrade)
            {
                case 3:
                case 4:
                    if (GameData.Instance._playerTotalOrb >= _nowPrice)
                    {
                        GameData.Instance._playerTotalOrb -= _nowPrice;

                        //UI 변경
                        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
                        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>();

                        _checkMoney = true;
                    }
                    else
                    {
                        _checkMoney = false;
                    }
                    break;
                case 5:
                    if (GameData.Instance._playerTotalDiamond >= _nowPrice)
                    {
                        GameData.Instance._playerTotalDiamond -= _nowPrice;

                        //UI 변경
                        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
                        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>();

                        _checkMoney = true;

                        //튜토리얼 완료 저장 및 리포트
                        if (GameData.Instance._tutorialChkForReset[4] == 0)
                        {
                            GameData.Instance._tutorialChkForReset[4] = 1;
                            GameData.Instance._socialMN.ReportProgress(17);
                            GameData.Instance._serialData.Save();
                        }
                    }
                    else
                    {
                        _checkMoney = false;
                    }
                    break;
            }
        }
        
        // The milestone checks use the count before it is incremented, so they fire on the 1st,
        // 5th and 10th successful reset; each flag is set, reported and saved only once.
        if(_checkMoney == true)
        {
            switch (GameData.Instance._resetItemNumber)
            {
                case 0:
                    if (GameData.Instance._tutorialChkForReset[0] == 0)
                    {
                        GameData.Instance._tutorialChkForReset[0] = 1;
                        GameData.Instance._socialMN.ReportProgress(13);
                        GameData.Instance._serialData.Save();
                    }
                    break;

                case 4:
                    if (GameData.Instance._tutorialChkForReset[1] == 0)
                    {
                        GameData.Instance._tutorialChkForReset[1] = 1;
                        GameData.Instance._socialMN.ReportProgress(14);
                        GameData.Instance._serialData.Save();
                    }
                    break;

                case 9:
                    if (GameData.Instance._tutorialChkForReset[2] == 0)
                    {
                        GameData.Instance._tutorialChkForReset[2] = 1;
                        GameData.Instance._socialMN.ReportProgress(15);
                        GameData.Instance._serialData.Save();
                    }
                    break;
            }

            GameData.Instance._resetItemNumber++;
            PopUpResetProcess();
        }
        else
        {
            // On a failed charge the message names the currency that was short.
            switch (_nowGrade)
            {
                case 3:
                case 4:
                    GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT36"));
                    break;
                case 5:
                    GameData.Instance._uiMN.SetMSG(Localization.Get("GAMEMSG_TXT64"));
                    break;
            }
        }
      
    }

    /// <summary>
    /// Rerolls first and then starts the animation; the cost comparison must come after the reroll,
    /// because _resetCostSave holds the value from before it.
    /// </summary>
    public void PopUpResetProcess()
    {
        //수치 리셋
        if(_resetItemMN != null)
        {
            _resetItemMN.resetItemAddStat();
        }
        
        //레스트 프로세스 리셋
        _resetProcessTxt.text = Localization.Get("GAMEMSG_TXT221");
        _resetProcessTxt.GetComponent<TweenScale>().enabled = true;

        // Setting _resetStart hands control to Update, which fills the bar and then calls
        // PopUpResetDone.
        _resetStart = true;
        _resetPopUp.SetActive(true);

        _hammerAnimation.ResetToBeginning();
        _hammerAnimation.enabled = true;

        _processBar.SetActive(true);
        _processBarObj.fillAmount = 0;

        _blackSmithEff.SetActive(true);
        _blackSmithEff.GetComponent<ParticleSystem>().Play();

        //능력치가 올랐는지 내려갔는지 체크
        if(_resetItemMN._costValue > _resetCostSave)
        {
            //올라간 상태
            _costChk = true;
            if (GameData.Instance._tutorialChkForReset[3] == 0)
            {
                GameData.Instance._tutorialChkForReset[3] = 1;
                GameData.Instance._socialMN.ReportProgress(16);
                GameData.Instance._serialData.Save();
            }
        }
        else
        {
            //같거나 내려간 상태
            if (GameData.Instance._tutorialChkForReset[5] == 0)
            {
                GameData.Instance._tutorialChkForReset[5] = 1;
                GameData.Instance._socialMN.ReportProgress(18);
                GameData.Instance._serialData.Save();
            }

            _costChk = false;
        }

        // The result popup from an earlier run stays hidden until this run ends.
        _resetDonePopUp.SetActive(false);
    }

    /// <summary>
    /// Stops the effects and shows the outcome. Free uses and improved items get no refund;
    /// otherwise 20% of the price is returned in the same currency, rounded down, so a price of 150
    /// gives back 30 and a price of 4 gives back 0.
    /// </summary>
    public void PopUpResetDone()
    {
        _blackSmithEff.SetActive(false);
        _processBar.SetActive(false);
        _resetProcessTxt.GetComponent<TweenScale>().enabled = false;

        _hammerAnimation.enabled = false;
        _hammerAnimation.ResetToBeginning();

        if (_freeChk)
        {
            _freeChk = false;
            _resetProcessTxt.text = Localization.Get("GAMEMSG_TXT219");
        }
        else
        {
            if (_costChk)
            {
                _resetProcessTxt.text = Localization.Get("GAMEMSG_TXT219");

            }
            else
            {
                _resetProcessTxt.text = Localization.Get("GAMEMSG_TXT220");

                //20% 환불
                int _refundAmount = 0;
                _refundAmount = ((int)(_nowPrice * 0.2f));

                switch (_nowGrade)
                {
                    case 3:
                    case 4:
                        GameData.Instance._playerTotalOrb += _refundAmount;

                        //UI 변경
                        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
                        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>();
                        break;
                    case 5:
                        GameData.Instance._playerTotalDiamond += _refundAmount;

                        //UI 변경
                        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
                        GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>();
                        break;
                }
             
            }
        }

        //능력치 정보 넣어주기
        _resetBeforeTxt.text = _saveTxtForReset;

        ItemSwordItem _itemMN = _resetItemMN;

        //아이템 능력치 계산
        string _addTxt = string.Empty;

        //강화 치명타 확률
        if (_itemMN._addBA != 0)
        {
            _addTxt = string.Format(Localization.Get("GAMEMSG_TXT17"), _addTxt, ((_itemMN._addBA * 100).ToString("N0")));
        }

        //자동 치명타 확률
        if (_itemMN._addCR != 0)
        {
            _addTxt = string.Format(Localization.Get("GAMEMSG_TXT18"), _addTxt, ((_itemMN._addCR * 100).ToString("N0")));
        }

        //치명타 데미지 확률
        if (_itemMN._addST != 0)
        {
            _addTxt = string.Format(Localization.Get("GAMEMSG_TXT19"), _addTxt, ((_itemMN._addST * 100).ToString("N0")));
        }

        //자동 클릭 공격
        if (_itemMN._addAAT != 0)
        {
            _addTxt = string.Format(Localization.Get("GAMEMSG_TXT20"), _addTxt, ((_itemMN._addAAT * 100).ToString("N0")));
        }

        //자동 공격 속도
        if (_itemMN._addAS != 0)
        {
            _addTxt = string.Format(Localization.Get("GAMEMSG_TXT21"), _addTxt, ((_itemMN._addAS * 100).ToString("N1")));
        }

        //방어구 함유량
        if (_itemMN._addDF != 0)
        {
            _addTxt = string.Format(Localization.Get("GAMEMSG_TXT22"), _addTxt, (_itemMN._addDF.ToString("N0")));
        }

        //마법 방어 함유량
        if (_itemMN._addMF != 0)
        {
            _addTxt = string.Format(Localization.Get("GAMEMSG_TXT23"), _addTxt, ((_itemMN._addMF * 100).ToString("N0")));
        }

        //회피율
        if (_itemMN._addDG != 0)
        {
            _addTxt = string.Format(Localization.Get("GAMEMSG_TXT24"), _addTxt, ((_itemMN._addDG * 100).ToString("N0")));
        }

        //체력 회복
        if (_itemMN._addAHP != 0)
        {
            _addTxt = string.Format(Localization.Get("GAMEMSG_TXT25"), _addTxt, ((_itemMN._addAHP * 100).ToString("N0")));
        }

        _resetAfterTxt.text = string.Format(Localization.Get("GAMEMSG_TXT218"), _addTxt);

        //라벨에 표시
        _doneEff.SetActive(true);
        _resetDonePopUp.SetActive(true);

    }

    /// <summary>
    /// Closes the popups and calls SetPosResetMenu on the same item, which rebuilds the icon, price
    /// and stat text and saves the new values as the starting point for another reset.
    /// </summary>
    public void ResetDone()
    {
        _doneEff.SetActive(false);
        _resetPopUp.SetActive(false);
        SetPosResetMenu(_resetItemMN);
    }

}
