// Plain stand-in for Unity's WWW and WWWForm: real HTTP, but every request goes to WWW.ServerAddress on this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
		public void AddField(string name, int value) => AddField(name, value.ToString());
		internal string Encode() => string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)));
	}

	public class WWW : IDisposable
	{
		// Scheme, host and port of every request are replaced by this; path and query are kept.
		public static string ServerAddress = Environment.GetEnvironmentVariable("CIV_SERVER") ?? "http://127.0.0.1:9";
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; } = "";
		public string error { get; }
		public bool isDone => true;

		public WWW(string url) : this(url, null) { }

		// The request is made here, synchronously, so it is done when a coroutine first yields it.
		public WWW(string url, WWWForm form)
		{
			string target = ServerAddress.TrimEnd('/') + (Uri.TryCreate(url, UriKind.Absolute, out Uri u) ? u.PathAndQuery : "/" + url.TrimStart('/'));
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target);
				if (form != null) request.Content = new StringContent(form.Encode(), Encoding.UTF8, "application/x-www-form-urlencoded");
				using HttpResponseMessage response = client.Send(request);
				string body = response.Content.ReadAsStringAsync().Result;
				if (response.IsSuccessStatusCode) text = body;
				else error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = (e is AggregateException a ? a.InnerException : e).Message;
			}
		}

		public void Dispose() { }

		const string forbidden = " !#$%&'()*+,/:;<=>?@[\\]^`{|}~\"";

		// Unity's form encoding: space becomes '+', other reserved and non-ASCII bytes %xx.
		public static string EscapeURL(string s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				if (b == ' ') sb.Append('+');
				else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
				else sb.Append((char)b);
			}
			return sb.ToString();
		}

		public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
	}
}
