// Stand-in for the Unity engine: WWW and WWWForm, doing real HTTP(S) through System.Net.Http (and file:// reads),
// in the background: poll isDone or yield the WWW from a coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		private readonly List<(string name, byte[] data, string fileName, string mime)> m_Fields = new List<(string, byte[], string, string)>();
		private readonly string m_Boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N");
		private bool m_Multipart;

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e) { m_Fields.Add((fieldName, e.GetBytes(value ?? ""), null, null)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			m_Multipart = true;
			m_Fields.Add((fieldName, contents ?? new byte[0], fileName ?? "file.dat", mimeType ?? "application/octet-stream"));
		}

		public Dictionary<string, string> headers
		{
			get
			{
				var h = new Dictionary<string, string>();
				h["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				var ms = new MemoryStream();
				if (!m_Multipart)
				{
					bool first = true;
					foreach (var f in m_Fields)
					{
						string part = (first ? "" : "&") + WWW.EscapeURL(f.name) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.data));
						byte[] b = Encoding.UTF8.GetBytes(part);
						ms.Write(b, 0, b.Length);
						first = false;
					}
					return ms.ToArray();
				}
				foreach (var f in m_Fields)
				{
					var sb = new StringBuilder();
					sb.Append("--").Append(m_Boundary).Append("\r\n");
					sb.Append("Content-Disposition: form-data; name=\"").Append(f.name).Append('"');
					if (f.fileName != null) sb.Append("; filename=\"").Append(f.fileName).Append('"');
					sb.Append("\r\n");
					sb.Append("Content-Type: ").Append(f.mime ?? "text/plain; charset=\"utf-8\"").Append("\r\n\r\n");
					byte[] head = Encoding.UTF8.GetBytes(sb.ToString());
					ms.Write(head, 0, head.Length);
					ms.Write(f.data, 0, f.data.Length);
					ms.Write(new byte[] { 13, 10 }, 0, 2);
				}
				byte[] tail = Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n");
				ms.Write(tail, 0, tail.Length);
				return ms.ToArray();
			}
		}
	}

	public sealed class WWW : IDisposable
	{
		private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

		private readonly Task m_Task;
		private byte[] m_Bytes;
		private string m_Error;
		private string m_Text;
		private string m_LocalFolder;
		private Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
		private AssetBundle m_Bundle;
		private bool m_Disposed;

		public WWW(string url) : this(url, null, null, false) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers, true) { }
		public WWW(string url, byte[] postData) : this(url, postData, null, true) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, true) { }

		[Obsolete("This overload is deprecated. Use UnityEngine.WWW.WWW(string, byte[], System.Collections.Generic.Dictionary<string, string>) instead.")]
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, ToDictionary(headers), true) { }

		private static Dictionary<string, string> ToDictionary(Hashtable h)
		{
			var d = new Dictionary<string, string>();
			if (h != null) foreach (DictionaryEntry e in h) d[e.Key.ToString()] = e.Value == null ? "" : e.Value.ToString();
			return d;
		}

		private WWW(string url, byte[] postData, Dictionary<string, string> headers, bool post)
		{
			this.url = url;
			m_Task = Task.Run(() => Fetch(url, postData, headers, post));
		}

		private async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers, bool post)
		{
			try
			{
				if (url != null && url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
				{
					string path = LocalPath(url);
					if (Directory.Exists(path)) { m_LocalFolder = path; m_Bytes = new byte[0]; return; }
					if (!File.Exists(path)) { m_Error = "Couldn't open file " + path; return; }
					m_Bytes = File.ReadAllBytes(path);
					return;
				}
				Uri uri;
				if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { m_Error = "Malformed URL: " + url; return; }
				using (var req = new HttpRequestMessage(post ? HttpMethod.Post : HttpMethod.Get, uri))
				{
					string contentType = null;
					if (headers != null)
						foreach (var kv in headers)
						{
							if (string.Equals(kv.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = kv.Value; continue; }
							req.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
						}
					if (post)
					{
						req.Content = new ByteArrayContent(postData ?? new byte[0]);
						req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
					}
					using (HttpResponseMessage resp = await s_Client.SendAsync(req).ConfigureAwait(false))
					{
						var h = new Dictionary<string, string>();
						h["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
						foreach (var kv in resp.Headers) h[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
						foreach (var kv in resp.Content.Headers) h[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
						m_ResponseHeaders = h;
						m_Bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				Exception inner = e is AggregateException ae && ae.InnerException != null ? ae.InnerException : e;
				m_Error = inner is TaskCanceledException ? "Request timeout" : inner.Message;
				if (m_Bytes == null) m_Bytes = new byte[0];
			}
			finally
			{
				if (m_Bytes == null) m_Bytes = new byte[0];
			}
		}

		/// <summary>The file a file: URL names, as Unity reads it: any number of slashes after "file:", then an absolute
		/// path ("file:///C:/x" on Windows, "file:///tmp/x" or "file:////tmp/x" on Unix).</summary>
		private static string LocalPath(string url)
		{
			string p = Uri.UnescapeDataString(url.Substring(5)).TrimStart('/');
			if (p.StartsWith("localhost/", StringComparison.OrdinalIgnoreCase)) p = p.Substring(10).TrimStart('/');
			bool drive = p.Length >= 2 && p[1] == ':' && char.IsLetter(p[0]);
			return drive ? p : "/" + p;
		}

		public string url { get; private set; }
		public bool isDone { get { return m_Task.IsCompleted; } }
		/// <summary>
		/// Gives only 0 until the request ends and 1 afterwards. Unity instead reports the fraction
		/// downloaded so far. uploadProgress behaves the same way.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		/// <summary>
		/// Counts nothing until the request ends, unlike Unity, which counts bytes as they arrive.
		/// </summary>
		public int bytesDownloaded { get { return isDone && m_Bytes != null ? m_Bytes.Length : 0; } }
		public int size { get { return bytesDownloaded; } }

		/// <summary>null while running or when done without error; the error text otherwise.</summary>
		public string error { get { return isDone ? m_Error : null; } }

		/// <summary>Empty until done.</summary>
		public byte[] bytes { get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; } }

		public string text
		{
			get
			{
				if (!isDone) return "";
				if (m_Text == null)
				{
					byte[] b = m_Bytes ?? new byte[0];
					int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
					m_Text = Encoding.UTF8.GetString(b, skip, b.Length - skip);
				}
				return m_Text;
			}
		}

		public Dictionary<string, string> responseHeaders { get { return isDone ? m_ResponseHeaders : new Dictionary<string, string>(); } }

		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				if (!t.LoadImage(bytes)) t.Resize(8, 8);
				return t;
			}
		}

		/// <summary>
		/// Returns the same readable texture as texture, whereas Unity returns one whose pixels
		/// cannot be read back.
		/// </summary>
		public Texture2D textureNonReadable { get { return texture; } }

		public void LoadImageIntoTexture(Texture2D tex) { if (tex != null) tex.LoadImage(bytes); }

		public AudioClip audioClip { get { return GetAudioClip(true); } }
		/// <summary>
		/// Blocks until the request ends and returns a clip that carries only a name taken from the
		/// URL. The 3D, streaming and audio-type arguments are ignored, unlike Unity, which decodes
		/// the downloaded audio.
		/// </summary>
		public AudioClip GetAudioClip(bool threeD) { Wait(); return new AudioClip { m_Name = Path.GetFileNameWithoutExtension(url ?? "") }; }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(threeD); }
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return GetAudioClip(threeD); }

		/// <summary>A folder reached by file:// is a bundle of its files; downloaded bytes make an empty bundle. Waits for the end.</summary>
		public AssetBundle assetBundle
		{
			get
			{
				Wait();
				if (m_Bundle == null && m_Error == null) m_Bundle = new AssetBundle(m_LocalFolder);
				return m_Bundle;
			}
		}

		/// <summary>
		/// Stored only; nothing here uses it, while Unity uses it to set the priority of asset
		/// bundle decompression.
		/// </summary>
		public ThreadPriority threadPriority { get; set; }

		private void Wait()
		{
			if (!m_Task.IsCompleted) m_Task.Wait();
		}

		/// <summary>
		/// Only sets a flag, so a request still running carries on, whereas Unity's Dispose aborts
		/// it.
		/// </summary>
		public void Dispose() { m_Disposed = true; }

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		public static string EscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			var sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s))
			{
				char c = (char)b;
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
				else if (c == ' ') sb.Append('+');
				else sb.Append('%').Append(((int)b).ToString("x2"));
			}
			return sb.ToString();
		}

		public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s, Encoding e)
		{
			if (s == null) return null;
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		/// <summary>
		/// Ignores the version and caches nothing, always starting a fresh download, unlike Unity,
		/// which serves a cached asset bundle of that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}

	public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21 }

	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
}

namespace UnityEngine
{
	/// <summary>An ICMP ping to an IP address, sent in the background (System.Net.NetworkInformation).
	/// time is the round trip in milliseconds once isDone, -1 when no answer came (isDone is then true as well).</summary>
	public sealed class Ping
	{
		private volatile bool m_Done;
		private int m_Time = -1;

		public Ping(string address)
		{
			ip = address;
			System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					using (var p = new System.Net.NetworkInformation.Ping())
					{
						var reply = await p.SendPingAsync(address, 5000).ConfigureAwait(false);
						if (reply.Status == System.Net.NetworkInformation.IPStatus.Success) m_Time = (int)reply.RoundtripTime;
					}
				}
				catch (Exception) { }
				finally { m_Done = true; }
			});
		}

		public bool isDone { get { return m_Done; } }
		public int time { get { return m_Done ? m_Time : -1; } }
		public string ip { get; private set; }
		public void DestroyPing() { }
	}
}
