// Stand-in for Unity's WWW and WWWForm: a real HTTP request with .NET's HTTP client; file:// reads
// the file. The setting STANDIN_SERVER (a base address such as http://127.0.0.1:8123) sends every
// http address there, path and query kept. Not Unity.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField (string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
		public void AddField (string name, int value) { AddField(name, value.ToString()); }
		internal HttpContent Content () { return new FormUrlEncodedContent(fields); }
		public byte[] data { get { return Content().ReadAsByteArrayAsync().Result; } }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		byte[] body = new byte[0];
		string err;
		public string url { get; private set; }

		public WWW (string url) : this(url, (WWWForm)null) { }
		public WWW (string url, WWWForm form)
		{
			this.url = url;
			task = Fetch(url, form == null ? null : form.Content());
		}
		public WWW (string url, byte[] postData)
		{
			this.url = url;
			task = Fetch(url, postData == null ? null : new ByteArrayContent(postData));
		}

		// the address the request really goes to
		internal static string Route (string url)
		{
			string server = Environment.GetEnvironmentVariable("STANDIN_SERVER");
			if (string.IsNullOrEmpty(server) || !(url.StartsWith("http://") || url.StartsWith("https://"))) return url;
			Uri u = new Uri(url);
			return server.TrimEnd('/') + u.PathAndQuery;
		}

		async Task Fetch (string address, HttpContent content)
		{
			try
			{
				if (address.StartsWith("file://"))
				{
					string path = "/" + address.Substring(7).TrimStart('/');
					body = await System.IO.File.ReadAllBytesAsync(path);
					return;
				}
				HttpResponseMessage r = content == null ? await client.GetAsync(Route(address)) : await client.PostAsync(Route(address), content);
				body = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				err = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		/// <summary>
		/// progress is only ever 0 or 1 here; Unity's WWW reports values in between while a
		/// download runs.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public string error { get { task.Wait(); return err; } }
		public byte[] bytes { get { task.Wait(); return body; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void LoadImageIntoTexture (Texture2D tex) { tex.LoadImage(bytes); }
		public void Dispose () { }
	}
}
