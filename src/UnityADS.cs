/*
 * Shows Unity Ads rewarded videos and pays out by the flag set before the show: _diaView,
 * _starterKit and _bossAttack pick diamonds, the starter orb reward or the boss skill, and with no
 * flag the default ad reward. Every result restores timeScale to 1, and skipped or failed views
 * show a message or fail the boss skill.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class UnityADS : MonoBehaviour {
	public RewardMN _rewardMN;
	public bool _starterKit = false;
	public void ShowRewardedAd()
	{
		// Does nothing when the placement is not ready, so ShowStarterADS and ShowBossAds check
		// readiness before setting their flag.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show("rewardedVideo", options);
		}
	}

	public bool _diaView;
	public bool _bossAttack;
	public void ShowStarterADS()
	{
		if(Advertisement.IsReady("rewardedVideo"))
		{
			this._starterKit = true;
			ShowRewardedAd();
		}
		else
		{
			GameData.Instance._gmSt._uiMN._UIObjList[2].GetComponent<TweenAlpha>().enabled = true;
			GameData.Instance._gmSt._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text = Localization.Get("GAMEMSG_TXT59");
		}
	}

	public void ShowBossAds()
	{
		if(Advertisement.IsReady("rewardedVideo"))
		{
			_bossAttack = true;
			ShowRewardedAd();
		}
		else
		{
			GameData.Instance._bossAttackMN.FailAdForBossSkill();
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		Time.timeScale = 1f;
		switch (result)
		{
		// Flags are checked in the order diamonds, starter kit, boss, and each is cleared before
		// its reward so a later ad does not pay it again.
		case ShowResult.Finished:
			if(_diaView)
			{
				_diaView = false;
				_rewardMN.GetRealDiamonds();
			}
			else if(_starterKit)
			{
				this._starterKit = false;
				_rewardMN.GetStarterAdOrb();
			}
			else if(_bossAttack)
			{
				_bossAttack = false;
				GameData.Instance._bossAttackMN.SuccessAdForBossSkill();
			}
			else
			{
				_rewardMN.GetRealAd ();
			}
			break;
		case ShowResult.Skipped:
			_diaView = _starterKit = false;
			if(_bossAttack)
			{
				_bossAttack = false;
				GameData.Instance._bossAttackMN.FailAdForBossSkill();
			}
			else
			{
				_rewardMN._rewardMsgObj.SetActive (true);
				_rewardMN._rewardMsnStr.text = string.Format(Localization.Get("GAMEMSG_TXT60"));
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>();
			}
			break;
		case ShowResult.Failed:
			_diaView = _starterKit = false;
			if(_bossAttack)
			{
				_bossAttack = false;
				GameData.Instance._bossAttackMN.FailAdForBossSkill();
			}
			else
			{
				_rewardMN._rewardMsgObj.SetActive (true);
				_rewardMN._rewardMsnStr.text = string.Format(Localization.Get("GAMEMSG_TXT61"));
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].text = GameData.Instance._playerTotalOrb.ToString();
				GameData.Instance._gmSt._uiMN._UILabelList[(int)UILabelIndex.orb].GetComponent<TweenScale>();
			}
			break;
		}
	}
}
