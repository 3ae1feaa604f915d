// Stand-in for the Unity engine (headless): WWW (no network: files, and http(s) URLs read from the UNITY_WWW_ROOT folder).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// Usable as `yield return www` (resumes on a later frame, once isDone).
	public class WWW : CustomYieldInstruction
	{
		byte[] m_Bytes;
		string m_Error;
		bool m_Done;

		// Plain paths and file:// URLs read the file. http(s) reads <UNITY_WWW_ROOT>/<host>/<path without query>;
		// a missing file, or no root set, answers "404 Not Found".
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
			if (string.IsNullOrEmpty(root))
			{
				m_Error = "404 Not Found";
				m_Done = true;
				return;
			}
			ReadFile(Path.Combine(root, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/')), "404 Not Found");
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

		public bool isDone
		{
			get { return m_Done; }
		}

		public override bool keepWaiting
		{
			get { return !isDone; }
		}

		// null when the request went fine.
		public string error
		{
			get { return m_Error; }
		}

		public byte[] bytes
		{
			get { return m_Bytes ?? new byte[0]; }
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
