// Stands in for the engine's WWW and WWWForm: real HTTP through HttpClient, run in the background from the constructor.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal Encoding encoding = Encoding.UTF8;
		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		/// <summary>
		/// Each call replaces the one encoding of the whole form, so the encoding given last is
		/// used for every field's name and value when the form is sent, whereas Unity encodes each
		/// field with the encoding given when that field was added.
		/// </summary>
		public void AddField(string fieldName, string value, Encoding e) { encoding = e; fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

		internal byte[] Encode()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> f in fields) {
				if (sb.Length > 0) sb.Append('&');
				sb.Append(Escape(f.Key, encoding)).Append('=').Append(Escape(f.Value, encoding));
			}
			return Encoding.ASCII.GetBytes(sb.ToString());
		}

		internal static string Escape(string s, Encoding e)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s ?? "")) {
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.!*()".IndexOf(c) >= 0) sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		// For the host: rewrites every url before it is fetched (game servers are stood in on 127.0.0.1).
		public static Func<string, string> UrlRewrite;

		volatile bool _done;
		readonly Task _task;
		string _error;
		byte[] _bytes = new byte[0];

		public string url { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string target = UrlRewrite != null ? UrlRewrite(url) : url;
			_task = Task.Run(async () => {
				try {
					HttpResponseMessage r;
					if (form == null) {
						r = await _client.GetAsync(target);
					} else {
						ByteArrayContent c = new ByteArrayContent(form.Encode());
						c.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
						r = await _client.PostAsync(target, c);
					}
					_bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
				} catch (Exception e) {
					_error = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				_done = true;
			});
		}

		public bool isDone { get { return _done; } }
		// For the engine: a coroutine waiting on this request resumes on the next frame, once it is answered.
		internal bool WaitDone() { _task.Wait(TimeSpan.FromSeconds(15)); return _done; }
		public string error { get { return _done ? _error : null; } }
		public byte[] bytes { get { return _done ? _bytes : new byte[0]; } }
		public string text { get { return _done ? Encoding.UTF8.GetString(_bytes) : ""; } }

		/// <summary>
		/// Unity fills the texture with the downloaded image; this stub does nothing, so the
		/// texture keeps its contents.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D tex) { }

		public static string EscapeURL(string s) { return WWWForm.Escape(s, Encoding.UTF8); }

		/// <summary>
		/// Unity aborts an unfinished request and frees it; here nothing happens and the background
		/// request runs on.
		/// </summary>
		public void Dispose() { }
	}
}
