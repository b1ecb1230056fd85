// The shop jobs from the start: diamonds for money (stops unpaid or refused), gold and orbs for diamonds, offer walls,
// idle banner, notices and the forced update, the install-link reward.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests {
	static GameData D => GameData.Instance;
	static PurchaseManager Shop => D._purchaseMN;
	static string Toast => D._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text;
	static int Items => D._itmeMN._itemParentAT.childCount + D._itmeMN._itemParentHP.childCount;

	// A new player skips the tutorial and intro and plays, with the console captured.
	static PlayScene NewPlay(StringWriter console) {
		Console.SetOut(console);
		var p = new PlayScene().NewPlayer();
		Tap("SkipTotu");
		PlayScene.Send("IntroManager", "SkipIntro");
		return p.Play();
	}

	// ... and past the first notice.
	static PlayScene Playing(StringWriter console) {
		var p = NewPlay(console);
		Assert.True(p.RunUntil(() => PlayScene.Shown("_NoticePopUp")), "notice");
		PlayScene.Send("CloseNotice", "OnClick");
		return p;
	}

	static void Tap(string button) => PlayScene.Send(button, "OnClick");

	[Fact]
	public void Diamond_purchase_stops_unpaid_and_at_the_servers_refusal_granting_nothing() {
		var console = new StringWriter();
		TextWriter old = Console.Out;
		try {
			using var p = Playing(console);
			D._gmSt._menuMN.OpenDiaStoreMenu();
			Tap("PurchaseDIA3");
			Assert.True(Shop._diaPop.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			Tap("DiaProcessing"); // the store answers unpaid
			Assert.Equal("GAMEMSG_TXT39", Toast);
			Assert.False(Shop._diaPop.activeSelf || Shop._purchaseBGObj.activeSelf);
			Assert.Equal(0f, Time.timeScale); // the store stays open
			int items = Items;
			VoxelBusters.NativePlugins.Billing.SimulatePaid = true;
			try {
				Tap("PurchaseDIA5");
				Tap("DiaProcessing"); // paid: the receipt goes to the server, which refuses it
				Assert.True(p.RunUntil(() => console.ToString().Contains("{\"result\":2}")), "validation answer");
				p.Frames(2);
			} finally { VoxelBusters.NativePlugins.Billing.SimulatePaid = false; }
			Assert.Equal(0, D._playerTotalDiamond);
			Assert.Equal(items, Items);
			Assert.NotEqual("GAMEMSG_TXT38", Toast);
		} finally { Console.SetOut(old); }
	}

	[Fact]
	public void Diamonds_buy_gold_and_orbs_and_a_short_purse_opens_the_diamond_store() {
		TextWriter old = Console.Out;
		try {
			using var p = Playing(new StringWriter());
			D._playerTotalDiamond = 20;
			D._gmSt._nowStage = 5;
			D._gmSt._menuMN.OpenGoldStoreMenu();
			long gold = D._playerTotalGold;
			Tap("PurchaseGOLD1");
			Tap("GoldProcessing");
			Assert.Equal(gold + 50000, D._playerTotalGold); // 1 diamond: 10000 a stage
			Tap("PurchaseGOLD2");
			Tap("GoldProcessing");
			Assert.Equal(gold + 50000 + 104999 * 5, D._playerTotalGold); // 10 diamonds: 5% more
			Assert.Equal("9", D._uiMN._UILabelList[7].text);
			D._gmSt._menuMN.CloseGoldStoreMenu();
			D._gmSt._menuMN.OpenOrbStoreMenu();
			Tap("PurchaseORB1");
			Tap("OrbProcessing");
			Assert.Equal(10, D._playerTotalOrb);
			Assert.Equal("GAMEMSG_TXT44", Toast);
			Tap("PurchaseORB2"); // 10 diamonds, 8 left
			Tap("OrbProcessing");
			Assert.Equal("GAMEMSG_TXT42", Toast);
			Assert.Equal(8, D._playerTotalDiamond);
			Assert.Equal(10, D._playerTotalOrb);
			Assert.False(D._gmSt._menuMN._OrbStore.activeSelf);
			Assert.True(D._gmSt._menuMN._DiaStore.activeSelf);
		} finally { Console.SetOut(old); }
	}

	[Fact]
	public void Offer_walls_show_points_and_trade_one_for_three_diamonds() {
		TextWriter old = Console.Out;
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Korean"); // the NAS wall is for Korean devices
		try {
			using var p = Playing(new StringWriter());
			D._gmSt._menuMN.OpenFreeStore();
			Assert.True(PlayScene.Shown("NasOfferWall"));
			Tap("TnkBuyDiamond"); // no points
			Assert.Equal("Not enough point", Toast);
			Assert.Equal(0, D._playerTotalDiamond);
			TnkAd.Plugin.AddPoints(2);
			Tap("TnkBuyDiamond");
			Assert.Equal(3, D._playerTotalDiamond);
			Assert.Equal("1", D._tnkAdMN._nowCoin.text);
			Assert.False(PlayScene.Start._makeING.activeSelf);
			Tap("TnkBuyDiamond");
			Tap("TnkShowMyPoint");
			Assert.Equal("0", D._tnkAdMN._nowCoin.text);

			Nas.Plugin.AddPoints(1);
			Tap("Buy5diamonds");
			Assert.True(p.RunUntil(() => D._playerTotalDiamond == 9 && !PlayScene.Start._makeING.activeSelf), "NAS diamonds");
			Assert.Equal("0", D._offerWallMN._nowCoin.text);
			Tap("Buy5diamonds");
			Assert.True(p.RunUntil(() => Toast == "Not enough point"), "NAS refusal");
			Assert.Equal(9, D._playerTotalDiamond);
		} finally {
			Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
			Console.SetOut(old);
		}
	}

	[Fact]
	public void Idle_play_shows_the_banner_and_its_gold_bonus_until_the_next_touch() {
		TextWriter old = Console.Out;
		try {
			using var p = Playing(new StringWriter());
			p.Frames(1250); // 25 s of play, then a touch starts the count again
			Host.SetMouseButton(0, true);
			p.Frames(1);
			Host.SetMouseButton(0, false);
			p.Frames(1200); // 24 s
			Assert.Equal(1f, D._idleGoldBonus);
			Assert.True(p.RunUntil(() => D._idleGoldBonus == 1.2f, 30), "idle mode");
			Assert.True(D._admobMN._idleModeMSG.activeSelf);
			Host.SetMouseButton(0, true);
			p.Frames(1);
			Host.SetMouseButton(0, false);
			Assert.Equal(1f, D._idleGoldBonus);
			Assert.False(D._admobMN._idleModeMSG.activeSelf);
		} finally { Console.SetOut(old); }
	}

	[Fact]
	public void Notices_show_until_closed_again_on_request_and_an_old_version_is_sent_to_the_store() {
		var console = new StringWriter();
		TextWriter old = Console.Out;
		try {
			using var p = NewPlay(console);
			Assert.True(p.RunUntil(() => PlayScene.Shown("_NoticePopUp")), "notice");
			Assert.Equal("Welcome! Heroes wait for you.", D._noticeMN._NoticeText.text);
			p.Frames(5);
			Assert.Equal(0f, Time.timeScale);
			Tap("CloseNotice");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(PlayScene.Shown("_NoticePopUp") || PlayScene.Shown("NoticeManager")); // the update notice is for this version
			Assert.Equal(2, PlayerPrefs.GetInt("NoticeChk"));

			PlayScene.Start.GameVersion = "0.9"; // an older client
			D._gmSt._menuMN.OpenOption();
			Tap("ClikcNotice"); // every notice again
			Assert.True(p.RunUntil(() => PlayScene.Shown("_NoticePopUp")), "notice again");
			Tap("CloseNotice");
			Assert.True(PlayScene.Shown("NoticeManager"));
			Assert.Equal("A new version is out. Please update.", D._noticeMN._NoticePopUPUpdateText.text);
			Tap("UpdateGame");
			Assert.True(p.RunUntil(() => Host.QuitRequested, 5), "quit");
			Assert.Contains("OpenURL: https://play.google.com/store/apps/details", console.ToString());
		} finally { Console.SetOut(old); }
	}

	[Fact]
	public void Install_link_pays_one_diamond_once_and_opens_the_link() {
		var console = new StringWriter();
		TextWriter old = Console.Out;
		try {
			using var p = Playing(console);
			D._gmSt._menuMN.OpenQuestMenu();
			LevelZeroLinkMN banner = PlayScene.Obj("LevelZeroLinkMN").GetComponent<LevelZeroLinkMN>();
			Assert.False(banner._doneChk.activeSelf);
			Tap("_bannerImg");
			Assert.True(p.RunUntil(() => D._playerTotalDiamond == 1), "install reward");
			Assert.True(banner._doneChk.activeSelf);
			Assert.Contains("OpenURL: " + p.Server.Url + "/install/google/link/" + D._userNo, console.ToString());
			Tap("_bannerImg"); // claimed: no second request
			p.RunUntil(() => false, 1);
			Assert.Equal(1, D._playerTotalDiamond);
		} finally { Console.SetOut(old); }
	}
}
