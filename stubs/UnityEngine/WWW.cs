// A plain stand-in of the engine's WWW and media classes (WWW, AudioClip, Texture, Texture2D,
// TextureFormat), written from the callers in src/. A WWW request runs synchronously, so game-time
// frames stay deterministic, and always goes to the base URL in the environment variable
// WWW_BASE_URL (default http://localhost:8087, the stand-in news server in stubs/NewsServer),
// keeping the original URL's path and query; nothing ever goes to the original host.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		public const string BaseUrlVariable = "WWW_BASE_URL";
		public const string DefaultBaseUrl = "http://localhost:8087";
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public readonly string url;
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public AudioClip audioClip { get { return AudioClip.FromWav(bytes, Path.GetFileName(url.Split('?')[0])); } }

		public WWW(string url)
		{
			this.url = url;
			bytes = new byte[0];
			try
			{
				using (HttpResponseMessage r = client.Send(new HttpRequestMessage(HttpMethod.Get, Route(url))))
				{
					MemoryStream body = new MemoryStream();
					r.Content.ReadAsStream().CopyTo(body);
					if (r.IsSuccessStatusCode) bytes = body.ToArray();
					else error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
			isDone = true;
		}

		// The configured base URL plus the original path and query.
		private static string Route(string url)
		{
			string b = Environment.GetEnvironmentVariable(BaseUrlVariable);
			if (string.IsNullOrEmpty(b)) b = DefaultBaseUrl;
			return b.TrimEnd('/') + new Uri(url).PathAndQuery;
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }

		// Sets the texture's size from the PNG header of the body; anything not PNG is ignored.
		public void LoadImageIntoTexture(Texture2D tex)
		{
			byte[] b = bytes;
			if (tex == null || b.Length < 24 || b[0] != 0x89 || Encoding.ASCII.GetString(b, 1, 3) != "PNG"
				|| Encoding.ASCII.GetString(b, 12, 4) != "IHDR") return;
			tex.width = BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(16));
			tex.height = BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(20));
		}
	}

	public class AudioClip
	{
		public string name = string.Empty;
		public bool isReadyToPlay;
		public int frequency, channels, samples;
		public float length;

		// Parses the RIFF/WAVE "fmt " and "data" chunks; returns null when the bytes are not WAV.
		// A chunk size running past the end (as in streamed WAV) is cut to the bytes present.
		public static AudioClip FromWav(byte[] b, string name)
		{
			if (b == null || b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF"
				|| Encoding.ASCII.GetString(b, 8, 4) != "WAVE") return null;
			int ch = 0, rate = 0, bits = 0, data = -1;
			for (int p = 12; p + 8 <= b.Length; )
			{
				string id = Encoding.ASCII.GetString(b, p, 4);
				long len = BinaryPrimitives.ReadUInt32LittleEndian(b.AsSpan(p + 4));
				p += 8;
				if (len > b.Length - p) len = b.Length - p;
				if (id == "fmt " && len >= 16)
				{
					ch = BinaryPrimitives.ReadInt16LittleEndian(b.AsSpan(p + 2));
					rate = BinaryPrimitives.ReadInt32LittleEndian(b.AsSpan(p + 4));
					bits = BinaryPrimitives.ReadInt16LittleEndian(b.AsSpan(p + 14));
				}
				else if (id == "data") data = (int)len;
				p += (int)len + (int)(len & 1);
			}
			if (ch <= 0 || rate <= 0 || bits <= 0 || data < 0) return null;
			AudioClip c = new AudioClip { name = name ?? string.Empty, frequency = rate, channels = ch, isReadyToPlay = true };
			c.samples = data / (ch * ((bits + 7) / 8));
			c.length = (float)c.samples / rate;
			return c;
		}
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12 }

	public class Texture
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public readonly TextureFormat format;
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height; this.format = format;
		}
	}
}
