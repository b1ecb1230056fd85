// The lab and reward jobs from the start: skill levels, equipment and ad research, the bonus event, ad rewards
// and boosts, free gold, the starter kit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using Xunit;

public class LabRewardTests {
	static GameData D => GameData.Instance;
	static ToxinRnDSkill Lab => D._toxinRnDSkillMN;
	static RewardMN R => D._rewardMN;
	/// <summary>
	/// The label under UI object 2, where the buy and reward results appear.
	/// </summary>
	static string Toast => D._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text;

	// A tap on the named button.
	static void Tap(string name) => PlayScene.Send(name, "OnClick");

	// A value of the save file.
	static object Saved(string key) => ((Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(D._serialData.path)))[key];
	/// <summary>
	/// Convert.ToInt64 takes each boxed JSON number whatever numeric type the parser gave it.
	/// </summary>
	static long[] SavedList(string key) => ((List<object>)Saved(key)).Select(Convert.ToInt64).ToArray();

	// A new player in play, past the tutorial, the intro and the server's notices.
	static PlayScene Playing() {
		var p = new PlayScene().NewPlayer();
		Tap("SkipTotu");
		PlayScene.Send("IntroManager", "SkipIntro");
		p.Play();
		// The server's notices come up after play starts, and each CloseNotice tap closes one
		// until none is in use.
		Assert.True(p.RunUntil(() => D._noticeMN._use));
		while (D._noticeMN._use) Tap("CloseNotice");
		return p;
	}

