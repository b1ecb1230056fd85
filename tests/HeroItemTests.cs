// The hero and item jobs from the start: hero panel, all-hero bonus, stories, item boxes, the item list
// and detail, the blacksmith and the collection.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Every accessor here reads GameData.Instance when it is called, so it follows whichever scene is
/// current.
/// </summary>
public class HeroItemTests {
	static GameData D => GameData.Instance;
	static UIUnitInfo Info => D._uiUnitInfoMN;
	static ItemManager Items => D._itmeMN;
	static ItemSwordMN View => Items._itemSwordMN;
	static player Hero(int n) => PlayScene.Start._heroPlayers[n];
	/// <summary>
	/// Toast is the label under UI object 2, and Message is UI label 2. Tests read message keys
	/// through these two.
	/// </summary>
	static string Toast => D._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text;
	static string Message => D._uiMN._UILabelList[2].text;
	static void Tap(string name) => PlayScene.Send(name, "OnClick");
	/// <summary>
	/// Reads e_1.json from the scene's data directory, so an assert can check that an action was
	/// written to disk.
	/// </summary>
	static string Saved(PlayScene p) => File.ReadAllText(Path.Combine(p.DataDir, "e_1.json"));

	[Fact]
	public void Hero_is_unlocked_with_orbs_or_diamonds_and_gets_its_starter_items() {
		using var p = new PlayScene().NewPlayer().Play();
		Tap("Hero1Button");
		// Hero 1 is an orb hero, and its price label shows 100.
		Assert.True(Info._orbPurchase.activeSelf);
		Assert.Equal("100", Info._orbPurchaseTxt.text);
		Tap("_purchaseObj");
		Assert.True(Info._heroPopUp.activeSelf);
		// The purchase popup pauses the game with timeScale 0. Either outcome below closes it and
		// sets timeScale back to 1.
		Assert.Equal(0f, Time.timeScale);
		Tap("_heroBtnYes"); // no orbs: the shortfall only
		Assert.Equal("GAMEMSG_TXT55", Toast);
		Assert.False(Info._heroPopUp.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// After the refusal hero 1 stays unowned (_heroHaveChk[1] is 0) and its object stays
		// hidden.
		Assert.Equal(0, D._heroHaveChk[1]);
		Assert.False(Hero(1).gameObject.activeSelf);

		// 150 orbs minus the price of 100 leaves 50.
		D._playerTotalOrb = 150;
		Tap("_purchaseObj");
		Tap("_heroBtnYes");
		Assert.Equal(50, D._playerTotalOrb);
		Assert.Equal(1, D._heroHaveChk[1]);
		Assert.True(Hero(1).gameObject.activeSelf);
		Assert.Contains(Hero(1).gameObject, D._gmSt._playerList);
		Assert.Equal(31, Hero(1)._mySword._num); // starter items 30 and 92, worn
		Assert.Equal(93, Hero(1)._myArmor._num);
		// The first sword-list entry records owner 1, so the starter item is tied to the hero that
		// was bought.
		Assert.Equal(1, D._mySwordList[0]._myOwnerNum);
		Assert.Same(Hero(1), D._nowSelected);
		// The save's ownership array starts 1,1,0: heroes 0 and 1 owned, hero 2 not.
		Assert.Contains("\"_heroHaveChk\":[1,1,0", Saved(p));

		Tap("Hero4Button"); // a diamond hero
		Assert.True(Info._diaPurchase.activeSelf);
		// 49 diamonds is one short of the price of 50. Refused, and then 50 diamonds leaves 0.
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
		// SHADOL's starter staff is of its own kind: taken off, the game's equip check takes it back.
		ItemSwordItem staff = Hero(4)._mySword;
		Tap("_ATSlot");
		Tap("ITEM_STAFF_1(Clone)");
		Tap("_clearBTN");
		Assert.Null(Hero(4)._mySword);
		// Equip is pressed with the staff view still open.
		Tap("_equipBTN");
		Assert.Same(staff, Hero(4)._mySword);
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
		// 1000 minus the level-up cost of 2 is 998.
		Assert.Equal(998, D._playerTotalGold);
		Assert.Equal(2, h._charLV);
		Assert.Equal(2, D._heroLV[0]);
		Tap("_atBtn"); // 2*1 + 1² gold
		Tap("_hpBtn");
		// Attack and health training cost 3 each at level 1: 998 − 3 − 3 = 992.
		Assert.Equal(992, D._playerTotalGold);
		Assert.Equal(2, D._heroAttackLV[0]);
		Assert.Equal(2, D._heroHelathLV[0]);
		Assert.Equal("LV 2", Info._attackLV.text);
		Assert.Equal("6", Info._attackLVCost.text);
		Assert.Contains("\"_heroLV\":[2,", Saved(p));
		Tap("Hero0LV"); // the button's own level-up: 10 gold per level
		Assert.Equal("HERO'S LV IS UPGRADE", Message);
		// 992 − 972 = 20 gold, that is 10 gold times level 2.
		Assert.Equal(972, D._playerTotalGold);
		Assert.Equal(3, h._charLV);

		// One tap moves the target strategy to DodgeFirst, shown as "1". Three taps on attack mode
		// reach bossFirst, shown as "3", with its own toast.
		Tap("SetPlayerMoveMode");
		Assert.Equal(player.TargetStrategy.DodgeFirst, h._targetStretegy);
		Assert.Equal("1", Info._moveModeText.text);
		for (int i = 0; i < 3; i++) Tap("SetPlayerAttackMode");
		Assert.Equal(player.AttackStrategy.bossFirst, h._attackStrategy);
		Assert.Equal("3", Info._attackModeText.text);
		Assert.Equal("GAMEMSG_TXT152", Toast);
		Tap("SwitchInfoMode");
		Tap("SwitchInfoMode"); // the stat view slides the hero's picture in
		Assert.True(Info._statStatus.activeSelf);
		Assert.True(Info._playerImg[0].activeSelf);
		// The stat view shows the saved HP formatted to one decimal (N1).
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
		// Spending the 100 gold raises the all-hero HP bonus to 1, and hero 0's saved HP goes up
		// by exactly that amount.
		Assert.Equal(hp + 1, h._charHPSave, 3);
		Tap("AllBonusAT"); // no gold left
		Assert.Equal("YOU NEED MORE GOLDS", Message);
		D._playerTotalGold = 101; // its own level 0: 100
		Tap("AllBonusAT");
		Assert.Equal(1, D._playerTotalGold);
		// 101 − 100 leaves 1 gold, and the first attack bonus level adds 0.1 to the hero's attack.
		Assert.Equal(at + 0.1f, h._charAT, 3);
		Assert.Equal("LV 1", PlayScene.Obj("AllBonusAT").GetComponent<AllBonusStat>()._nowLV.text);

		// Story3 fills the story panel with hero 3's name key and story key.
		Tap("Story3");
		CharacterStory story = PlayScene.Obj("CharacterStory").GetComponent<CharacterStory>();
		Assert.Equal("HERO_ANOLTA", story._name.text);
		Assert.Equal("STORY_ANOLTA", story._text.text);
	}

	[Fact]
	public void Item_box_takes_orbs_or_diamonds_and_gives_an_item_after_opening() {
		using var p = new PlayScene().NewPlayer().Play();
		OpenItemBox box = D._uiMN._itemPopUp;
		Tap("OpenOrbStore");
		Tap("OpenItemBox10");
		Assert.True(box.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("UI_MENT_2", box._mainText.text);
		Tap("_yesBtn"); // no orbs
		Assert.Equal("GAMEMSG_TXT36", Toast);
		Assert.True(box._yesBtn.activeSelf);
		// 15 orbs minus the box price of 10 leaves 5. The first opening animation starts and the
		// yes button hides.
		D._playerTotalOrb = 15;
		Tap("_yesBtn");
		Assert.Equal(5, D._playerTotalOrb);
		Assert.True(box._openBoxList[0].activeSelf);
		Assert.False(box._yesBtn.activeSelf);
		// The popup closes by itself once the box has opened, and 5 is the RunUntil limit for that
		// wait.
		Assert.True(p.RunUntil(() => !box.gameObject.activeSelf, 5), "box opens");
		ItemSwordItem item = Items._itemParentAT.GetChild(0).GetComponent<ItemSwordItem>();
		Assert.InRange(item._grade, 1, 2);
		Assert.NotEqual(99, item._equipType);
		Assert.Equal(1, D._totSwordNum);
		// _itemRewardChk is indexed by item number minus one, and 1 marks the item as got but its
		// reward not yet claimed.
		Assert.Equal(1, D._itemRewardChk[item._num - 1]);
		Assert.Equal(1f, Time.timeScale);
		// The state returns to the shop after the box, with time running again.
		Assert.Equal((int)UINowState.shop, D._uiMN._uiState);
		Assert.Contains("\"_totSwordNum\":1,", Saved(p));

		Tap("OpenItemBox1000"); // 70 diamonds
		Tap("_yesBtn");
		Assert.Equal("GAMEMSG_TXT64", Toast);
		// The no button closes the popup and restores timeScale.
		Tap("_noBtn");
		Assert.False(box.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		D._totSwordNum = 50; // full: the popup closes on the weapon list
		Tap("OpenItemBox50");
		Tap("_yesBtn");
		Assert.Equal("GAMEMSG_TXT37", Toast);
		Assert.False(box.gameObject.activeSelf);
		Assert.True(D._gmSt._menuMN._ItemMenu.activeSelf);
		Assert.Equal(4, D._uiMN._uiState);
		// The full list blocks the box before any charge, so the orbs stay at 5.
		Assert.Equal(5, D._playerTotalOrb);
	}

	[Fact]
	public void Item_is_shown_equipped_upgraded_unequipped_and_sold() {
		using var p = new PlayScene().NewPlayer().Play();
		player h = Hero(0);
		// The second argument is the owner number. 99999 is the value an unworn item holds, as the
		// unequip further down checks.
		Items.RewardItem(12, 99999); // grade 3 sword, cost 800
		Items.RewardItem(30, 99999); // a bow
		Items.RewardItem(90, 99999); // grade 1 armor
		Tap("_ATSlot");
		// The weapon list counts 2: the sword and the bow. The armor lives in its own list.
		Assert.Equal("2", Items._itemNumber.text);
		// Catalogue index 12 becomes item number 13, which the slot's _num shows after equipping.
		Tap("ITEM_SWORD_13(Clone)");
		ItemSwordItem sword = View._itemMN;
		Assert.Equal("ITEM_SWORD_13", View._name.text);
		Assert.True(View._equipBTN.activeSelf);
		Assert.Equal("800", View._lvCost.text);
		float at = h._charAT;
		Tap("_equipBTN");
		Assert.Same(sword, h._mySword);
		Assert.True(h._charAT > at);
		// Equipping also writes the wearer's name onto the sword's label.
		Assert.Equal("DARKMIRROR", sword.transform.GetChild(2).GetChild(1).GetComponent<UILabel>().text);
		Assert.Equal(13, View._ATSlot._num);
		Assert.True(View._ATSlot._itemList[12].activeSelf);
		// A grade 3 item lights star index 2 on the slot.
		Assert.True(View._ATSlot._starList[2].activeSelf);
		Assert.Equal(0, D._mySwordList[0]._myOwnerNum);
		Assert.True(View._clearBTN.activeSelf);

		Tap("_lvBtn"); // no gold
		Assert.Equal("GAMEMSG_TXT58", Toast);
		Assert.Equal(1, sword._lv);
		D._playerTotalGold = 1000;
		Tap("_lvBtn");
		// 1000 − 800 = 200 gold. The cost then becomes 800 × 2² = 3200, the attack becomes 3.3,
		// and the list entry gets level 2.
		Assert.Equal(200, D._playerTotalGold);
		Assert.Equal(2, sword._lv);
		Assert.Equal(3200, sword._costValue); // 800 * 2²
		Assert.Equal(3.3f, sword._at, 4);
		Assert.Equal(2, D._mySwordList[0]._lv);
		// The hero's bonus attack equals the worn item's _at.
		Assert.Equal(sword._at, h._bonusAT);
		Assert.Contains("\"_lv\":2", Saved(p));

		Tap("ITEM_BOW_1(Clone)"); // a bow does not fit a sword hero
		Tap("_equipBTN");
		Assert.Equal("GAMEMSG_TXT26", D._uiMN._messageBox.transform.GetChild(0).GetComponent<UILabel>().text);
		Assert.Same(sword, h._mySword);

		Tap("ITEM_SWORD_13(Clone)");
		Tap("_clearBTN");
		Assert.Null(h._mySword);
		Assert.Null(sword._myOwer);
		// Unequipping clears both links and sets the list entry's owner back to 99999.
		Assert.Equal(99999, D._mySwordList[0]._myOwnerNum);
		Assert.Equal(0, h._bonusAT);
		Assert.False(View._ATSlot._itemList[12].activeSelf);
		Assert.False(View._ATSlot._starList[0].activeSelf); // an empty slot shows no stars

		Tap("_sellBTN");
		Assert.Equal(6, D._uiMN._uiState);
		Assert.Equal("UI_MENT_1", Items._popUpSellText.text);
		Tap("SellItem"); // 3200 * (2-1) * 0.5
		// 3200 × (2 − 1) × 0.5 = 1600, and 200 + 1600 = 1800.
		Assert.Equal(1800, D._playerTotalGold);
		Assert.False(Items._popUpSellObj.activeSelf);
		Assert.Equal(1, D._totSwordNum);
		Assert.Single(D._mySwordList);
		Assert.Equal(30, D._mySwordList[0]._num);
		// Only the bow (number 30) is left, and it moves to order 0.
		Assert.Equal(0, Items._itemParentAT.GetChild(0).GetComponent<ItemSwordItem>()._order);

		Tap("ArmorItemButton");
		Assert.True(Items._itemParentHP.parent.gameObject.activeSelf);
		// The armor button switches the item view to type 1. Index 90 equips as item number 91.
		Assert.Equal(1, View._type);
		Tap("ITEM_ARMOR_1(Clone)");
		float hp = h._charHPSave;
		Tap("_equipBTN");
		Assert.True(h._charHPSave > hp);
		Assert.Equal(91, View._HPSlot._num);
	}

	[Fact]
	public void Reloaded_item_keeps_its_price_and_at_the_cap_is_absorbed_into_its_wearer() {
		using var p = new PlayScene().NewPlayer().Play();
		// Owner 0 makes hero 0 the wearer.
		Items.RewardItem(0, 0); // grade 1 sword, cost 100, worn by hero 0
		D._playerTotalGold = 10000000;
		Tap("_ATSlot");
		for (int i = 0; i < 3; i++) Tap("_lvBtn");
		// Three level-ups take it from level 1 to 4: 100 × 4² = 1600.
		Assert.Equal(1600, View._itemMN._costValue);

		p.Load(); // the next start
		// After the reload, play resumes from the start button before the item is checked again.
		Assert.True(p.RunUntil(() => PlayScene.Start._startBTN.activeSelf));
		p.Play();
		player h = Hero(0);
		Assert.Equal(4, h._mySword._lv);
		Assert.Equal(1600, h._mySword._costValue); // 100 * 4², not the catalogue's 100
		Tap("_ATSlot");
		// The cost label uses a thousands separator.
		Assert.Equal("1,600", View._lvCost.text);
		long gold = D._playerTotalGold;
		Tap("_lvBtn");
		Assert.Equal(gold - 1600, D._playerTotalGold);
		while (h._mySword._lv < 30) Tap("_lvBtn");
		Assert.True(View._maxItems.activeInHierarchy); // grade 1 at the cap: absorb instead
		Assert.False(View._lvItems.activeSelf);

		Tap("AbsorbBTN");
		Assert.Equal(7, D._uiMN._uiState);
		Assert.Equal("GAMEMSG_TXT33", Items._popUpAbsorbText.text);
		// No orbs, so the absorb is refused with GAMEMSG_TXT31 and the sword stays worn.
		Tap("ItemAbsorb"); // no orbs
		Assert.Equal("GAMEMSG_TXT31", Toast);
		Assert.Same(View._itemMN, h._mySword);
		D._playerTotalOrb = 150;
		// The sword is selected again before the second absorb.
		Tap("ITEM_SWORD_1(Clone)");
		float at = h._mySword._at;
		Tap("AbsorbBTN");
		Tap("ItemAbsorb"); // 100 * 1.2 orbs
		Assert.Equal("GAMEMSG_TXT28", Toast);
		Assert.Equal(30, D._playerTotalOrb);
		// 150 − 120 = 30 orbs. Three quarters of the item's attack goes into _heroAddAT for hero
		// 0.
		Assert.Equal(at * 0.75f, D._heroAddAT[0], 4);
		Assert.Null(h._mySword);
		// The item is gone from the hero, the count, the list, the view and the save.
		Assert.Equal(0, D._totSwordNum);
		Assert.Empty(D._mySwordList);
		Assert.Equal(0, Items._itemParentAT.childCount);
		Assert.Contains("\"_mySwordList\":[]", Saved(p));
	}

	[Fact]
	public void Blacksmith_rerolls_a_level_30_item_for_orbs_or_a_free_try() {
		using var p = new PlayScene().NewPlayer().Play();
		BlackSmithMN smith = PlayScene.Obj("BlackSmithMN").GetComponent<BlackSmithMN>();
		Items.RewardItem(12, 99999); // grade 3 sword, cost 800, a hidden crit stat up to 0.08
		Items.RewardItem(0, 99999); // grade 1: never listed
		D._playerTotalGold = 100000000;
		Tap("_ATSlot");
		Tap("ITEM_SWORD_13(Clone)");
		ItemSwordItem sword = View._itemMN;
		while (sword._lv < 30) Tap("_lvBtn");
		// At level 30 the hidden crit stat lies in 0.01 to 0.08.
		Assert.InRange(sword._addCR, 0.01f, 0.08f);

		Tap("ResetItemAbility");
		Assert.True(smith._itemView.activeSelf);
		Assert.False(smith._noItemMessage.gameObject.activeSelf);
		// One frame lets the pool fill. Only the level 30 sword is listed, as a clone of its list
		// object.
		p.Frames(1);
		Assert.Equal(1, smith._itemPool.childCount);
		Tap("ITEM_SWORD_13(Clone)(Clone)");
		Assert.True(smith._topMenu.activeSelf);
		Assert.Same(sword, smith._resetItemMN);
		Assert.Equal("2400", smith._valueForReset.text); // 800 * 3 orbs
		Assert.True(smith._iconForOrb.activeSelf);
		// No free tries, so the re-roll must be paid in orbs.
		D._freeResetNumber = 0;
		Tap("ProcessResetStat"); // no orbs
		Assert.Equal("GAMEMSG_TXT36", Toast);
		// A refused re-roll does not open the process popup.
		Assert.False(smith._resetPopUp.activeSelf);

		// Exactly the price of 2400, so nothing is left.
		D._playerTotalOrb = 2400;
		long before = sword._costValue;
		Tap("ProcessResetStat");
		Assert.Equal(0, D._playerTotalOrb);
		Assert.True(smith._resetPopUp.activeSelf);
		Assert.Equal(1, D._resetItemNumber);
		// The first re-roll counts once and marks the reset tutorial.
		Assert.Equal(1, D._tutorialChkForReset[0]);
		Assert.InRange(sword._addCR, 0.01f, 0.08f);
		Assert.Equal(sword._addCR, D._mySwordList[0]._addCR);
		Assert.True(p.RunUntil(() => smith._resetDonePopUp.activeSelf));
		bool better = sword._costValue > before; // a worse roll gives a fifth back
		// A fifth of 2400 is 480.
		Assert.Equal(better ? 0 : 480, D._playerTotalOrb);
		Assert.Equal(better ? "GAMEMSG_TXT219" : "GAMEMSG_TXT220", smith._resetProcessTxt.text);
		Assert.Contains("\"_resetItemNumber\":1,", Saved(p));
		Tap("ResetDone");
		Assert.False(smith._resetPopUp.activeSelf);
		// After ResetDone the smith keeps the item's new cost.
		Assert.Equal(sword._costValue, smith._resetCostSave);

		D._freeResetNumber = 1;
		long orbs = D._playerTotalOrb;
		Tap("ProcessResetStat");
		// A free try uses up the one free count and charges no orbs.
		Assert.Equal(0, D._freeResetNumber);
		Assert.Equal(orbs, D._playerTotalOrb);
		Assert.True(p.RunUntil(() => smith._resetDonePopUp.activeSelf));
		Assert.Equal("GAMEMSG_TXT219", smith._resetProcessTxt.text);
		// The test expects GAMEMSG_TXT219 and no orb refund for a free try.
		Assert.Equal(orbs, D._playerTotalOrb);

		Tap("ResetDone");
		Tap("CloseItemView");
		Tap("ITEM_SWORD_13(Clone)"); // sold: nothing left to re-roll
		Tap("_sellBTN");
		Tap("SellItem");
		Tap("ResetItemAbility");
		Assert.True(smith._noItemMessage.gameObject.activeSelf);
	}

	[Fact]
	public void Collection_pays_a_diamond_once_for_each_item_got() {
		using var p = new PlayScene().NewPlayer().Play();
		ItemSlotMN slot = Items._itemSlotList[0];
		// Slot 0 belongs to the first sword.
		Assert.Equal("ITEM_SWORD_1", slot._title.text);
		Assert.True(slot._btnClose.activeSelf); // not got yet: the reward is locked
		Assert.Equal("GAMEMSG_TXT23", Items._itemSlotList[97]._hiddenDescription.text); // a hidden MF stat
		Assert.Equal("GAMEMSG_TXT22", Items._itemSlotList[108]._hiddenDescription.text); // ... and DF last
		// Getting the item unlocks its reward button.
		Items.RewardItem(0, 99999);
		Assert.False(slot._btnClose.activeSelf);
		Assert.True(slot._btnObj.activeSelf);

		Tap("_ATSlot");
		Tap("OpenCollection");
		Tap("GetDiareward1");
		// One diamond is paid and shown on UI label 7. The check for item 0 moves from 1 (got) to
		// 2 (claimed), which hides the button.
		Assert.Equal(1, D._playerTotalDiamond);
		Assert.Equal("1", D._uiMN._UILabelList[7].text);
		Assert.Equal("GAMEMSG_TXT8", Toast);
		Assert.Equal(2, D._itemRewardChk[0]);
		Assert.False(slot._btnObj.activeSelf);

		p.Load(); // claimed stays claimed
		Assert.True(p.RunUntil(() => PlayScene.Start._startBTN.activeSelf));
		Assert.False(Items._itemSlotList[0]._btnObj.activeSelf);
		Assert.True(Items._itemSlotList[1]._btnObj.activeSelf);
	}
}
