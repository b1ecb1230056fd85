// The start: does Unity's part for this game. Starts the game server stand-in (or uses GAME_SERVER_URL),
// registers the scenes, loads the lobby and runs the frame loop in real time; each typed line of standard
// input is the player's input, run on the main thread between frames.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program {
	static void Main() {
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url)) url = GameServer.Server.Start().Url;
		// The engine's WWW sends every request for another host (the time service) here.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
		Console.WriteLine("server " + url);
		Console.WriteLine("commands: send <object> <method> [arg], set <object> <field> <value>, press <object>, drag <x> <y>, release, key <key>, type <object> <text>, wait <seconds>, show, quit");
		Scenes.Register(url);
		Host.LoadScene("Lobby");

		var lines = new BlockingCollection<string>();
		new Thread(() => {
			for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double last = 0, waitUntil = 0;
		while (!Host.QuitRequested) {
			double now = clock.Elapsed.TotalSeconds;
			if (now >= waitUntil) {
				if (lines.TryTake(out string line)) {
					if (!Run(line.Split('#')[0].Trim(), ref waitUntil, now)) break; // # starts a comment
				}
				else if (lines.IsCompleted) break;
			}
			Host.Step((float)(now - last));
			last = now;
			Thread.Sleep(16);
		}
	}

	// One typed line; false ends the program.
	static bool Run(string line, ref double waitUntil, double now) {
		string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try {
			switch (w[0]) {
			case "send": {
				GameObject o = Find(w[1]);
				string[] m = w[2].Split(' ', 2);
				if (m.Length == 1) o.SendMessage(m[0]);
				else if (int.TryParse(m[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) o.SendMessage(m[0], i);
				else if (float.TryParse(m[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) o.SendMessage(m[0], f);
				else o.SendMessage(m[0], m[1]);
				break;
			}
			case "set": { // the inspector's part: a public field of one of the object's components
				string[] m = w[2].Split(' ', 2);
				var (c, f) = Find(w[1]).GetComponents<Component>().Select(c => (c, f: c.GetType().GetField(m[0]))).First(x => x.f != null);
				f.SetValue(c, Convert.ChangeType(m[1], f.FieldType, CultureInfo.InvariantCulture));
				break;
			}
			case "press": // a touch on the object's collider (what UICamera's raycast reports)
				UICamera.lastHit = Hit(Find(w[1]));
				Host.SetMouseButton(0, true);
				Host.SetTouchCount(1);
				break;
			case "drag": // the touch moves to screen point (x, y), over empty ground
				UICamera.lastEventPosition = new Vector2(Num(w[1]), Num(w[2]));
				UICamera.lastHit = default;
				break;
			case "release":
				Host.SetMouseButton(0, false);
				Host.SetTouchCount(0);
				UICamera.lastHit = default;
				break;
			case "key": // a key press, e.g. Escape (Android's back key)
				Host.PressKey(Enum.Parse<KeyCode>(w[1]));
				break;
			case "type":
				Find(w[1]).GetComponent<UIInput>().value = w.Length > 2 ? w[2] : "";
				break;
			case "wait":
				waitUntil = now + Num(w[1]);
				break;
			case "show": { // the screen: labels with text, then what can be tapped, typed into and pressed
				GameObject[] live = Host.AllObjects.Where(o => o.activeInHierarchy).ToArray();
				foreach (UILabel l in live.Select(o => o.GetComponent<UILabel>()))
					if (l != null && l.text != "") Console.WriteLine("  " + l.name + ": " + l.text);
				Console.WriteLine("  buttons: " + Names(live.Where(o => o.GetComponent<BoxCollider>() != null && o.GetComponent<player>() == null)));
				Console.WriteLine("  inputs: " + Names(live.Where(o => o.GetComponent<UIInput>() != null)));
				Console.WriteLine("  units: " + Names(live.Where(o => o.GetComponent<player>() != null)));
				break;
			}
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
			}
		}
		catch (Exception e) {
			Console.WriteLine("? " + line + " (" + e.Message + ")");
		}
		return true;
	}

	static string Names(System.Collections.Generic.IEnumerable<GameObject> objects) => string.Join(" ", objects.Select(o => o.name));

	static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// By name, an active object first.
	static GameObject Find(string name) =>
		Host.AllObjects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault()
		?? throw new ArgumentException("no object named " + name);

	// A ray straight down the view onto the object's collider, as UICamera casts one at a touch.
	static RaycastHit Hit(GameObject o) {
		Vector3 p = o.transform.position;
		Physics.Raycast(new Ray(new Vector3(p.x, p.y, p.z - 10f), new Vector3(0, 0, 1)), out RaycastHit hit, 20f);
		return hit;
	}
}
