// Start-up and account: the boot against the server stand-in, the save, and the cloud-save choice.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests {
	[Fact]
	public void Lobby_loads_the_play_scene_and_boot_fills_unit_table_and_rates() {
		using var p = new PlayScene();
		Host.Reset();
		// Host.Reset clears the host before the scenes are registered with this scene's server
		// address. The test then starts from the Lobby scene and presses its play button, instead
		// of calling p.Load.
		Scenes.Register(p.Server.Url);
		Host.LoadScene("Lobby");
		PlayScene.Send("PlayButton", "OnClick");
		// The boot counts as done once the start manager exists in GameData and the social popup
		// is showing in the hierarchy.
		Assert.True(p.RunUntil(() => GameData.Instance._startMN != null && PlayScene.Start._socialPopObj.activeInHierarchy));
		GameData d = GameData.Instance;
		// For every hero on the start screen, the unit table filled at boot must hold the hero's
		// status id, and the hero's HP must equal that row's _hp.
		foreach (player h in PlayScene.Start._heroPlayers) {
			Assert.True(d._unitInfoList.ContainsKey(h._statusID));
			Assert.Equal(d._unitInfoList[h._statusID]._hp, h._StatHp);
		}
		// The boot also sets the game version to 1.1 and leaves the loading label on this message
		// key.
		Assert.Equal(1.1f, d._gameVersion);
		Assert.Equal("GAMEMSG_TXT184", PlayScene.Start._loadingMSG.text);
	}

	[Fact]
	public void Without_the_server_loading_stops_and_the_game_closes() {
		using var p = new PlayScene();
		// The server is disposed before Load, so the boot can get no answer. The RunUntil that
		// follows passes 6 as its limit, and only a quit request counts as success.
		p.Server.Dispose();
		p.Load();
		Assert.True(p.RunUntil(() => Host.QuitRequested, 6));
		Assert.Equal("GAMEMSG_TXT51", PlayScene.Start._loadingMSG.text);
	}

	[Fact]
	public void New_player_registers_device_and_nickname_and_reaches_start() {
		using var p = new PlayScene().NewPlayer("Alice");
		// NewPlayer has already finished the registration, so a user number exists and the
		// nickname is stored under the PlayerPrefs key "id".
		Assert.False(string.IsNullOrEmpty(GameData.Instance._userNo));
		Assert.Equal("Alice", PlayerPrefs.GetString("id"));
		Assert.Equal("Alice", PlayScene.Start._userNickName.text);
		Assert.False(PlayScene.Start._loadingMSG.gameObject.activeSelf);
		// The device is known now: adding it again is refused.
		PlayScene.Start.makeInsertDeviceInfo();
		Assert.True(p.RunUntil(() => PlayScene.Start._makePopUP.activeSelf));
		Assert.Equal("GAMEMSG_TXT72", PlayScene.Start._makeMSG.text);
	}

	[Fact]
	public void Nickname_of_one_character_or_taken_is_refused() {
		using var first = new PlayScene().NewPlayer("Taken");
		// The second scene boots on the first scene's server, which already holds the nickname
		// "Taken".
		using var p = new PlayScene(first.Server).Boot();
		StartGameMN s = PlayScene.Start;
		// Declining social data leads to the nickname prompt that the rest of the test fills in.
		s.DonUseSocialData();
		Assert.True(p.RunUntil(() => s._makeNickname.activeInHierarchy));
		s._inputText.value = "A";
		s.MakeUserNick();
		// A one-character name is refused at once, with no wait. The taken name further down needs
		// RunUntil, because its refusal only comes after a later frame.
		Assert.Equal("GAMEMSG_TXT69", s._makeMSG.text);
		s.ClosePopUP();
		s._inputText.value = "Taken";
		s.MakeUserNick();
		Assert.True(p.RunUntil(() => s._makePopUP.activeSelf));
		Assert.Equal("GAMEMSG_TXT71", s._makeMSG.text);
		// After a refusal the start button stays hidden.
		Assert.False(s._startBTN.activeSelf);
	}

	[Fact]
	public void Second_start_finds_the_user_and_the_save() {
		using var p = new PlayScene().NewPlayer("Bob");
		string userNo = GameData.Instance._userNo;
		// These values differ from a new player's, so finding them after the restart shows that
		// the save was read back.
		GameData.Instance._playerTotalDiamond = 42;
		GameData.Instance._gmSt._nowStage = 7;
		GameData.Instance._serialData.Save();
		p.Load();
		bool askedName = false;
		// askedName |= records whether the nickname prompt showed on any frame checked. A prompt
		// that appears and then gives way to the start button still fails the test.
		Assert.True(p.RunUntil(() => (askedName |= PlayScene.Start._makeNickname.activeSelf) || PlayScene.Start._startBTN.activeSelf));
		Assert.False(askedName);
		Assert.Equal(userNo, GameData.Instance._userNo);
		Assert.Equal(42, GameData.Instance._playerTotalDiamond);
		Assert.Equal(7, GameData.Instance._gmSt._nowStage);
	}

	[Fact]
	public void Damaged_save_is_reported_and_does_not_start() {
		using var p = new PlayScene().NewPlayer();
		// A JSON object cut off after its first key, so parsing the save cannot succeed.
		File.WriteAllText(GameData.Instance._serialData.path, "{\"_nowStage\":");
		p.Load();
		Assert.True(p.RunUntil(() => PlayScene.Start._loadingMSG.text.StartsWith("failed to load")));
		// Twenty more frames make sure the start button does not come up late after the load
		// error.
		p.Frames(20);
		Assert.False(PlayScene.Start._startBTN.activeSelf);
	}

	[Fact]
	public void Cloud_choice_loads_the_cloud_copy_warns_without_one_and_stops_on_a_bad_one() {
		using var p = new PlayScene().Boot();
		StartGameMN s = PlayScene.Start;
		// Choosing cloud data with no cloud copy shows the warning, but the choice is still stored
		// as UseCloud = 1.
		s.UseSocialData();
		Assert.True(s._socialWarning.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("UseCloud"));

		Directory.CreateDirectory(Path.GetDirectoryName(SocialMN.CloudPath));
		// A cloud file that is not JSON. After a fresh Boot, choosing cloud data stops on the
		// loading message GAMEMSG_TXT210.
		File.WriteAllText(SocialMN.CloudPath, "not json");
		p.Boot();
		PlayScene.Start.UseSocialData();
		Assert.Equal("GAMEMSG_TXT210", PlayScene.Start._loadingMSG.text);

		// With cloud saving on, a save goes to the cloud copy too, and a new device starts from it.
		using var q = new PlayScene().NewPlayer("Cloudy");
		// With UseCloud set to 1, Save writes the cloud copy as well, and its text is kept here
		// for the next scene.
		PlayerPrefs.SetInt("UseCloud", 1);
		GameData.Instance._playerTotalOrb = 77;
		GameData.Instance._serialData.Save();
		string cloud = File.ReadAllText(SocialMN.CloudPath);
		using var r = new PlayScene(q.Server).Boot();
		Directory.CreateDirectory(Path.GetDirectoryName(SocialMN.CloudPath));
		// The copy kept from q is written back to CloudPath before scene r picks cloud data.
		File.WriteAllText(SocialMN.CloudPath, cloud);
		PlayScene.Start.UseSocialData();
		Assert.Equal("GAMEMSG_TXT193", PlayScene.Start._loadingMSG.text);
		// Even with the cloud copy, the new device still asks for a nickname. Only after one is
		// made does GameData hold the 77 orbs from the copy.
		Assert.True(r.RunUntil(() => PlayScene.Start._makeNickname.activeSelf));
		PlayScene.Start._inputText.value = "Cloudy2";
		PlayScene.Start.MakeUserNick();
		Assert.True(r.RunUntil(() => PlayScene.Start._startBTN.activeSelf));
		Assert.Equal(77, GameData.Instance._playerTotalOrb);
	}
}
