/*
 * Stand-in for the Unity engine (headless): WWW and WWWForm over real HTTP. When UNITY_STUB_HOST
 * is set (for example http://127.0.0.1:8765), every request goes to that scheme, host and port
 * with its own path and query.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string key, string value) { fields.Add(new KeyValuePair<string, string>(key, value)); }
	}

	public class WWW
	{
		static HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		Task _task;
		public string url { get; private set; }
		public string error { get; private set; }
		public string text { get; private set; }
		public bool isDone { get { return _task.IsCompleted; } }

		public WWW(string url, WWWForm form = null)
		{
			string host = Environment.GetEnvironmentVariable("UNITY_STUB_HOST");
			if (!string.IsNullOrEmpty(host))
			{
				Uri u = new Uri(url);
				url = host.TrimEnd('/') + u.PathAndQuery;
			}
			this.url = url;
			_task = Task.Run(() => send(form));
		}

		async Task send(WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await _client.GetAsync(url) : await _client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await r.Content.ReadAsStringAsync();
				if (!r.IsSuccessStatusCode) { error = (int)r.StatusCode + " " + r.ReasonPhrase; }
			}
			catch (Exception e)
			{
				error = e.Message;
				text = string.Empty;
			}
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Font font;
		/// <summary>
		/// Starts at 48 here, unlike Unity's Text, whose default font size is 14.
		/// </summary>
		public int fontSize = 48;
		public Color color = Color.white;
	}

	public class Shadow : Behaviour
	{
		public Color effectColor;
		/// <summary>
		/// Left at zero here, whereas Unity's Shadow starts at (1, -1).
		/// </summary>
		public Vector2 effectDistance;
	}
}
