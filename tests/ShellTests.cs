// Guidance and shell: intro and tutorial pages, goal rewards, menus, back key, sound, the debug injector and the
// editor helpers left in the scene.
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test owns its PlayScene through a using declaration, so Host is reset, the scene's own
/// server stopped and its data folder deleted when the test method returns.
/// </summary>
public class ShellTests {
	/// <summary>
	/// D reads GameData.Instance on every use, so after p.Load() has cleared the static instance it
	/// reaches the new GameData rather than the old one.
	/// </summary>
	static GameData D => GameData.Instance;

	// A frame of `seconds` real time, then one more (the pages change on the frame after the limit).
	static void Wait(float seconds) { Host.Step(seconds); Host.Step(0.02f); }

	/// <summary>
	/// The index of the first active page, or -1 when none is active, so an assertion of 0 also
	/// proves the intro page is showing.
	/// </summary>
	static int Page(System.Collections.Generic.List<GameObject> pages) => pages.FindIndex(o => o.activeSelf);

	/// <summary>
	/// PlayScene.Obj prefers an active object of that name and throws when no object has the name
	/// at all.
	/// </summary>
	static T Get<T>(string name) where T : Component => PlayScene.Obj(name).GetComponent<T>();

	// A new player in play with the server's notices read and closed; the tutorial and intro skipped unless asked.
	static PlayScene Playing(bool skipPages = true, PlayScene p = null) {
		// Passing a PlayScene reuses its data folder and server, as the editor-helper test does
		// after its own Load.
		p = (p ?? new PlayScene()).NewPlayer().Play();
		NoticeManager n = Get<NoticeManager>("NoticeManager");
		// The loop closes one notice per frame until _use clears, so it copes with however many
		// notices the server sends.
		Assert.True(p.RunUntil(() => n._use));
		while (n._use) { PlayScene.Send("CloseNotice", "OnClick"); p.Frames(1); }
		// With skipPages false the tutorial and intro stay up for the tutorial test to page
		// through.
		if (skipPages) {
			PlayScene.Send("SkipTotu", "OnClick");
			PlayScene.Send("IntroManager", "SkipIntro");
		}
		return p;
	}

