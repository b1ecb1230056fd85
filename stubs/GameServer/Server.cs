// The game server stand-in: a small HTTP server on 127.0.0.1 (HttpListener); users live in memory for the run, data comes from GameServerData/*.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace GameServer {
	public sealed class Server : IDisposable {
		// Result codes as the scripts read them; 994 (error) also answers a request naming no known user.
		const int Ok = 0, NoDevice = 991, DeviceAdded = 992, NoUser = 993, Error = 994, HasUser = 995;
		const int ReceiptRefused = 2; // validation grants on 10 (and 1 on iPhone); this server never does

		sealed class User {
			public int Index, Stage, EndorsementCount;
			public string UserNo, Nickname, Locale, Presenter;
			public bool InstallClicked;
			public List<Mail> Mailbox = new List<Mail>();
			public HashSet<string> Coupons = new HashSet<string>();
			public List<string> Errors = new List<string>();
		}
		sealed class Mail { public int Index, RewardCode; public long Count; }
		sealed class Device { public string Os; public User User; }

		readonly HttpListener _listener = new HttpListener();
		readonly JsonNode _units, _rates, _notices, _coupons, _mailbox;
		readonly Dictionary<string, Device> _devices = new Dictionary<string, Device>();
		readonly List<User> _users = new List<User>();
		readonly Dictionary<int, byte[]> _saves = new Dictionary<int, byte[]>();
		readonly Random _random = new Random();

		public string Url { get; }
		public Func<DateTime> Now = () => DateTime.UtcNow; // what the time service answers (a test hook)

		Server(int port, string dataDir) {
			JsonNode Load(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, name)));
			_units = Load("units.json");
			_rates = Load("rates.json");
			_notices = Load("notices.json");
			_coupons = Load("coupons.json");
			_mailbox = Load("mailbox.json");
			if (port == 0) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://127.0.0.1:" + port;
			_listener.Prefixes.Add(Url + "/");
			_listener.Start();
			new Thread(Serve) { IsBackground = true, Name = "GameServer" }.Start();
		}

		public static Server Start(int port = 0, string dataDir = null) =>
			new Server(port, dataDir ?? Path.Combine(AppContext.BaseDirectory, "GameServerData"));

		public void Dispose() => _listener.Close();

		void Serve() {
			while (true) {
				HttpListenerContext ctx;
				try { ctx = _listener.GetContext(); }
				catch (Exception) { return; } // closed
				int status;
				string type, body;
				try {
					string[] path = ctx.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries)
						.Select(Uri.UnescapeDataString).ToArray();
					lock (_users) (status, type, body) = Answer(path, ReadForm(ctx.Request));
				}
				catch (Exception e) {
					(status, type, body) = (500, "text/plain", e.Message);
				}
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				try {
					ctx.Response.StatusCode = status;
					ctx.Response.ContentType = type + "; charset=utf-8";
					ctx.Response.ContentLength64 = bytes.Length;
					ctx.Response.OutputStream.Write(bytes);
					ctx.Response.Close();
				}
				catch (Exception) { } // the client or the listener went away
			}
		}

		(int, string, string) Answer(string[] s, Dictionary<string, byte[]> form) {
			string route = s.Length == 0 ? "" : s.Length == 1 ? s[0] : s[0] + "/" + s[1];
			switch (route) {
			case "units" when s.Length == 1: return Json(_units);
			case "rates" when s.Length == 1: return Json(_rates);
			case "notification/list" when s.Length == 2: return Json(_notices);
			case "utc/now" when s.Length == 2:
				return (200, "text/plain", Now().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture));

			case "device/check" when s.Length == 3: {
				if (!_devices.TryGetValue(s[2], out Device d)) return Result(NoDevice);
				if (d.User == null) return Result(NoUser);
				User u = d.User;
				return Json(new Dictionary<string, object> { ["result"] = Ok, ["index"] = u.Index, ["userNo"] = u.UserNo,
					["nickname"] = u.Nickname, ["presenter"] = u.Presenter, ["endorsementCount"] = u.EndorsementCount });
			}
			case "device/add" when s.Length == 4:
				if (_devices.ContainsKey(s[2])) return Result(DeviceAdded);
				_devices[s[2]] = new Device { Os = s[3] };
				return Result(Ok);

			case "users/add" when s.Length == 3: {
				if (!_devices.TryGetValue(s[2], out Device d)) return Result(NoDevice);
				if (d.User != null) return Result(HasUser);
				string name = Field(form, "nickname");
				if (_users.Any(x => x.Nickname == name)) return Result(902); // name taken
				var u = new User { Index = _users.Count + 1, Nickname = name, Locale = Field(form, "Locale") };
				do u.UserNo = _random.Next(10000000, 100000000).ToString(); while (_users.Any(x => x.UserNo == u.UserNo));
				foreach (JsonNode m in _mailbox.AsArray())
					u.Mailbox.Add(new Mail { Index = u.Mailbox.Count + 1, RewardCode = (int)m["rewardCode"], Count = (long)m["count"] });
				_users.Add(u);
				d.User = u;
				return Json(new Dictionary<string, object> { ["result"] = Ok, ["index"] = u.Index, ["userNo"] = u.UserNo });
			}
			case "install/google" when s.Length == 4 && s[2] == "click": {
				User u = _users.FirstOrDefault(x => x.UserNo == s[3]);
				if (u == null) return Result(Error);
				if (u.InstallClicked) return Result(996); // rewarded before
				u.InstallClicked = true;
				return Result(Ok);
			}
			case "validation/ios" or "validation/aos" when s.Length <= 3:
				return Result(ReceiptRefused);

			case "file/save" when s.Length == 3:
				if (!_users.Any(x => x.Index.ToString() == s[2])) return Result(Error);
				_saves[int.Parse(s[2])] = form["myFile"];
				return Result(901); // kept (the caller logs "sent success")
			}

			// The rest name the user as {index}/{userNo} at the end of the path.
			if (s.Length < 4) return (404, "text/plain", "not found");
			string index = s[s.Length - 2], userNo = s[s.Length - 1];
			User user = _users.FirstOrDefault(x => x.Index.ToString() == index && x.UserNo == userNo);
			switch (route) {
			case "users/update" when s.Length == 4:
				if (user == null) return Result(Error);
				user.Stage = int.Parse(Field(form, "Stage"));
				return Result(Ok);

			case "users/presenter" when s.Length == 4: {
				if (user == null) return Result(Error);
				string name = Field(form, "presenter");
				User p = _users.FirstOrDefault(x => x.Nickname == name);
				if (p == null) return Result(921); // no such nickname
				if (p == user) return Result(922); // one's own name
				if (user.Presenter != null) return Result(923); // presenter already set
				user.Presenter = name;
				p.EndorsementCount++;
				return Result(Ok);
			}
			case "coupon/use" when s.Length == 5: {
				if (user == null) return Result(Error);
				JsonNode c = _coupons.AsArray().FirstOrDefault(x => (string)x["code"] == s[2]);
				if (c == null) return Result(921); // unknown code
				if (user.Coupons.Contains(s[2])) return Result(922); // used by this user
				if ((bool)c["expired"]) return Result(923);
				if ((bool)c["usedUp"]) return Result(924);
				user.Coupons.Add(s[2]);
				return Json(new Dictionary<string, object> { ["result"] = Ok, ["rewardCode"] = (int)c["rewardCode"], ["count"] = (int)c["count"] });
			}
			case "reward/list" when s.Length == 4:
				if (user == null) return Result(Error);
				return Json(user.Mailbox.Select(m => new Dictionary<string, object> { ["rewardCode"] = m.RewardCode, ["count"] = m.Count, ["index"] = m.Index }));

			case "reward/used" when s.Length == 4: {
				if (user == null) return Result(Error);
				int[] used = JsonSerializer.Deserialize<int[]>(Field(form, "usedIndex"));
				user.Mailbox.RemoveAll(m => used.Contains(m.Index));
				return Result(Ok);
			}
			case "log/add" when s.Length == 4:
				if (user == null) return Result(Error);
				user.Errors.Add(Field(form, "err"));
				return Result(Ok);
			}
			return (404, "text/plain", "not found");
		}

		static (int, string, string) Result(int code) => Json(new Dictionary<string, object> { ["result"] = code });

		static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static (int, string, string) Json(object value) =>
			(200, "application/json", value is JsonNode n ? n.ToJsonString(Plain) : JsonSerializer.Serialize(value, Plain));

		static string Field(Dictionary<string, byte[]> form, string name) =>
			form.TryGetValue(name, out byte[] v) ? Encoding.UTF8.GetString(v) : null;

		// Form bodies: application/x-www-form-urlencoded or multipart/form-data (field name -> bytes).
		static Dictionary<string, byte[]> ReadForm(HttpListenerRequest request) {
			var form = new Dictionary<string, byte[]>();
			if (!request.HasEntityBody) return form;
			var buffer = new MemoryStream();
			request.InputStream.CopyTo(buffer);
			byte[] body = buffer.ToArray();
			string type = request.ContentType ?? "";
			if (type.StartsWith("multipart/form-data")) {
				byte[] delimiter = Encoding.ASCII.GetBytes("--" + Regex.Match(type, "boundary=\"?([^\";]+)").Groups[1].Value);
				byte[] headEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
				int pos = IndexOf(body, delimiter, 0);
				while (pos >= 0) {
					int start = pos + delimiter.Length + 2;
					int next = IndexOf(body, delimiter, start);
					if (next < 0) break;
					int dataStart = IndexOf(body, headEnd, start) + headEnd.Length;
					string head = Encoding.UTF8.GetString(body, start, dataStart - start);
					form[Regex.Match(head, ";\\s*name=\"?([^\";\r\n]*)").Groups[1].Value] = body[dataStart..(next - 2)];
					pos = next;
				}
			}
			else {
				var fields = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
				foreach (string key in fields.AllKeys) form[key] = Encoding.UTF8.GetBytes(fields[key]);
			}
			return form;
		}

		static int IndexOf(byte[] data, byte[] part, int from) {
			int i = data.AsSpan(from).IndexOf(part);
			return i < 0 ? -1 : i + from;
		}
	}

	public static class Program {
		public static void Main(string[] args) {
			int i = Array.IndexOf(args, "--port");
			string port = i >= 0 ? args[i + 1] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			using Server server = Server.Start(string.IsNullOrEmpty(port) ? 0 : int.Parse(port));
			Console.WriteLine("Game server stand-in listening on " + server.Url);
			var stop = new ManualResetEventSlim();
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
			new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
			stop.Wait();
		}
	}
}