	[Fact]
	public void Lab_raises_a_hero_skill_level_for_orbs_up_to_level_10() {
		using var p = Playing();
		Assert.False(Lab._toxinButton.activeSelf); // until Toxin is owned
		Tap("GotoSkillLevelUP");
		Assert.True(Lab._toxinRndCenter.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// The lab pauses time. Its state is 23, 24 while the confirm popup is open, and 23 again
		// after a buy.
		Assert.Equal(23, D._uiMN._uiState);
		Assert.Equal("LV.1", Lab._nowLableText.text);
		Tap("_lvUPBtn");
		Assert.Equal(24, D._uiMN._uiState);
		Tap("_yesBtn");
		Assert.Equal("GAMEMSG_TXT36", Toast);
		Assert.Equal(1, D._heroSkillLV[0]);
		Assert.False(Lab._skillObj.activeSelf);
		// 1500 − 1000 = 500 orbs. Level 2 then costs 2000.
		D._playerTotalOrb = 1500;
		Tap("_lvUPBtn");
		Tap("_yesBtn");
		Assert.Equal("TOXIN_MSG15", Toast);
		Assert.Equal(500, D._playerTotalOrb);
		Assert.Equal("LV.2", Lab._nowLableText.text);
		Assert.Equal(2000, Lab._costValue);
		Assert.Equal(2, PlayScene.Start._heroPlayers[0]._charSkLV);
		Assert.Equal(2, SavedList("_heroSkillLV")[0]);
		Assert.Equal(23, D._uiMN._uiState);

		Tap("Hero1Button"); // not owned
		// The title for an unowned hero joins the hero key and a lab message key.
		Assert.Equal("HERO_CUDA TOXIN_MSG17", Lab._skillTitle.text);
		Tap("_lvUPBtn");
		Assert.Equal("TOXIN_MSG14", Toast);
		Assert.False(Lab._skillObj.activeSelf);

		D._heroSkillLV[0] = 6; // levels 6 to 9 cost diamonds
		Tap("Hero0Button");
		Tap("_lvUPBtn");
		Tap("_yesBtn");
		Assert.Equal("GAMEMSG_TXT64", Toast);
		D._heroSkillLV[0] = 10;
		Tap("Hero0Button");
		// At level 10 the level-up button is hidden.
		Assert.False(Lab._lvUPBtn.activeSelf);
		Tap("CloseToxinRndCenter");
		Assert.False(Lab._toxinRndCenter.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// Closing the lab resumes time and sets the UI state back to 0.
		Assert.Equal(0, D._uiMN._uiState);
	}

	[Fact]
	public void Lab_equipment_research_raises_the_level_cap_and_the_bonus_for_all_heroes() {
		using var p = Playing();
		Tap("GotoSkillLevelUP");
		Tap("SelectWeapon");
		// SelectWeapon shows lab list 1 and hides list 0.
		Assert.True(Lab._LabList[1].activeSelf);
		Assert.False(Lab._LabList[0].activeSelf);
		Tap("SetSword4");
		Assert.True(Lab._selected.activeSelf);
		Assert.True(Lab._orbIcon.activeSelf);
		Assert.Equal("5000", Lab._weaponValue.text);
		Tap("OpenPopWeapon");
		Assert.Equal(27, D._uiMN._uiState);
		Tap("_yesBtn");
		Assert.Equal("GAMEMSG_TXT36", Toast);
		Assert.False(Lab._popUpIcon.activeSelf);
		// 5010 − 5000 leaves 10 orbs. The sword research level (_limitedLevel[0]) becomes 1, and
		// the next level costs 10000.
		D._playerTotalOrb = 5010;
		Tap("OpenPopWeapon");
		Tap("_yesBtn");
		Assert.Equal("GAMEMSG_TXT114", Toast);
		Assert.Equal(1, D._limitedLevel[0]);
		Assert.Equal(10, D._playerTotalOrb);
		Assert.Equal("10000", Lab._weaponValue.text);
		Assert.Equal(1, SavedList("_limitedLevel")[0]);
		Assert.Equal(23, D._uiMN._uiState);

		Tap("SetArmor5"); // diamonds
		Assert.True(Lab._diamondIcon.activeSelf);
		Tap("OpenPopWeapon");
		Tap("_yesBtn");
		Assert.Equal("GAMEMSG_TXT64", Toast);
		// Armor research is kept in _limitedLevel[7] and stays 0 when refused.
		Assert.Equal(0, D._limitedLevel[7]);

		player hero = PlayScene.Start._heroPlayers[0];
		float at = hero._charAT;
		Tap("SetAllAttack");
		Tap("OpenPopWeapon");
		Tap("_yesBtn");
		Tap("OpenPopWeapon");
		Tap("_yesBtn"); // level 2 costs 2
		Assert.Equal(2, D._limitedLevel[8]);
		// The all-attack research (_limitedLevel[8]) costs 1 and then 2: 10 − 3 = 7. Its bonus
		// reaches 3, which hero 0's attack gains in full.
		Assert.Equal(7, D._playerTotalOrb);
		Assert.Equal(3f, D._allbonusAt);
		Assert.Equal(at + 3f, hero._charAT, 3);
	}

	[Fact]
	public void Lab_ad_research_sets_the_ad_rewards_up_to_level_20() {
		using var p = Playing();
		Tap("GotoSkillLevelUP");
		Tap("SelectAD");
		Assert.True(Lab._notSeletectForAds.activeSelf);
		Tap("SetAdsGold");
		Assert.True(Lab._selectedForAds.activeSelf);
		Assert.Equal("1000", Lab._ValueForAds.text);
		// 1000 orbs pays the first gold-ad research, whose rate of 1.5 also goes into the save.
		D._playerTotalOrb = 1000;
		Tap("OpenPopAds");
		Tap("_yesBtn");
		Assert.Equal(1, D._adsResLevel[0]);
		Assert.Equal(1.5f, D._goldRateForAdsSave);
		Assert.Equal(1.5, Convert.ToDouble(Saved("_goldRateForAdsSave")));
		Tap("SetAdsBossTimer");
		Tap("OpenPopAds");
		Tap("_yesBtn");
		Assert.Equal("GAMEMSG_TXT64", Toast);
		D._playerTotalDiamond = 1;
		Tap("OpenPopAds");
		Tap("_yesBtn");
		// The boss timer research is paid in diamonds. One diamond buys it and sets the timer to
		// 2.5.
		Assert.Equal(2.5f, D._bossTimerForAds);
		Assert.Equal(0, D._playerTotalDiamond);

		// At the top level, 20, only the max marker shows, and tapping notyet gives GAMEMSG_TXT88.
		D._adsResLevel[2] = 20;
		Tap("SetAdsDmgTimer");
		Assert.True(Lab._maxForAds.activeSelf);
		Assert.False(Lab._selectedForAds.activeSelf); // no buy button at the top level
		Tap("notyet");
		Assert.Equal("GAMEMSG_TXT88", Toast);
	}

	// A minute or more has gone by: the bonus event comes up.
	static void EventComesUp(PlayScene p, int offer) {
		// Setting the timer to its limit brings the event icon up on the next frame. The offer is
		// chosen afterwards.
		R._timerForBasicReward = R._timerForBasicRewardLim;
		p.Frames(1);
		Assert.True(R._eventOBJ.activeSelf);
		Assert.InRange(R._timerForBasicRewardLim, 60f, 180f);
		R._basicRewardNum = offer;
	}

	[Fact]
	public void Bonus_event_offers_gold_and_the_icon_goes() {
		using var p = Playing();
		Assert.False(R._eventOBJ.activeSelf);
		EventComesUp(p, 1);
		long gold = D._playerTotalGold;
		Tap("_eventOBJ");
		Assert.False(R._eventOBJ.activeSelf);
		Assert.True(R._rewardMsgObj.activeSelf);
		// Offer 1 pays between 10 and 49 times the current stage in gold, and the new total is
		// saved.
		Assert.InRange(D._playerTotalGold - gold, 10 * D._gmSt._nowStage, 49 * D._gmSt._nowStage);
		Assert.Equal(D._playerTotalGold, Convert.ToInt64(Saved("_playerTotalGold")));
		// GetOrb adds one diamond and saves it too.
		R.GetOrb();
		Assert.Equal(1, D._playerTotalDiamond);
		Assert.Equal(1L, Convert.ToInt64(Saved("_playerTotalDiamond")));
	}

	[Fact]
	public void Diamond_video_pays_one_diamond_when_watched_to_the_end() {
		using var p = Playing();
		// Offer 0 opens the paused video popup.
		EventComesUp(p, 0);
		Tap("_eventOBJ");
		Assert.True(R._adPopUp.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Tap("ShowAdvertisement");
		Assert.Equal(1, D._playerTotalDiamond);
		Assert.Equal("REWARD_DIAMOND_MSG", Toast);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(R._adPopUp.activeSelf);
		foreach (var (result, msg) in new[] { (ShowResult.Skipped, "GAMEMSG_TXT60"), (ShowResult.Failed, "GAMEMSG_TXT61") }) {
			// GetReward(0) reopens the diamond offer directly. A skipped or failed video pays
			// nothing, shows its message key and resumes time.
			R.GetReward(0);
			Advertisement.NextResult = result;
			Tap("ShowAdvertisement");
			Assert.Equal(1, D._playerTotalDiamond);
			Assert.Equal(msg, R._rewardMsnStr.text);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void Interstitial_pays_half_the_orbs_on_close_and_a_failed_reload_is_reported() {
		using var p = Playing();
		D._ect3R = 1; // the server's chance of AdMob
		Tap("OpenFreeStore");
		Tap("GetAd");
		Assert.True(R._adPopUp.activeSelf);
		Assert.Equal(5, R._adRewardOrb); // stage 1: 10 + 1, halved
		Host.PressKey(KeyCode.Escape); // the back key closes the offer
		p.Frames(1);
		Assert.False(R._adPopUp.activeSelf);
		Tap("GetAd");
		InterstitialAd.FailNextLoad = true; // the reload after this ad
		Tap("ShowAdvertisement");
		// The halved 5 orbs are paid when the interstitial closes.
		Assert.Equal(5, D._playerTotalOrb);
		Assert.Equal("REWARD_ORB_MSG", Toast);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(D._admobMN.interstial.IsLoaded());
		p.Frames(1);
		// On the next frame the failed reload is reported with GAMEMSG_TXT61, and the ad stays
		// unloaded.
		Assert.True(R._rewardMsgObj.activeSelf);
		Assert.Equal("GAMEMSG_TXT61", R._rewardMsnStr.text);
		Assert.False(D._admobMN.interstial.IsLoaded());
	}

	[Fact]
	public void Video_choice_gives_orbs_or_a_boost_that_counts_down() {
		using var p = Playing();
		D._ect3R = 0;
		Tap("OpenFreeStore");
		Tap("GetAd");
		Assert.True(R._adPopUp2.activeSelf);
		Host.PressKey(KeyCode.Escape); // the back key closes the offer
		p.Frames(1);
		Assert.False(R._adPopUp2.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Tap("GetAd");
		Tap("ShowAd2Orb");
		// The video choice pays the full 10 + stage 1 = 11 orbs, against the interstitial's halved
		// 5.
		Assert.Equal(11, D._playerTotalOrb);
		Assert.False(R._adPopUp2.activeSelf);
		Tap("GetAd");
		Tap("ShowAd2Gold");
		// The gold boost sets a rate of 1 and shows its effect icon without pausing.
		Assert.Equal(1f, D._goldRateForAds);
		Assert.True(R._adEffectObjList[0].activeSelf);
		Assert.Equal("GAMEMSG_TXT85", Toast);
		Assert.Equal(1f, Time.timeScale);
		p.Frames(250);
		// After 250 frames the icon's fill is about half. By 300 frames more the boost has ended
		// and the rate is 0.
		Assert.InRange(R._adEffectIconList[0].GetComponent<UISprite>().fillAmount, 0.45f, 0.55f);
		p.Frames(300);
		Assert.False(R._adEffectObjList[0].activeSelf);
		Assert.Equal(0f, D._goldRateForAds);
		Tap("GetAd");
		Tap("ShowAd2Gold");
		Tap("GetAd");
		Tap("ShowAd2Dmg"); // ends the gold boost
		Assert.Equal(0.2f, D._damageRateForAds);
		Assert.True(R._adEffectObjList[1].activeSelf);
		Assert.Equal(0f, D._goldRateForAds);
		Assert.False(R._adEffectObjList[0].activeSelf);
		// Orbs and a diamond offer taken meanwhile: the damage boost still runs out.
		Tap("GetAd");
		Tap("ShowAd2Orb");
		// 11 + 11 = 22 orbs.
		Assert.Equal(22, D._playerTotalOrb);
		R.GetReward(0);
		// The diamond offer, opened with GetReward(0), is closed without watching.
		Tap("CloseAdvertisement");
		Assert.True(p.RunUntil(() => !R._adEffectObjList[1].activeSelf));
		Assert.Equal(0f, D._damageRateForAds);
	}

	[Fact]
	public void Free_gold_grows_with_the_time_since_the_last_claim() {
		using var p = Playing();
		// The last claim is set to one hour ago in UTC ticks.
		D._tickTimerForGold = DateTime.UtcNow.AddHours(-1).Ticks;
		long gold = D._playerTotalGold;
		Tap("_goldRewardBtn");
		// With the stage at 1 this is Atan(360) × 150, about 235. The range allows one less.
		int expected = (int)(Math.Atan(360) * (100 + 50 * D._gmSt._nowStage));
		Assert.InRange(D._playerTotalGold - gold, expected - 1, expected);
		Assert.False(R._goldRewardBtn.activeSelf);
		// The claim time is saved within a second of now.
		Assert.InRange(DateTime.UtcNow.Ticks - Convert.ToInt64(Saved("_tickTimerForGold")), 0, TimeSpan.TicksPerSecond);
	}

	[Fact]
	public void Starter_kit_offers_are_claimed_once_and_the_paid_ones_stop_at_billing() {
		using var p = Playing();
		PlayScene.Send("StartGameMN", "OpenMSGBox");
		Tap("OpenStarterKit");
		Assert.True(R._starterKit.activeSelf);
		// The kit opens from the message box, hides that box, pauses time and sets state 11.
		Assert.False(PlayScene.Start._openMssageBox.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(11, D._uiMN._uiState);
		long gold = D._playerTotalGold;
		int items = D._mySwordList.Count + D._myArmorList.Count;
		Tap("KitFreeGOLD");
		Tap("ProceedReward");
		Assert.Equal(gold + 5000, D._playerTotalGold);
		// The free kit adds 5000 gold and one item, and marks kit 0 through its child 1.
		Assert.Equal(items + 1, D._mySwordList.Count + D._myArmorList.Count);
		Assert.True(R._kitList[0].transform.GetChild(1).gameObject.activeSelf);
		Advertisement.NextResult = ShowResult.Skipped; // the kit's video, skipped: the next video pays its own reward
		Tap("KitOpenADS");
		Tap("ProceedReward");
		Assert.Equal("GAMEMSG_TXT60", R._rewardMsnStr.text);
		D._ect3R = 0;
		Tap("OpenFreeStore");
		Tap("GetAd");
		Tap("ShowAd2Orb");
		// The next video still pays its own 11 orbs, and kit 1 stays unclaimed (0).
		Assert.Equal(11, D._playerTotalOrb);
		Assert.Equal(0, D._starterKit[1]);
		Tap("KitOpenADS");
		Tap("ProceedReward");
		// Claimed now, the kit video adds 100 orbs: 11 + 100 = 111.
		Assert.Equal(111, D._playerTotalOrb);
		Tap("KitOpenPURCHASE");
		Tap("ProceedReward");
		// The paid kit stops at billing: gold is unchanged, the purchase background is not shown
		// and _starterChk is false.
		Assert.Equal(gold + 5000, D._playerTotalGold);
		Assert.False(D._purchaseMN._purchaseBGObj.activeSelf);
		Assert.False(D._starterChk);
		Assert.Equal(new long[] { 1, 1, 0, 0 }, SavedList("_starterKit"));
		Tap("CloseStarterKit");
		Assert.Equal(1f, Time.timeScale);
		PlayScene.Send("StartGameMN", "OpenMSGBox");
		Tap("OpenStarterKit");
		// Reopening the kit shows only the first two offers as claimed, matching the saved array.
		Assert.Equal(new[] { true, true, false, false }, R._kitList.Select(k => k.transform.GetChild(1).gameObject.activeSelf));
	}
}
