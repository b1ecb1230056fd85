// Stand-in for UnityEngine's WWW and WWWForm (engine stand-in; real HTTP, and no request leaves this machine:
// a URL whose host is not loopback goes to GAME_SERVER_URL + its path and query).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		static readonly HttpClient client = new HttpClient();
		readonly Task<(byte[] body, string error)> request;

		public WWW(string url) { request = Send(url, null); }
		public WWW(string url, WWWForm form) { request = Send(url, form); }

		public bool isDone => request.IsCompleted;
		// Read after isDone (as a coroutine does after `yield return www`); earlier reads wait for the answer.
		public byte[] bytes => request.Result.body;
		public string text => Encoding.UTF8.GetString(bytes);
		public string error => request.Result.error;

		static async Task<(byte[], string)> Send(string url, WWWForm form) {
			try {
				Uri uri = new Uri(url);
				if (!uri.IsLoopback) {
					string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
					if (string.IsNullOrEmpty(server))
						return (new byte[0], "Cannot reach " + uri.Host + ": GAME_SERVER_URL is not set, and requests do not leave this machine");
					uri = new Uri(server.TrimEnd('/') + uri.PathAndQuery);
				}
				using HttpResponseMessage response = form == null ? await client.GetAsync(uri) : await client.PostAsync(uri, form.Content());
				byte[] body = await response.Content.ReadAsByteArrayAsync();
				return (body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
			} catch (Exception e) {
				return (new byte[0], e.Message);
			}
		}
	}

	public class WWWForm {
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<(string name, byte[] data, string fileName, string mimeType)> files = new List<(string, byte[], string, string)>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { files.Add((fieldName, contents, fileName, mimeType)); }

		// Form-urlencoded, or multipart/form-data when the form carries binary data (as Unity sends it).
		internal HttpContent Content() {
			if (files.Count == 0) return new FormUrlEncodedContent(fields);
			MultipartFormDataContent content = new MultipartFormDataContent();
			foreach (var f in fields) content.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
			foreach (var f in files) {
				ByteArrayContent part = new ByteArrayContent(f.data);
				part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mimeType);
				content.Add(part, f.name, f.fileName);
			}
			return content;
		}
	}
}
