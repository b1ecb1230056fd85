// The shop jobs from the start: diamonds for money (stops unpaid or refused), gold and orbs for diamonds, offer walls,
// idle banner, notices and the forced update, the install-link reward.
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so every test captures its own console output, which
/// the shop writes its server answers and opened links to.
/// </summary>
public class ShopTests : IDisposable {
	static GameData D => GameData.Instance;
	static PurchaseManager Shop => D._purchaseMN;
	/// <summary>
	/// The toast text is the label on the first child of UI object 2.
	/// </summary>
	static string Toast => D._uiMN._UIObjList[2].transform.GetChild(0).GetComponent<UILabel>().text;
	/// <summary>
	/// Items counts the children of both item parents, to show that a refused purchase adds no
	/// item.
	/// </summary>
	static int Items => D._itmeMN._itemParentAT.childCount + D._itmeMN._itemParentHP.childCount;

	readonly StringWriter console = new StringWriter();
	readonly TextWriter old = Console.Out;

	public ShopTests() { Console.SetOut(console); }

	public void Dispose() {
		Console.SetOut(old);
		// SimulatePaid and GAME_LANGUAGE are reset even when a test fails partway, so the next
		// test starts unpaid and with the default language.
		VoxelBusters.NativePlugins.Billing.SimulatePaid = false;
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
	}

	// A new player skips the tutorial and intro and plays.
	static PlayScene NewPlay() {
		// The tutorial and intro are skipped before Play here, unlike ShellTests, which skips them
		// after closing the notices.
		var p = new PlayScene().NewPlayer();
		Tap("SkipTotu");
		PlayScene.Send("IntroManager", "SkipIntro");
		return p.Play();
	}

	// ... and closes the first notice.
	static PlayScene Playing() {
		var p = NewPlay();
		Assert.True(p.RunUntil(() => PlayScene.Shown("_NoticePopUp")), "notice");
		Tap("CloseNotice");
		return p;
	}

	static void Tap(string button) => PlayScene.Send(button, "OnClick");

