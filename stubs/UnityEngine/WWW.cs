// A plain stand-in for the Unity engine: WWW and WWWForm do real HTTP with .NET's HttpClient,
// through the proxy that the http_proxy setting names (loopback addresses go direct).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public Hashtable headers
		{
			get
			{
				Hashtable h = new Hashtable();
				h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}

		// The fields as application/x-www-form-urlencoded.
		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in m_Fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
				}
				return Encoding.ASCII.GetBytes(sb.ToString());
			}
		}
	}

	public sealed class WWW
	{
		readonly object m_Lock = new object();
		volatile bool m_IsDone;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		string m_Charset;
		Texture2D m_Texture;

		public string url { get; private set; }

		// A GET.
		public WWW(string url) : this(url, (byte[])null, null) { }

		// A POST of the form's fields, application/x-www-form-urlencoded.
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, new Uri(url));
				if (postData != null)
				{
					ByteArrayContent content = new ByteArrayContent(postData);
					string contentType = "application/x-www-form-urlencoded";
					if (headers != null)
						foreach (DictionaryEntry h in headers)
						{
							string name = h.Key.ToString(), value = h.Value == null ? "" : h.Value.ToString();
							if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = value;
							else request.Headers.TryAddWithoutValidation(name, value);
						}
					content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
					request.Content = content;
				}
				else if (headers != null)
					foreach (DictionaryEntry h in headers)
						request.Headers.TryAddWithoutValidation(h.Key.ToString(), h.Value == null ? "" : h.Value.ToString());
			}
			catch (Exception e)
			{
				Finish(null, e.Message);
				return;
			}
			Task.Run(() => Send(request));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await Http.Client().SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					lock (m_Lock) m_Charset = response.Content.Headers.ContentType == null ? null : response.Content.Headers.ContentType.CharSet;
					int code = (int)response.StatusCode;
					string error = code >= 200 && code < 300 ? null : code + " " + response.ReasonPhrase;
					Finish(body, error);
				}
			}
			catch (Exception e)
			{
				Exception inner = e;
				while (inner.InnerException != null) inner = inner.InnerException;
				Finish(null, "Couldn't connect to host: " + inner.Message);
			}
			finally
			{
				request.Dispose();
			}
		}

		void Finish(byte[] body, string error)
		{
			lock (m_Lock)
			{
				m_Bytes = body ?? new byte[0];
				m_Error = error;
			}
			m_IsDone = true;
		}

		public bool isDone { get { return m_IsDone; } }
		// Null on success; a message on a failed connection or a status that is not 2xx.
		public string error
		{
			get { lock (m_Lock) return m_IsDone ? m_Error : null; }
		}

		public byte[] bytes
		{
			get { lock (m_Lock) return m_IsDone ? m_Bytes : new byte[0]; }
		}

		public string text
		{
			get
			{
				byte[] b;
				string charset;
				lock (m_Lock)
				{
					if (!m_IsDone) return "";
					b = m_Bytes;
					charset = m_Charset;
				}
				Encoding enc = Encoding.UTF8;
				if (!string.IsNullOrEmpty(charset))
				{
					try { enc = Encoding.GetEncoding(charset.Trim('"')); }
					catch (ArgumentException) { }
				}
				string s = enc.GetString(b);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		// A blank texture (images are not decoded).
		public Texture2D texture
		{
			get
			{
				// The texture is made on the first read and the same one is handed back on every
				// later read, unlike Unity, where each read of texture allocates a new Texture2D.
				if (m_Texture == null)
				{
					m_Texture = new Texture2D(8, 8);
					m_Texture.name = url;
				}
				return m_Texture;
			}
		}
		// Form-style percent-encoding, as Unity escapes: a space becomes '+'.
		public static string EscapeURL(string s)
		{
			Encoding e = Encoding.UTF8;
			if (s == null) return null;
			StringBuilder sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
					sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(((int)b).ToString("X2"));
			}
			return sb.ToString();
		}

		// Undoes EscapeURL: '+' is a space, %XX a byte (a broken escape is kept as written).
		public static string UnEscapeURL(string s)
		{
			Encoding e = Encoding.UTF8;
			if (s == null) return null;
			if (s.IndexOf('%') < 0 && s.IndexOf('+') < 0) return s;
			List<byte> bytes = new List<byte>();
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '%' && i + 2 < s.Length && IsHex(s[i + 1]) && IsHex(s[i + 2]))
				{
					bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
					i += 2;
					continue;
				}
				if (bytes.Count > 0)
				{
					sb.Append(e.GetString(bytes.ToArray()));
					bytes.Clear();
				}
				sb.Append(c == '+' ? ' ' : c);
			}
			if (bytes.Count > 0) sb.Append(e.GetString(bytes.ToArray()));
			return sb.ToString();
		}

		static bool IsHex(char c) { return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'); }
	}

	// One HttpClient per proxy setting, the proxy read from http_proxy (https_proxy for https).
	internal static class Http
	{
		static readonly Dictionary<string, HttpClient> s_Clients = new Dictionary<string, HttpClient>();

		static string Env(string name)
		{
			string v = Environment.GetEnvironmentVariable(name);
			if (string.IsNullOrEmpty(v)) v = Environment.GetEnvironmentVariable(name.ToUpperInvariant());
			return string.IsNullOrEmpty(v) ? null : v;
		}

		static Uri ProxyUri(string value)
		{
			if (value == null) return null;
			if (!value.Contains("://")) value = "http://" + value;
			Uri u;
			return Uri.TryCreate(value, UriKind.Absolute, out u) ? u : null;
		}

		internal static HttpClient Client()
		{
			Uri http = ProxyUri(Env("http_proxy"));
			Uri https = ProxyUri(Env("https_proxy")) ?? http;
			string key = (http == null ? "" : http.ToString()) + "|" + (https == null ? "" : https.ToString());
			lock (s_Clients)
			{
				HttpClient c;
				if (s_Clients.TryGetValue(key, out c)) return c;
				HttpClientHandler handler = new HttpClientHandler();
				handler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
				if (http != null || https != null)
				{
					handler.UseProxy = true;
					handler.Proxy = new EnvironmentProxy(http, https);
				}
				else handler.UseProxy = false;
				c = new HttpClient(handler);
				c.Timeout = TimeSpan.FromSeconds(60);
				s_Clients[key] = c;
				return c;
			}
		}

		// Every host but a loopback one goes through the proxy.
		sealed class EnvironmentProxy : IWebProxy
		{
			readonly Uri m_Http;
			readonly Uri m_Https;

			public EnvironmentProxy(Uri aHttp, Uri aHttps)
			{
				m_Http = aHttp;
				m_Https = aHttps;
			}

			public ICredentials Credentials { get; set; }

			public Uri GetProxy(Uri destination)
			{
				Uri p = destination.Scheme == Uri.UriSchemeHttps ? m_Https : m_Http;
				return p ?? destination;
			}

			public bool IsBypassed(Uri host)
			{
				if (host.IsLoopback) return true;
				return (host.Scheme == Uri.UriSchemeHttps ? m_Https : m_Http) == null;
			}
		}
	}
}
