// Stand-in for the Unity engine (headless): WWW (files; http(s) from the UNITY_WWW_ROOT folder, else fetched for real).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// Usable as `yield return www` (resumes on a later frame, once isDone).
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		Task<byte[]> m_Request;
		byte[] m_Bytes;
		string m_Error;
		bool m_Done;

		// Plain paths and file:// URLs read the file. http(s): with UNITY_WWW_ROOT set, <root>/<host>/<path without query>
		// (missing: "404 Not Found"); without it, a real request with a short timeout.
		public WWW(string url)
		{
			Uri uri;
			bool web = Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
			if (!web)
			{
				string path = uri != null && uri.IsFile ? uri.LocalPath : url;
				ReadFile(path, "Cannot open file " + path);
				return;
			}
			string root = Environment.GetEnvironmentVariable("UNITY_WWW_ROOT");
			if (!string.IsNullOrEmpty(root))
			{
				string local = Path.Combine(root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
				ReadFile(local, "404 Not Found");
				return;
			}
			m_Request = Fetch(url);
		}

		void ReadFile(string path, string missing)
		{
			try
			{
				m_Bytes = File.ReadAllBytes(path);
			}
			catch (Exception)
			{
				m_Error = missing;
			}
			m_Done = true;
		}

		static async Task<byte[]> Fetch(string url)
		{
			using (HttpResponseMessage response = await s_Http.GetAsync(url).ConfigureAwait(false))
			{
				if (!response.IsSuccessStatusCode)
				{
					throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				}
				return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
			}
		}

		void Poll()
		{
			if (m_Done || m_Request == null || !m_Request.IsCompleted)
			{
				return;
			}
			if (m_Request.IsCompletedSuccessfully)
			{
				m_Bytes = m_Request.Result;
			}
			else
			{
				Exception e = m_Request.Exception != null ? m_Request.Exception.GetBaseException() : null;
				m_Error = e is TaskCanceledException ? "Request timeout" : (e != null ? e.Message : "Request failed");
			}
			m_Done = true;
		}

		public bool isDone
		{
			get
			{
				Poll();
				return m_Done;
			}
		}

		public override bool keepWaiting
		{
			get { return !isDone; }
		}

		// null when the request went fine.
		public string error
		{
			get
			{
				Poll();
				return m_Error;
			}
		}

		public byte[] bytes
		{
			get
			{
				Poll();
				return m_Bytes ?? new byte[0];
			}
		}

		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
	}
}
