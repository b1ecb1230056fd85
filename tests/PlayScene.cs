// Drives the example's play scene frame by frame, as the tests' player: a fresh data folder, game server and GameData each.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class PlayScene : IDisposable {
	public readonly string DataDir;
	public readonly GameServer.Server Server;
	readonly bool ownServer;

	public PlayScene(GameServer.Server server = null, string dataDir = null) {
		DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataDir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		ownServer = server == null;
		Server = server ?? GameServer.Server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
	}

	// Loads the play scene as the lobby would, with a new GameData (a new run of the program).
	public PlayScene Load() {
		Host.Reset();
		typeof(GameData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Scenes.Register(Server.Url);
		Host.LoadScene("1_PlayScene");
		return this;
	}

	public static GameData Data => GameData.Instance;
	public static StartGameMN Start => GameData.Instance._startMN;

	// Steps frames of 20 ms until the condition holds; false after `seconds` of real time.
	public bool RunUntil(Func<bool> done, float seconds = 10) {
		var clock = Stopwatch.StartNew();
		while (!done()) {
			if (clock.Elapsed.TotalSeconds > seconds) return false;
			Host.Step(0.02f);
			Thread.Sleep(1);
		}
		return true;
	}

	public void Frames(int n) { for (int i = 0; i < n; i++) Host.Step(0.02f); }

	public static GameObject Obj(string name) =>
		Host.AllObjects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).First();

	// What an NGUI button does: a message to its target.
	public static void Send(string name, string method, object arg = null) {
		if (arg == null) Obj(name).SendMessage(method);
		else Obj(name).SendMessage(method, arg);
	}

	public static bool Shown(string name) => Host.AllObjects.Any(o => o.name == name && o.activeInHierarchy);

	// Loads and boots to the cloud-save question (the stand-in signs every player in).
	public PlayScene Boot() {
		Load();
		Assert.True(RunUntil(() => Start._socialPopObj.activeInHierarchy), "cloud-save question");
		return this;
	}

	// Boots a new player, without cloud saves, to the Start button with the given nickname.
	public PlayScene NewPlayer(string nickname = "Tester") {
		Boot();
		Start.DonUseSocialData();
		Assert.True(RunUntil(() => Start._makeNickname.activeInHierarchy), "nickname panel");
		Start._inputText.value = nickname;
		Start.MakeUserNick();
		Assert.True(RunUntil(() => Start._startBTN.activeInHierarchy), "start button");
		return this;
	}

	// Taps Start: the time service, then play begins.
	public PlayScene Play() {
		Start.StartGame();
		Assert.True(RunUntil(() => !Start._use), "play starts");
		return this;
	}

	public void Dispose() {
		Host.Reset();
		if (ownServer) Server.Dispose();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
