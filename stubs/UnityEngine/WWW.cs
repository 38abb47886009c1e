// Stand-in for the Unity engine: WWW. It fetches for real, but only from this machine: the map file that
// the setting PET_WWW_MAP names (default www.map beside the host) maps each address prefix to a folder
// (relative to the map file) or to a server on 127.0.0.1. An address that no line maps gives an error.
// Written for this project's host; it is not Unity's code.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly string MapFile = Environment.GetEnvironmentVariable("PET_WWW_MAP") ?? Path.Combine(AppContext.BaseDirectory, "www.map");
		private readonly byte[] data;

		public WWW(string url)
		{
			try
			{
				data = Fetch(url);
				if (data == null)
					error = "404 Not Found";
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			this.url = url;
		}

		public string url { get; }
		public string error { get; }
		public bool isDone { get { return true; } }
		public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data ?? new byte[0]; } }

		// The picture is not decoded: a blank texture named after the file stands for it.
		public Texture2D texture
		{
			get { return data == null ? null : new Texture2D { name = Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath)) }; }
		}

		public void Dispose() { }

		private static byte[] Fetch(string url)
		{
			if (!File.Exists(MapFile))
				throw new Exception("Could not resolve host: no WWW map at " + MapFile);
			foreach (string line in File.ReadAllLines(MapFile))
			{
				int eq = line.IndexOf(" = ", StringComparison.Ordinal);
				if (line.TrimStart().StartsWith("#") || eq < 0)
					continue;
				string prefix = line.Substring(0, eq).Trim(), target = line.Substring(eq + 3).Trim();
				if (!url.StartsWith(prefix, StringComparison.Ordinal))
					continue;
				string rest = Uri.UnescapeDataString(url.Substring(prefix.Length).Split('?')[0]);
				if (target.StartsWith("http://127.0.0.1", StringComparison.Ordinal))
					using (HttpClient client = new HttpClient())
					{
						HttpResponseMessage response = client.GetAsync(target + rest).Result;
						return response.IsSuccessStatusCode ? response.Content.ReadAsByteArrayAsync().Result : null;
					}
				string path = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(MapFile)), target, rest);
				if (Directory.Exists(path))
					path = Path.Combine(path, "index.html");
				return File.Exists(path) ? File.ReadAllBytes(path) : null;
			}
			throw new Exception("Could not resolve host: " + new Uri(url).Host);
		}
	}
}
