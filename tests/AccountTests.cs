// The account jobs from the start: play, daily reward, language, coupon, mailbox, referral, quit, options.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AccountTests {
	/// <summary>
	/// Both are read at each use, so after another Boot or Play they give the objects that are
	/// current then.
	/// </summary>
	static StartGameMN S => PlayScene.Start;
	static GameData D => GameData.Instance;

	/// <summary>
	/// Console.Out is restored in finally, even when act throws; the tests below search the
	/// captured text for OpenURL lines.
	/// </summary>
	static string Printed(Action act) {
		TextWriter old = Console.Out;
		var sw = new StringWriter();
		Console.SetOut(sw);
		try { act(); } finally { Console.SetOut(old); }
		return sw.ToString();
	}

	[Fact]
	public void Start_asks_the_time_service_and_play_begins_on_a_new_day() {
		// Play returns with time at scale 1 and the first hero active. It also sets today's UTC
		// day as two digits ("07" on the 7th), _todayNumLog to 1 and one reward pending.
		using var p = new PlayScene().NewPlayer().Play();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(S._heroPlayers[0].gameObject.activeSelf);
		Assert.Equal(DateTime.UtcNow.Day.ToString("00"), D._todayLog);
		Assert.Equal(1, D._todayNumLog);
		Assert.Equal(1, D._dailyRewardHave);
		Assert.NotEqual(0, D._lastPlayTime);

		// With the time service down play begins all the same; no day is counted.
		using var q = new PlayScene().NewPlayer();
		// The server clock is a delegate, so a throwing lambda is enough to make each time request
		// fail.
		q.Server.Now = () => throw new TimeoutException("no time service");
		q.Play();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(S._heroPlayers[0].gameObject.activeSelf);
		Assert.Equal(0, D._todayNumLog);
	}

	[Fact]
	public void Start_resumes_the_saved_stage_and_pays_offline_gold() {
		using var p = new PlayScene().NewPlayer();
		D._gmSt._nowStage = 5;
		// This is 00:30 UTC today, shared with the server through the closure; 5430 s earlier is
		// 22:59:30 the day before.
		DateTime now = DateTime.UtcNow.Date.AddMinutes(30);
		p.Server.Now = () => now;
		Localization.Set("GAMEMSG_TXT203", "{0} {1}"); // the away time, the gold
		D._lastPlayTime = (int)(now - new DateTime(2000, 1, 1)).TotalSeconds - 5430; // away 1 h 30 min 30 s, since before midnight
		p.Play();
		Assert.Equal(5, D._gmSt._nowStage);
		Assert.True(D._gmSt._goldPopUp.activeSelf);
		// Untranslated keys print as themselves, so the units read GAMEMSG_TXT206 to 208. The gold
		// is 5430 × 13.125 = 71268.75, shown without the fraction and with a comma.
		Assert.Equal("[FF2121FF]1GAMEMSG_TXT206 30GAMEMSG_TXT207 30GAMEMSG_TXT208[-] [FFD800FF]71,268[-]", D._gmSt._goldPopUpText.text);
		// The gold is shown but not yet paid; closing the popup pays it.
		Assert.Equal(0, D._playerTotalGold);
		S.CloseGoldPopUp();
		Assert.Equal(71268, D._playerTotalGold); // 5430 s at 5 x 5 x 0.525 gold a second
		Assert.False(D._gmSt._goldPopUp.activeSelf);
		Assert.Contains("\"_playerTotalGold\":" + D._playerTotalGold, File.ReadAllText(D._serialData.path));
	}

	[Fact]
	public void Daily_reward_shows_the_day_and_pays_diamonds() {
		using var p = new PlayScene().NewPlayer().Play();
		// On day six, cover 5 goes off and cover 0 stays on; the reward is 2 diamonds, shown on
		// label 7.
		D._todayNumLog = 6;
		S.CheckDailyReward();
		Assert.True(S.DailyRewardObj.activeSelf);
		Assert.False(S._dailyRewardCoverList[5].activeSelf);
		Assert.True(S._dailyRewardCoverList[0].activeSelf);
		S.GetDiamond();
		Assert.Equal(2, D._playerTotalDiamond);
		Assert.Equal("2", D._uiMN._UILabelList[7].text);
		Assert.Equal(0, D._dailyRewardHave);
		Assert.False(S.DailyRewardObj.activeSelf);
	}

	[Fact]
	public void Language_follows_the_system_until_the_player_picks_one() {
		// The variable is cleared in finally so that later tests in the process do not boot in
		// Japanese.
		Environment.SetEnvironmentVariable("GAME_LANGUAGE", "Japanese");
		try {
			using var p = new PlayScene().Boot();
			Assert.Equal("Japanese", Localization.language);
			S.OpenLanguage();
			Assert.True(S._popUpLanguage.activeSelf);
			S.LanguagKorean();
			S.CloseLanguage();
			Assert.False(S._popUpLanguage.activeSelf);
			// Rebooting keeps the Korean pick over the system language.
			p.Boot();
			Assert.Equal("Korean", Localization.language);
		} finally {
			Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
		}
	}

	[Fact]
	public void Coupon_answers_each_server_code() {
		using var p = new PlayScene().NewPlayer();
		// Closing first makes _makePopUP speak for this code alone. If no popup appears once the
		// busy marker _makeING is off, the code was accepted and null is returned.
		string Use(string code) {
			S.ClosePopUP();
			S._couponInput.value = code;
			S.GetCoupon();
			p.RunUntil(() => S._makePopUP.activeSelf || !S._makeING.activeSelf);
			return S._makePopUP.activeSelf ? S._makeMSG.text : null;
		}
		Assert.Equal("GAMEMSG_TXT75", Use("W"));
		Assert.Equal("GAMEMSG_TXT75", Use("NOSUCHCODE"));
		// Only the first WELCOME pays (10 diamonds); the total stays at 10 through the rest.
		Assert.Null(Use("WELCOME"));
		Assert.Equal(10, D._playerTotalDiamond);
		Assert.Equal("GAMEMSG_TXT76", Use("WELCOME"));
		Assert.Equal("GAMEMSG_TXT77", Use("LAUNCH"));
		Assert.Equal("GAMEMSG_TXT78", Use("FIRST100"));
		Assert.Equal(10, D._playerTotalDiamond);
	}

	static RewardMsgPrefab[] Entries() =>
		Enumerable.Range(0, S._rewardMsgPool.childCount).Select(i => S._rewardMsgPool.GetChild(i).GetComponent<RewardMsgPrefab>()).ToArray();

	[Fact]
	public void Mailbox_entry_is_claimed_once_and_leaves_the_list() {
		using var p = new PlayScene().NewPlayer();
		// Load stops at the start screen; the test waits there until the mailbox holds three
		// entries.
		p.Load();
		Assert.True(p.RunUntil(() => S._startBTN.activeSelf && S._rewardMsgPool.childCount == 3));
		Assert.True(S._rewardNumber.activeSelf);
		RewardMsgPrefab gold = Entries().Single(e => e._label.text == "1000 GOLD");
		// The gold is paid at once, but the entry leaves only after the server answers; five more
		// frames check that it stays gone.
		gold.CallReward();
		Assert.Equal(1000, D._playerTotalGold);
		Assert.True(p.RunUntil(() => S._rewardMsgPool.childCount == 2 && !S._makeING.activeSelf));
		p.Frames(5);
		Assert.Equal(2, S._rewardMsgPool.childCount);
		Assert.DoesNotContain(Entries(), e => e._label.text == "1000 GOLD");
	}

	[Fact]
	public void Referral_refuses_unknown_names_and_rewards_a_good_one() {
		// Ben's scene uses Ann's server, so Ann is a known name.
		using var a = new PlayScene().NewPlayer("Ann");
		using var p = new PlayScene(a.Server).NewPlayer("Ben");
		void Name(string who) {
			S.ClosePopUP();
			S._reccomandInput.value = who;
			S.GetReccomand();
			Assert.True(p.RunUntil(() => S._makePopUP.activeSelf));
		}
		Name("Nobody");
		Assert.Equal("REC_MSG1", S._makeMSG.text);
		Assert.True(S._reccomendObj.activeSelf);
		Name("Ann");
		Assert.Equal("REC_MSG4", S._makeMSG.text);
		Assert.True(S._reccomendObjDone.activeSelf);
		Assert.Equal(10, D._playerTotalDiamond);
		Name("Ann");
		Assert.Equal("REC_MSG3", S._makeMSG.text);
	}

	[Fact]
	public void Quit_saves_the_game_and_ends_the_program() {
		using var p = new PlayScene().NewPlayer();
		D._playerTotalGold = 1234;
		S.CloseManagerGame();
		// The quit is seen as Host.QuitRequested, and the save file must already hold the 1234 set
		// above.
		Assert.True(Host.QuitRequested);
		Assert.Contains("\"_playerTotalGold\":1234", File.ReadAllText(D._serialData.path));
	}

	[Fact]
	public void Frame_option_app_review_and_facebook() {
		using var p = new PlayScene().NewPlayer();
		// The first call stores option 1 and caps the frame rate at 8; the second call lifts the
		// cap (-1) and shows OFF on the label.
		S.SetFrameWork();
		Assert.Equal(1, PlayerPrefs.GetInt("SetOption"));
		Assert.Equal(8, Application.targetFrameRate);
		S.SetFrameWork();
		Assert.Equal(-1, Application.targetFrameRate);
		Assert.Equal("[126AE4FF]OFF[-]", S._valueText.text);

		// The review popup pauses the game; answering it records UseAppReview and hides UI object
		// 4.
		S.PopUpAppReview();
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("OpenURL: https://play.google.com/", Printed(S.AppReview));
		Assert.Equal(1, PlayerPrefs.GetInt("UseAppReview"));
		Assert.False(D._uiMN._UIObjList[4].activeSelf);
		Assert.Contains("OpenURL: " + D._facebookMN._pageURL, Printed(S.Facebook));
	}
}
