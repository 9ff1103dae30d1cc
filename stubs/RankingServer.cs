// Stand-in for the game's ranking server: an in-memory HTTP server on 127.0.0.1 (free port).
// POST ranking/send (app_id, type, condition ALL|BEST, point) -> "OK";
// GET ranking/list?app_id=&order=DESC|ASC&num= -> the top points, one per line. Else 400.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

/// <summary>
/// In-memory ranking server; points are kept per app id.
/// </summary>
public class RankingServer
{
	HttpListener m_Listener;
	Thread m_Thread;
	readonly Dictionary<string, List<int>> m_Points = new Dictionary<string, List<int>>();

	/// <summary>Base URL, e.g. "http://127.0.0.1:PORT/" (set by Start).</summary>
	public string Url { get; private set; }

	/// <summary>Starts listening on a free port and answering on a background thread.</summary>
	public void Start()
	{
		TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
		tcp.Start();
		int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
		tcp.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		m_Listener = new HttpListener();
		m_Listener.Prefixes.Add(Url);
		m_Listener.Start();
		m_Thread = new Thread(Loop) { IsBackground = true };
		m_Thread.Start();
	}

	/// <summary>Stops listening and waits for the thread to end.</summary>
	public void Stop()
	{
		if (m_Listener == null) return;
		m_Listener.Close();
		m_Thread.Join();
		m_Listener = null;
	}

	void Loop()
	{
		HttpListener listener = m_Listener;
		while (true)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); }
			catch { return; }
			try
			{
				string body = Answer(c.Request);
				byte[] bytes = Encoding.UTF8.GetBytes(body ?? "Bad Request");
				c.Response.StatusCode = body == null ? 400 : 200;
				c.Response.ContentType = "text/plain; charset=utf-8";
				c.Response.ContentLength64 = bytes.Length;
				c.Response.OutputStream.Write(bytes, 0, bytes.Length);
				c.Response.Close();
			}
			catch { c.Response.Abort(); }
		}
	}

	// The answer's text, or null for a bad request.
	string Answer(HttpListenerRequest req)
	{
		var q = HttpUtility.ParseQueryString(req.HttpMethod == "POST" ? new StreamReader(req.InputStream).ReadToEnd() : req.Url.Query);
		string app = q["app_id"], cond = q["condition"], order = q["order"];
		int n;
		List<int> list;
		if (string.IsNullOrEmpty(app)) return null;
		if (!m_Points.TryGetValue(app, out list)) list = new List<int>();
		if (req.Url.AbsolutePath == "/ranking/send" && int.TryParse(q["point"], out n) && (cond == "ALL" || cond == "BEST"))
		{
			// BEST keeps a point only when it beats every point kept for the app.
			if (cond == "ALL" || list.All(p => p < n)) list.Add(n);
			m_Points[app] = list;
			return "OK";
		}
		if (req.Url.AbsolutePath == "/ranking/list" && int.TryParse(q["num"], out n) && n >= 0 && (order == "DESC" || order == "ASC"))
			return string.Join("\n", (order == "ASC" ? list.OrderBy(p => p) : list.OrderByDescending(p => p)).Take(n));
		return null;
	}
}
