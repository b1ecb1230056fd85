// The hero and item jobs from the start: hero panel, all-hero bonus, stories, item boxes, the item list
// and detail, the blacksmith and the collection.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroItemTests {
	static GameData D => GameData.Instance;
	static UIUnitInfo Info => D._uiUnitInfoMN;
	static ItemManager Items => D._itmeMN;
	static ItemSwordMN View => Items._itemSwordMN;
	static player Hero(int n) => PlayScene.Start._heroPlayers[n];
	static string Toast => D._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text;
	static string Message => D._uiMN._UILabelList[2].text;
	static void Tap(string name) => PlayScene.Send(name, "OnClick");
	static string Saved(PlayScene p) => File.ReadAllText(Path.Combine(p.DataDir, "e_1.json"));

	[Fact]
	public void Hero_is_unlocked_with_orbs_or_diamonds_and_gets_its_starter_items() {
		using var p = new PlayScene().NewPlayer().Play();
		Tap("Hero1Button");
		Assert.True(Info._orbPurchase.activeSelf);
		Assert.Equal("100", Info._orbPurchaseTxt.text);
		Tap("_purchaseObj");
		Assert.True(Info._heroPopUp.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Tap("_heroBtnYes"); // no orbs: the shortfall only
		Assert.Equal("GAMEMSG_TXT55", Toast);
		Assert.False(Info._heroPopUp.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, D._heroHaveChk[1]);
		Assert.False(Hero(1).gameObject.activeSelf);

		D._playerTotalOrb = 150;
		Tap("_purchaseObj");
		Tap("_heroBtnYes");
		Assert.Equal(50, D._playerTotalOrb);
		Assert.Equal(1, D._heroHaveChk[1]);
		Assert.True(Hero(1).gameObject.activeSelf);
		Assert.Contains(Hero(1).gameObject, D._gmSt._playerList);
		Assert.Equal(31, Hero(1)._mySword._num); // starter items 30 and 92, worn
		Assert.Equal(93, Hero(1)._myArmor._num);
		Assert.Equal(1, D._mySwordList[0]._myOwnerNum);
		Assert.Same(Hero(1), D._nowSelected);
		Assert.Contains("\"_heroHaveChk\":[1,1,0", Saved(p));

		Tap("Hero4Button"); // a diamond hero
		Assert.True(Info._diaPurchase.activeSelf);
		D._playerTotalDiamond = 49;
		Tap("_purchaseObj");
		Tap("_heroBtnYes");
		Assert.Equal("GAMEMSG_TXT62", Toast);
		D._playerTotalDiamond = 50;
		Tap("_purchaseObj");
		Tap("_heroBtnYes");
		Assert.Equal(0, D._playerTotalDiamond);
		Assert.Equal(1, D._heroHaveChk[4]);
		Assert.Equal(61, Hero(4)._mySword._num);
	}

	[Fact]
	public void Hero_levels_and_trainings_cost_gold_and_modes_cycle() {
		using var p = new PlayScene().NewPlayer().Play();
		player h = Hero(0);
		Tap("Hero0Button");
		D._playerTotalGold = 0;
		Tap("_lvUpObj");
		Assert.Equal("GAMEMSG_TXT58", Message);
		Assert.Equal(1, h._charLV);

		D._playerTotalGold = 1000;
		Tap("_lvUpObj"); // 2*0 + 2*1² gold
		Assert.Equal("GAMEMSG_TXT57", Message);
		Assert.Equal(998, D._playerTotalGold);
		Assert.Equal(2, h._charLV);
		Assert.Equal(2, D._heroLV[0]);
		float at = h._charAT, hp = h._charHPSave;
		Tap("_atBtn"); // 2*1 + 1² gold
		Tap("_hpBtn");
		Assert.Equal(992, D._playerTotalGold);
		Assert.Equal(2, D._heroAttackLV[0]);
		Assert.Equal(2, D._heroHelathLV[0]);
		Assert.Equal("LV 2", Info._attackLV.text);
		Assert.Equal("6", Info._attackLVCost.text);
		Assert.Contains("\"_heroLV\":[2,", Saved(p));

		Info.SetPlayerMoveMode();
		Assert.Equal(player.TargetStrategy.DodgeFirst, h._targetStretegy);
		Assert.Equal("1", Info._moveModeText.text);
		for (int i = 0; i < 3; i++) Info.SetPlayerAttackMode();
		Assert.Equal(player.AttackStrategy.bossFirst, h._attackStrategy);
		Assert.Equal("3", Info._attackModeText.text);
		Assert.Equal("GAMEMSG_TXT152", Toast);
		Info.SwitchInfoMode();
		Info.SwitchInfoMode(); // the stat view slides the hero's picture in
		Assert.True(Info._statStatus.activeSelf);
		Assert.True(Info._playerImg[0].activeSelf);
		Assert.Equal(h._charHPSave.ToString("N1"), Info._totHP.text);
	}

	[Fact]
	public void All_hero_bonus_raises_every_hero_and_story_shows_the_hero() {
		using var p = new PlayScene().NewPlayer().Play();
		player h = Hero(0);
		float at = h._charAT, hp = h._charHPSave;
		D._playerTotalGold = 100;
		Tap("AllBonusHP"); // 100 + 0²
		Assert.Equal("ALL HERO'S HP IS UPGRADE", Message);
		Assert.Equal(1f, D._allbonusHp);
		Assert.Equal(hp + 1, h._charHPSave, 3);
		Tap("AllBonusAT"); // no gold left
		Assert.Equal("YOU NEED MORE GOLDS", Message);
		D._playerTotalGold = 101; // its own level 0: 100
		Tap("AllBonusAT");
		Assert.Equal(1, D._playerTotalGold);
		Assert.Equal(at + 0.1f, h._charAT, 3);
		Assert.Equal("LV 1", PlayScene.Obj("AllBonusAT").GetComponent<AllBonusStat>()._nowLV.text);

		Tap("Story3");
		CharacterStory story = PlayScene.Obj("CharacterStory").GetComponent<CharacterStory>();
		Assert.Equal("HERO_ANOLTA", story._name.text);
		Assert.Equal("STORY_ANOLTA", story._text.text);
	}
}