	[Fact]
	public void Diamond_purchase_stops_unpaid_and_at_the_servers_refusal_granting_nothing() {
		using var p = Playing();
		D._gmSt._menuMN.OpenDiaStoreMenu();
		Tap("PurchaseDIA3");
		Assert.True(Shop._diaPop.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Tap("DiaProcessing"); // the store answers unpaid
		Assert.Equal("GAMEMSG_TXT39", Toast);
		Assert.False(Shop._diaPop.activeSelf || Shop._purchaseBGObj.activeSelf);
		Assert.Equal(0f, Time.timeScale); // the store stays open
		int items = Items;
		// SimulatePaid is on only for the paid tap, so later store answers go back to unpaid.
		VoxelBusters.NativePlugins.Billing.SimulatePaid = true;
		Tap("PurchaseDIA5");
		Tap("DiaProcessing"); // paid: the receipt goes to the server, which refuses it
		VoxelBusters.NativePlugins.Billing.SimulatePaid = false;
		// The server's refusal reaches the console as {"result":2}; the two frames after it let
		// any grant show up before the checks.
		Assert.True(p.RunUntil(() => console.ToString().Contains("{\"result\":2}")), "validation answer");
		p.Frames(2);
		Assert.Equal(0, D._playerTotalDiamond);
		Assert.Equal(items, Items);
		Assert.NotEqual("GAMEMSG_TXT38", Toast);
	}

	[Fact]
	public void Diamonds_buy_gold_and_orbs_and_a_short_purse_opens_the_diamond_store() {
		using var p = Playing();
		// At stage 5 one diamond buys 5 × 10000 gold; the second purchase adds 104999 × 5 =
		// 524,995.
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
		// Label 7 shows diamonds: 20 − 1 − 10 = 9 after the two gold purchases.
		Assert.Equal("9", D._uiMN._UILabelList[7].text);
		D._gmSt._menuMN.CloseGoldStoreMenu();
		D._gmSt._menuMN.OpenOrbStoreMenu();
		Tap("PurchaseORB1");
		Tap("OrbProcessing");
		// The first orb pack costs one diamond, taking the purse from 9 to 8.
		Assert.Equal(10, D._playerTotalOrb);
		Assert.Equal("GAMEMSG_TXT44", Toast);
		Tap("PurchaseORB2"); // 10 diamonds, 8 left
		Tap("OrbProcessing");
		Assert.Equal("GAMEMSG_TXT42", Toast);
		Assert.Equal(8, D._playerTotalDiamond);
		Assert.Equal(10, D._playerTotalOrb);
		Assert.False(D._gmSt._menuMN._OrbStore.activeSelf);
		Assert.True(D._gmSt._menuMN._DiaStore.activeSelf);
	}

	[Fact]
	public void Offer_walls_show_points_and_trade_one_for_three_diamonds() {
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Korean"); // the NAS wall is for Korean devices
		using var p = Playing();
		D._gmSt._menuMN.OpenFreeStore();
		Assert.True(PlayScene.Shown("NasOfferWall"));
		Tap("TnkBuyDiamond"); // no points
		// Both walls start with no points, so the trade is refused and no diamonds are paid.
		Assert.Equal("Not enough point", Toast);
		Assert.Equal(0, D._playerTotalDiamond);
		Tap("TnkShowAdList"); // one offer completed on each wall shown
		Tap("TnkShowAdList");
		Tap("TnkBuyDiamond");
		// Two shown walls give two points; one trade spends a point for 3 diamonds, leaving "1".
		Assert.Equal(3, D._playerTotalDiamond);
		Assert.Equal("1", D._tnkAdMN._nowCoin.text);
		Assert.False(PlayScene.Start._makeING.activeSelf);
		Tap("TnkBuyDiamond");
		Tap("TnkShowMyPoint");
		Assert.Equal("0", D._tnkAdMN._nowCoin.text);

		Tap("OpenOfferWall");
		// The NAS wall's points come back asynchronously, so the test waits until the busy panel
		// closes.
		Assert.True(p.RunUntil(() => D._offerWallMN._nowCoin.text == "1" && !PlayScene.Start._makeING.activeSelf), "NAS points");
		Tap("Buy5diamonds");
		// After the two TNK trades the purse holds 6, so 9 means one more 3-diamond trade.
		Assert.True(p.RunUntil(() => D._playerTotalDiamond == 9 && !PlayScene.Start._makeING.activeSelf), "NAS diamonds");
		Assert.Equal("0", D._offerWallMN._nowCoin.text);
		Tap("Buy5diamonds");
		Assert.True(p.RunUntil(() => Toast == "Not enough point"), "NAS refusal");
		Assert.Equal(9, D._playerTotalDiamond);
	}

	[Fact]
	public void Idle_play_shows_the_banner_and_its_gold_bonus_until_the_next_touch() {
		using var p = Playing();
		// 1250 frames of 20 ms make 25 s; after the touch, 1200 frames (24 s) still leave the
		// bonus at 1.
		p.Frames(1250); // 25 s of play, then a touch starts the count again
		Host.SetMouseButton(0, true);
		p.Frames(1);
		Host.SetMouseButton(0, false);
		p.Frames(1200);
		Assert.Equal(1f, D._idleGoldBonus);
		// Up to 30 s of real time is allowed for the idle count to reach its limit and raise the
		// bonus to 1.2.
		Assert.True(p.RunUntil(() => D._idleGoldBonus == 1.2f, 30), "idle mode");
		Assert.True(D._admobMN._idleModeMSG.activeSelf);
		Host.SetMouseButton(0, true);
		p.Frames(1);
		Host.SetMouseButton(0, false);
		Assert.Equal(1f, D._idleGoldBonus);
		Assert.False(D._admobMN._idleModeMSG.activeSelf);
	}

	[Fact]
	public void Notices_hold_the_game_come_again_on_request_and_send_an_old_version_to_the_store() {
		using var p = NewPlay();
		Assert.True(p.RunUntil(() => PlayScene.Shown("_NoticePopUp")), "notice");
		Assert.Equal("Welcome! Heroes wait for you.", D._noticeMN._NoticeText.text);
		p.Frames(5);
		Assert.Equal(0f, Time.timeScale);
		Tap("CloseNotice");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(PlayScene.Shown("_NoticePopUp") || PlayScene.Shown("NoticeManager")); // the update notice is for this version
		// Closing the notice stores NoticeChk as 2.
		Assert.Equal(2, PlayerPrefs.GetInt("NoticeChk"));

		PlayScene.Start.GameVersion = "0.9"; // an older client
		D._gmSt._menuMN.OpenOption();
		Tap("ClikcNotice"); // every notice again
		Assert.True(p.RunUntil(() => PlayScene.Shown("_NoticePopUp")), "notice again");
		Tap("CloseNotice");
		Assert.True(PlayScene.Shown("NoticeManager"));
		Assert.Equal("A new version is out. Please update.", D._noticeMN._NoticePopUPUpdateText.text);
		// The update button writes the store link to the console and requests a quit.
		Tap("UpdateGame");
		Assert.True(p.RunUntil(() => Host.QuitRequested, 5), "quit");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details", console.ToString());
	}

	[Fact]
	public void Install_link_pays_one_diamond_once_and_opens_the_link() {
		using var p = Playing();
		D._gmSt._menuMN.OpenQuestMenu();
		LevelZeroLinkMN banner = PlayScene.Obj("LevelZeroLinkMN").GetComponent<LevelZeroLinkMN>();
		Assert.False(banner._doneChk.activeSelf);
		Tap("_bannerImg");
		Assert.True(p.RunUntil(() => D._playerTotalDiamond == 1), "install reward");
		Assert.True(banner._doneChk.activeSelf);
		// The opened link carries the server's address and this player's number.
		Assert.Contains("OpenURL: " + p.Server.Url + "/install/google/link/" + D._userNo, console.ToString());
		Tap("_bannerImg"); // claimed: no second request
		// The condition never holds, so frames run for one full second, giving a second request
		// time to pay before the count is checked.
		p.RunUntil(() => false, 1);
		Assert.Equal(1, D._playerTotalDiamond);
	}
}
