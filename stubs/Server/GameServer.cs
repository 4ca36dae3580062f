// Stand-in for the game's servers, on 127.0.0.1: not the real servers. The licence server
// (PassCheck.php) always refuses; NetCheck.php answers OK; GetAds.php answers the ads of ads.json,
// up to AddCount, leaving out the asking AppID; every .png address is a blank placeholder picture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	// a blank 256 x 256 picture
	static readonly byte[] Blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAQAAAAEACAYAAABccqhmAAABFUlEQVR42u3BMQEAAADCoPVP7WsIoAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAeAMBPAAB2ClDBAAAAABJRU5ErkJggg==");

	readonly HttpListener listener = new HttpListener();
	public readonly string Address;
	// every request: its path and form, as printed
	public readonly List<string> Requests = new List<string>();

	public GameServer (int port)
	{
		Address = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Address);
		listener.Start();
		Task.Run(Serve);
	}

	public static void Main (string[] args)
	{
		GameServer server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 8123);
		Console.WriteLine("serving on " + server.Address + " (set STANDIN_SERVER to it); Enter stops");
		Console.ReadLine();
		server.Dispose();
	}

	async Task Serve ()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			try { Answer(c); }
			catch (Exception e) { c.Response.StatusCode = 500; Write(c, e.Message); }
		}
	}

	void Answer (HttpListenerContext c)
	{
		string path = c.Request.Url.AbsolutePath;
		Dictionary<string, string> form = Form(c.Request);
		string line = path + " " + string.Join("&", form.Select(kv => kv.Key + "=" + kv.Value));
		lock (Requests) Requests.Add(line);
		Console.WriteLine(line);
		if (path.EndsWith("/PassCheck.php")) Write(c, "NotFound");
		else if (path.EndsWith("/NetCheck.php")) Write(c, "OK");
		else if (path.EndsWith("/GetAds.php")) Write(c, Ads(form));
		else if (path.EndsWith(".png"))
		{
			c.Response.ContentType = "image/png";
			c.Response.OutputStream.Write(Blank, 0, Blank.Length);
			c.Response.Close();
		}
		else { c.Response.StatusCode = 404; Write(c, "Not Found"); }
	}

	static Dictionary<string, string> Form (HttpListenerRequest r)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		if (!r.HasEntityBody) return form;
		string body = new StreamReader(r.InputStream, Encoding.UTF8).ReadToEnd();
		foreach (string pair in body.Split('&'))
		{
			string[] kv = pair.Split('=');
			if (kv.Length == 2) form[WebUtility.UrlDecode(kv[0])] = WebUtility.UrlDecode(kv[1]);
		}
		return form;
	}

	// {"Apps":{"App1":{...},"App2":{...}}}
	static string Ads (Dictionary<string, string> form)
	{
		string asking = form.ContainsKey("AppID") ? form["AppID"] : "";
		int count;
		if (!form.ContainsKey("AddCount") || !int.TryParse(form["AddCount"], out count)) count = 0;
		string file = Path.Combine(AppContext.BaseDirectory, "ads.json");
		Dictionary<string, Dictionary<string, string>> apps = new Dictionary<string, Dictionary<string, string>>();
		foreach (Dictionary<string, string> app in JsonSerializer.Deserialize<List<Dictionary<string, string>>>(File.ReadAllText(file)))
			if (app["ID"] != asking && apps.Count < count) apps["App" + (apps.Count + 1)] = app;
		return JsonSerializer.Serialize(new Dictionary<string, object> { { "Apps", apps } });
	}

	static void Write (HttpListenerContext c, string text)
	{
		byte[] b = Encoding.UTF8.GetBytes(text);
		c.Response.OutputStream.Write(b, 0, b.Length);
		c.Response.Close();
	}

	public void Dispose () { listener.Close(); }
}
