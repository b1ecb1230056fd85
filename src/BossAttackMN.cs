/*
 * Offers the player help against the boss: ShowSkillIcon reveals a pulsing icon only when an ad
 * can be shown, MakingSkill pauses the game and fills the popup, and SetBossSkill carries out the
 * stored choice. The ad path ends in SuccessAdForBossSkill or FailAdForBossSkill. Those two
 * handlers, ClosePop and the currency branches all set Time.timeScale back to 1, undoing the
 * pause. The instance registers itself on GameData so other scripts can reach it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BossAttackMN : MonoBehaviour
{

	public GameObject PopUpObj;
	public GameObject _SkillIcon;
	
	public float _timer;
	public float _timerForLim;
	
	public UILabel _titleMSG;
	public UILabel _skillTitle;
	public UILabel _skillDescription;
	public int _skillNumber;
	public int _skillValue;

	public GameObject _timeEffect;
	public GameObject _timeEffectText;
	
	public GameObject _attackEffect;
	public Transform _effectPool;
	
	/// <summary>
	/// Amount added to the stage's boss time limit after a successful ad; it is nonzero only when
	/// ShowSkillIcon found an ad ready.
	/// </summary>
	public float _timeValue; //광고용 시간 증가값
	
	void Start ()
	{
		GameData.Instance._bossAttackMN = this;
	}
	
	void Update ()
	{
				
	}
	
	public void ShowSkillIcon()
	{
		// Cleared first so a stale amount is never granted; with no ad ready, the icon is left as
		// it was and the value stays 0.
		_timeValue = 0;
		// The Unity Ads rewarded placement is checked first and the AdMob interstitial is the
		// fallback. Either one restarts the icon's scale tween from the beginning so the pop-in
		// replays.
		if (Advertisement.IsReady("rewardedVideo")) //광고 준비 되었을시에만 타임값 셋팅
		{
			_timeValue = GameData.Instance._bossTimerForAds;
			_SkillIcon.SetActive(true);
			_SkillIcon.GetComponent<TweenScale>().ResetToBeginning();
			_SkillIcon.GetComponent<TweenScale>().enabled = true;
		}
		else if (GameData.Instance._admobMN.interstial.IsLoaded())
		{
			_timeValue = GameData.Instance._bossTimerForAds;
			_SkillIcon.SetActive(true);
			_SkillIcon.GetComponent<TweenScale>().ResetToBeginning();
			_SkillIcon.GetComponent<TweenScale>().enabled = true;
		}
	}
	
	public void MakingSkill() //스킬 셋 저장 후 출력
	{
		_SkillIcon.SetActive(false);
		// Freezes the battle while the popup is open.
		Time.timeScale = 0;

		int _ran = 0;
		
		PopUpObj.SetActive(true);
		
		// Case 0 offers extra time for an ad. Cases 1 and 2 scale a base cost by _diaR and
		// truncate it, e.g. 1 * 2.5 = 2 diamonds or 20 * 1.5 = 30 orbs. The 5 and 10 shown match
		// the 5% health and 10% attack cuts in SetBossSkill.
		switch(_ran)
		{
			case 0:
				_skillNumber = 0; //광고
				_skillValue = 0;
				_titleMSG.text = Localization.Get("BOSS_ATTACK1");
				_skillTitle.text = string.Format(Localization.Get("BOSS_ATTACK_DES1"),GameData.Instance._bossTimerForAds);
				_skillDescription.text = Localization.Get("BOSS_ATTACK_MSG1");
			break;
			
			case 1:
				_skillNumber = 1; //다이아
				_skillValue = (int)(1*GameData.Instance._diaR);
				_titleMSG.text = Localization.Get("BOSS_ATTACK2");
				_skillTitle.text = string.Format(Localization.Get("BOSS_ATTACK_DES2"),5);
				_skillDescription.text = string.Format(Localization.Get("BOSS_ATTACK_MSG3"),_skillValue);
			break;
			
			case 2:
				_skillNumber = 2; //오브
				_skillValue = (int)(20*GameData.Instance._diaR);
				_titleMSG.text = Localization.Get("BOSS_ATTACK2");
				_skillTitle.text = string.Format(Localization.Get("BOSS_ATTACK_DES3"),10);
				_skillDescription.text = string.Format(Localization.Get("BOSS_ATTACK_MSG2"),_skillValue);
			break;
			
		}//END MAKE
		
	}
	
	public void SetBossSkill() //실현 단계
	{
		PopUpObj.SetActive(false);
		// Acts on the _skillNumber stored by MakingSkill, so MakingSkill must run first.
		switch(_skillNumber)
		{
			case 0:
				Debug.Log("boss attack time add");
				// The game stays paused here. Only the ad result handlers or ClosePop in this
				// class resume it.
				Time.timeScale = 0;
				
				GameData.Instance._rewardMN.ShowAdForBoss();//광고확인
				break;
				
			case 1:
				// The balance is checked before anything changes, so a short balance only shows
				// the shortage message and spends nothing.
				if(GameData.Instance._playerTotalDiamond >= _skillValue)
				{
					Debug.Log("체력이 약해집니다.");
				
					player _tempPlay = GameData.Instance._nowBoss;
				
					Time.timeScale = 1;
					// Deals 5% of the boss's saved HP, passing the selected hero's object along;
					// e.g. _charHPSave 2000 deals 100.
					_tempPlay.SetDamage(_tempPlay._charHPSave * 0.05f,GameData.Instance._nowSelected.gameObject,false,1f,false);
				
					GameObject _tempEffect = Instantiate(_attackEffect,_tempPlay.transform.position,Quaternion.identity) as GameObject;
					_tempEffect.transform.parent = _effectPool;
					_tempEffect.transform.position = _tempPlay.transform.position;
					GameData.Instance._gmSt._camTween.enabled = true;

					// Diamonds are deducted after the hit and label 7 is refreshed. Data is saved
					// only once the start manager has finished loading.
					GameData.Instance._playerTotalDiamond -= _skillValue;
					GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].text = GameData.Instance._playerTotalDiamond.ToString();
					GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.diamond].GetComponent<TweenScale>();
					
					Debug.Log("SAVE 2");
					if(GameData.Instance._startMN._loadingDone)
					{
						GameData.Instance._serialData.Save();
					}
					
					
				}//QUE CHK
				else
				{
					Time.timeScale = 1;
					GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
					GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT64");
					
				}
				break;
				
			case 2:
				if(GameData.Instance._playerTotalOrb >= _skillValue)
				{
					Debug.Log("보스 공격력이 약해집니다.");
					
					player _tempPlay = GameData.Instance._nowBoss;
				
					Time.timeScale = 1;
					
					// Cuts the boss's attack by 10%, e.g. 50 becomes 45. Repeating it compounds:
					// 45 becomes 40.5.
					_tempPlay._charAT = _tempPlay._charAT - _tempPlay._charAT * 0.1f;
				
					GameObject _tempEffect = Instantiate(_attackEffect,_tempPlay.transform.position,Quaternion.identity) as GameObject;
					_tempEffect.transform.parent = _effectPool;
					_tempEffect.transform.position = _tempPlay.transform.position;
					GameData.Instance._gmSt._camTween.enabled = true;

					// Orbs are deducted, label 6 is refreshed and data is saved every time in this
					// branch.
					GameData.Instance._playerTotalOrb -= _skillValue;
					GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
					GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>();
					
					Debug.Log("SAVE 1");
					GameData.Instance._serialData.Save();
				}//QUE CHK
				else
				{
					Time.timeScale = 1;
					GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
					GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT36");
				}
				break;							
			
		}//END SWITH
		
	}
	
	//성공시
	public void SuccessAdForBossSkill() //광고 성공 후
	{
		Time.timeScale = 1;
		// Adds the amount captured by ShowSkillIcon, e.g. 30 turns a limit of 60 into 90. The same
		// number is shown in the floating time text.
		GameData.Instance._gmSt._stageMN._timerForBossLim += _timeValue;
		
		GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
		GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("BOSS_ATTACK_RESULT1");
		
		_timeEffectText.GetComponent<UILabel>().text = _timeValue.ToString();
		
		// Restarting the position tween makes the floating number replay on every success.
		_timeEffectText.GetComponent<TweenPosition>().ResetToBeginning(); //텍스트 효과
		_timeEffectText.GetComponent<TweenPosition>().enabled = true;
		_timeEffect.SetActive(true);
		
	}
	//실패시
	public void FailAdForBossSkill() //광고 실패 후
	{
		Time.timeScale = 1;
		// Only resumes time and reports the failure; the time limit is left unchanged.
		GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
		GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text =  Localization.Get("BOSS_ATTACK_FAIL1");
	}
	//닫기 버튼
	public void ClosePop()
	{
		// Closing the popup also undoes the pause set in MakingSkill.
		Time.timeScale = 1;
		PopUpObj.SetActive(false);
	}
}
