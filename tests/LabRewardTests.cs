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
	static string Toast => D._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text;

	// A tap on the named button.
	static void Tap(string name) => PlayScene.Send(name, "OnClick");

	// A value of the save file.
	static object Saved(string key) => ((Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(D._serialData.path)))[key];
	static long[] SavedList(string key) => ((List<object>)Saved(key)).Select(Convert.ToInt64).ToArray();

	[Fact]
	public void Lab_raises_a_hero_skill_level_for_orbs_up_to_level_10() {
		using var p = new PlayScene().NewPlayer().Play();
		Assert.False(Lab._toxinButton.activeSelf); // until Toxin is owned
		Tap("GotoSkillLevelUP");
		Assert.True(Lab._toxinRndCenter.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(23, D._uiMN._uiState);
		Assert.Equal("LV.1", Lab._nowLableText.text);
		Tap("_lvUPBtn");
		Assert.Equal(24, D._uiMN._uiState);
		Tap("_yesBtn");
		Assert.Equal("GAMEMSG_TXT36", Toast);
		Assert.Equal(1, D._heroSkillLV[0]);
		Assert.False(Lab._skillObj.activeSelf);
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
		Assert.False(Lab._lvUPBtn.activeSelf);
		Tap("CloseToxinRndCenter");
		Assert.False(Lab._toxinRndCenter.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, D._uiMN._uiState);
	}

	[Fact]
	public void Lab_equipment_research_raises_the_level_cap_and_the_bonus_for_all_heroes() {
		using var p = new PlayScene().NewPlayer().Play();
		Tap("GotoSkillLevelUP");
		Tap("SelectWeapon");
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
		Assert.Equal(0, D._limitedLevel[7]);

		player hero = PlayScene.Start._heroPlayers[0];
		float at = hero._charAT;
		Tap("SetAllAttack");
		Tap("OpenPopWeapon");
		Tap("_yesBtn");
		Tap("OpenPopWeapon");
		Tap("_yesBtn"); // level 2 costs 2
		Assert.Equal(2, D._limitedLevel[8]);
		Assert.Equal(7, D._playerTotalOrb);
		Assert.Equal(3f, D._allbonusAt);
		Assert.Equal(at + 3f, hero._charAT, 3);
	}

	[Fact]
	public void Lab_ad_research_sets_the_ad_rewards_up_to_level_20() {
		using var p = new PlayScene().NewPlayer().Play();
		Tap("GotoSkillLevelUP");
		Tap("SelectAD");
		Assert.True(Lab._notSeletectForAds.activeSelf);
		Tap("SetAdsGold");
		Assert.True(Lab._selectedForAds.activeSelf);
		Assert.Equal("1000", Lab._ValueForAds.text);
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
		Assert.Equal(2.5f, D._bossTimerForAds);
		Assert.Equal(0, D._playerTotalDiamond);

		D._adsResLevel[2] = 20;
		Tap("SetAdsDmgTimer");
		Assert.True(Lab._maxForAds.activeSelf);
		Assert.False(Lab._selectedForAds.activeSelf); // no buy button at the top level
		Tap("notyet");
		Assert.Equal("GAMEMSG_TXT88", Toast);
	}
}