	[Fact]
	public void Intro_pages_turn_in_real_time_while_paused_and_skipping_is_remembered() {
		using var p = new PlayScene().Load();
		IntroManager intro = Get<IntroManager>("IntroManager");
		// One frame lets the intro show its first page; until it is closed, Time.timeScale stays
		// at 0.
		p.Frames(1);
		Assert.True(intro._introObj.activeSelf);
		Assert.Equal(0, Page(intro._imgList));
		Assert.False(intro._closeImg.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// Each Wait steps `seconds` and then 0.02 s more: 19.02 s still shows page 0 and 21.04 s
		// shows page 1, so the first page's limit falls between the two.
		Wait(19);
		Assert.Equal(0, Page(intro._imgList));
		Wait(2);
		Assert.Equal(1, Page(intro._imgList));
		Wait(11);
		Assert.Equal(2, Page(intro._imgList));
		Assert.False(intro._closeImg.activeSelf);
		Wait(11);
		// The close image appears only after the third page has had its time, about 22 s after
		// page 2 began.
		Assert.True(intro._closeImg.activeSelf);
		PlayScene.Send("_closeImg", "OnClick");
		Assert.False(intro._introObj.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("IntroChk"));
		// Load keeps PlayerPrefs and builds a new GameData, so IntroChk set to 1 keeps the intro
		// closed on the next start.
		p.Load().Frames(1);
		Assert.False(Get<IntroManager>("IntroManager")._introObj.activeSelf);
	}

	[Fact]
	public void Tutorial_holds_time_marks_goal_0_saved_and_ends_after_the_last_page() {
		using var p = Playing(false);
		TutorialMN totu = Get<TutorialMN>("TutorialMN");
		// Two frames let the tutorial page appear after the notices have closed.
		p.Frames(2);
		Assert.True(totu._totuObj.activeSelf);
		Assert.Equal(0f, Time.timeScale); // play has started and the notice is closed: the page holds the game
		PlayScene.Send("NextTotu", "OnClick");
		Assert.Equal(1, Page(totu._totuList));
		Assert.Equal(1, D._tutorialChk[0]);
		// The first page marks goal 0 and writes the save file at once, before any frame, so the
		// JSON on disk already holds the 1.
		Assert.Contains("\"_tutorialChk\":[1,", File.ReadAllText(D._serialData.path));
		// The loop starts at 1 because one page has already been turned; the tap on the last page
		// closes the tutorial.
		for (int i = 1; i < totu._totuList.Count; i++) PlayScene.Send("NextTotu", "OnClick");
		Assert.False(totu._totuObj.activeSelf);
		// Time resumes only on a later frame, not on the closing tap itself.
		p.Frames(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Toturial"));
		p.Load().Frames(1);
		Assert.False(Get<TutorialMN>("TutorialMN")._totuObj.activeSelf);
	}

	[Fact]
	public void Goal_rewards_pay_once_when_reached_and_hide_their_row() {
		using var p = Playing();
		PlayScene.Send("OpenQuestMenu", "OnClick");
		p.Frames(2);
		TutorialClearBTN goal0 = Get<TutorialClearBTN>("Goal0");
		// Goal 0 is not reached yet: a message, nothing paid, still claimable later.
		PlayScene.Send("Goal0", "OnClick");
		Assert.Equal("GAMEMSG_TXT53", D._uiMN._messageText.text);
		Assert.Empty(D._mySwordList);
		// The tutorial's first page reaches it: one weapon, saved; the row hides and a second tap pays nothing.
		D._tutorialChk[0] = 1;
		p.Frames(1);
		Assert.False(goal0._notBtn.activeSelf);
		PlayScene.Send("Goal0", "OnClick");
		PlayScene.Send("Goal0", "OnClick");
		Assert.Equal("GAMEMSG_TXT52", D._uiMN._messageText.text);
		Assert.Single(D._mySwordList);
		// The value 2 marks goal 0 as claimed, which is why the second tap paid nothing and the
		// row hides on the next frame.
		Assert.Equal(2, D._tutorialChk[0]);
		p.Frames(1);
		Assert.False(goal0.gameObject.activeSelf);
		// Goals 17 and up read the blacksmith list: goal 20 is its slot 3, 10 diamonds; goal 4 pays 1,000 gold.
		long dia = D._playerTotalDiamond, gold = D._playerTotalGold;
		// Both amounts are checked against values read before these taps, so rewards already paid
		// in this test don't count.
		D._tutorialChkForReset[3] = 1;
		D._tutorialChk[4] = 1;
		p.Frames(1);
		PlayScene.Send("Goal20", "OnClick");
		PlayScene.Send("Goal4", "OnClick");
		Assert.Equal(dia + 10, D._playerTotalDiamond);
		Assert.Equal(gold + 1000, D._playerTotalGold);
		Assert.Equal(2, D._tutorialChkForReset[3]);
		// The save shows the claimed state 2 at index 3, with the unclaimed slots before it still
		// 0.
		Assert.Contains("\"_tutorialChkForReset\":[0,0,0,2,", File.ReadAllText(D._serialData.path));
	}

	[Fact]
	public void Tabs_stores_quest_and_credits_open_pause_and_close_by_button_or_back_key() {
		using var p = Playing();
		MenuSwitcher m = D._menuMN;
		UIManager ui = D._uiMN;
		// Escape is read during a frame, so each press is followed by one step.
		void Back() { Host.PressKey(KeyCode.Escape); p.Frames(1); }

		PlayScene.Send("OpenOption", "OnClick");
		// The option tab shows panel 1 in place of the hero panel 0 and sets UI state 12.
		Assert.True(m._ObjList[1].activeSelf && !m._ObjList[0].activeSelf && m._menuList[1].transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(12, ui._uiState);
		Back(); // the option tab goes back to the heroes
		Assert.True(m._ObjList[0].activeSelf && !m._ObjList[1].activeSelf);
		Assert.Equal(0, ui._uiState);

		PlayScene.Send("OpenOrbStore", "OnClick");
		Assert.True(m._shoObj.activeSelf);
		Assert.Equal(new[] { false, true, false, false }, m._purchaseObjList.Select(o => o.activeSelf));
		Assert.Equal(0f, Time.timeScale);
		Back();
		Assert.False(m._shoObj.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// A skip speed of 2 shows the quest menu restores that speed and not a flat 1.
		D._gmSt._gameSkipSpeed = 2;
		PlayScene.Send("OpenQuestMenu", "OnClick");
		Assert.Equal(9, ui._uiState);
		PlayScene.Send("ReccomendTab", "OnClick");
		Assert.Equal(new[] { false, true, false }, ui._questMenuList.Select(o => o.activeSelf));
		Back();
		Assert.False(m._questMenu.activeSelf);
		Assert.Equal(2f, Time.timeScale); // the quest menu resumes at the game's speed

		PlayScene.Send("OpenCredit", "OnClick");
		Assert.Equal(0f, Time.timeScale);
		PlayScene.Send("CloseCredit", "OnClick");
		Assert.False(m._credit.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// On the base screen the back key asks to quit; no closes the prompt, back again saves and quits.
		Back();
		Assert.True(ui._quitObj.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		PlayScene.Send("CloseQuitObj", "OnClick");
		Assert.False(ui._quitObj.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// The first Back reopens the quit prompt; the gold is set between the two presses so the
		// save file proves the quit wrote the current values.
		Back();
		D._playerTotalGold = 777;
		Back();
		Assert.True(Host.QuitRequested);
		Assert.Contains("\"_playerTotalGold\":777", File.ReadAllText(D._serialData.path));
	}

	[Fact]
	public void Sound_toggle_and_new_badges_are_kept_across_starts() {
		// NewPlayer stops before Play, so the menus and music are checked before play begins.
		using var p = new PlayScene().NewPlayer();
		AudioSource audio = D._soundMN._audio;
		OptionManager option = Get<OptionManager>("OptionManager");
		Assert.True(audio.isPlaying && audio.clip == D._soundMN._bgmList[0] && !audio.mute);
		Assert.True(D._uiMN._newBtn1.activeSelf && D._uiMN._newBtn2.activeSelf);
		PlayScene.Send("OpenOption", "OnClick");
		PlayScene.Send("SetSound", "OnClick");
		Assert.True(audio.mute);
		Assert.Equal("UI_TEXT19", option._soundText.text);
		// Setting BannerGet1 before the reload is enough to hide both new badges after it.
		PlayerPrefs.SetInt("BannerGet1", 1);
		p.Load().Frames(1);
		// Load builds new scene objects, so the option manager is looked up again.
		option = Get<OptionManager>("OptionManager");
		Assert.True(D._soundMN._audio.mute);
		Assert.Equal("UI_TEXT19", option._soundText.text);
		Assert.False(D._uiMN._newBtn1.activeSelf || D._uiMN._newBtn2.activeSelf);
		PlayScene.Send("OpenOption", "OnClick");
		PlayScene.Send("SetSound", "OnClick");
		Assert.False(D._soundMN._audio.mute);
		Assert.Equal("UI_TEXT18", option._soundText.text);
		// Unmuting stores SoundChk as 0 in PlayerPrefs.
		Assert.Equal(0, PlayerPrefs.GetInt("SoundChk"));
	}

	[Fact]
	public void Review_mode_shows_the_hidden_objects_only_off_Android_for_the_version_under_review() {
		// The server data is copied to a fresh folder and the "ios" flag is turned on in the
		// copy's rates.json, leaving the shipped files unchanged.
		string data = Path.Combine(Path.GetTempPath(), "game-server-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "GameServerData"))) File.Copy(f, Path.Combine(data, Path.GetFileName(f)));
		File.WriteAllText(Path.Combine(data, "rates.json"), File.ReadAllText(Path.Combine(data, "rates.json")).Replace("\"ios\": false", "\"ios\": true"));
		// One server over that folder serves all three scenes in the loop.
		using var server = GameServer.Server.Start(0, data);
		try {
			// Off Android the version under review (the scene's own) shows them and another version hides them; Android leaves them.
			foreach ((string platform, string version, bool before, bool shown) in new[] { ("IPhonePlayer", null, false, true), ("IPhonePlayer", "1.0", true, false), ("Android", null, false, false) }) {
				Environment.SetEnvironmentVariable("GAME_PLATFORM", platform);
				using var p = new PlayScene(server).Load();
				if (version != null) PlayScene.Start.GameVersion = version;
				// The forced state is the opposite of the expected one, so each case proves the
				// boot changed it.
				D._uiMN._hiddenObj[0].SetActive(before);
				Assert.True(p.RunUntil(() => PlayScene.Start._socialPopObj.activeInHierarchy));
				Assert.Equal(shown, D._uiMN._hiddenObj[0].activeSelf);
			}
		}
		finally { Environment.SetEnvironmentVariable("GAME_PLATFORM", null); }
	}

	[Fact]
	public void Debug_injector_adds_the_amounts_once_and_sets_hero_levels() {
		using var p = Playing();
		UserData u = D._userData;
		long gold = D._playerTotalGold, orb = D._playerTotalOrb;
		u._Gold = 5000;
		u._orb = 30;
		u._diamond = 7;
		u._atLv = 4;
		u._hpLv = 6;
		// Setting _insert starts the injection; the two frames after it apply the amounts once and
		// clear the flag.
		u._insert = true;
		p.Frames(2);
		Assert.False(u._insert);
		Assert.Equal(gold + 5000, D._playerTotalGold);
		Assert.Equal(orb + 30, D._playerTotalOrb);
		// The label uses the same "{0:#,###}" grouping, so adding 5000 to 1000 shows as "6,000"
		// where the culture groups with commas.
		Assert.Equal(string.Format("{0:#,###}", gold + 5000), D._uiMN._UILabelList[3].text);
		Assert.Equal((orb + 30).ToString(), D._uiMN._UILabelList[6].text);
		Assert.Equal(D._playerTotalDiamond.ToString(), D._uiMN._UILabelList[7].text);
		Assert.All(D._heroAttackLV, lv => Assert.Equal(4, lv));
		// Health levels are checked only for as many heroes as there are attack levels.
		Assert.All(D._heroHelathLV.Take(D._heroAttackLV.Count), lv => Assert.Equal(6, lv));
	}

	[Fact]
	public void Editor_helpers_act_at_level_load_and_the_catalogue_export_matches_the_shipped_one() {
		// The working folder moves to a temp folder holding Assets/Resources, so the catalogue
		// export at level load writes there.
		string cwd = Directory.GetCurrentDirectory(), dir = Path.Combine(Path.GetTempPath(), "game-export-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(dir, "Assets", "Resources"));
		using var p = new PlayScene();
		try {
			Directory.SetCurrentDirectory(dir);
			p.Load().Frames(1);
		}
		finally { Directory.SetCurrentDirectory(cwd); }
		string shipped = ((TextAsset)Resources.Load("Data")).text;
		byte[] written = File.ReadAllBytes(Path.Combine(dir, "Assets", "Resources", "Data.txt"));
		Assert.Equal(new byte[] { 0xFF, 0xFE }, written.Take(2)); // UTF-16 with its byte-order mark
		// The written text after its two-byte mark must equal the shipped Data resource, trailing
		// whitespace aside.
		Assert.Equal(shipped.TrimEnd(), Encoding.Unicode.GetString(written, 2, written.Length - 2).TrimEnd());
		Directory.Delete(dir, true);

		GameObject gate = PlayScene.Obj("GateTile");
		Assert.Equal(new Vector3(120, -40, 0), gate.transform.localPosition);
		Transform tree = PlayScene.Obj("Tree").transform;
		// The tree helper sets z to y times 0.001, compared to six decimal places.
		Assert.Equal(tree.position.y * 0.001f, tree.position.z, 6);
		Renderer aura = PlayScene.Obj("Aura").GetComponent<Renderer>();
		Assert.Equal(("Effect", 5, 3100), (aura.sortingLayerName, aura.sortingOrder, aura.GetComponent<RendererSet>()._mat.renderQueue));
		// Once time runs the tile helper removes itself; the start goes on without a catalogue folder.
		Playing(true, p).Frames(2);
		Assert.Null(PlayScene.Obj("GateTile").GetComponent<TileEditor>());
		// The second start runs from the test's own folder and must create no Assets folder there.
		Assert.False(Directory.Exists(Path.Combine(cwd, "Assets")));
	}
}
