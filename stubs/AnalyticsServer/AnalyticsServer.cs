// Stand-in for MelroLio's analytics server, listening on this machine only (127.0.0.1).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

public class AnalyticsServer {
	HttpListener listener = new HttpListener ();
	Dictionary<string, string> users = new Dictionary<string, string> ();
	string folder, usersFile;
	public string Url { get; private set; }

	public AnalyticsServer (int port, string folder) {
		this.folder = folder;
		usersFile = Path.Combine (folder, "users.txt");
		Url = "http://127.0.0.1:" + port + "/dataLogger";
		listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
		foreach (string line in File.Exists (usersFile) ? File.ReadAllLines (usersFile) : new string[0]) {
			string[] p = line.Split ('\t');
			if (p.Length == 2) users [p [0]] = p [1];
		}
	}

	public void Start () {
		Directory.CreateDirectory (folder);
		listener.Start ();
		new Thread (Loop) { IsBackground = true }.Start ();
	}

	public void Stop () {
		listener.Close ();
	}

	void Loop () {
		while (true) {
			HttpListenerContext ctx;
			try {
				ctx = listener.GetContext ();
			} catch {
				return;
			}
			try {
				string body = new StreamReader (ctx.Request.InputStream, Encoding.UTF8).ReadToEnd ();
				byte[] reply = Encoding.UTF8.GetBytes (Handle (HttpUtility.ParseQueryString (body)));
				ctx.Response.ContentType = "text/xml; charset=utf-8";
				ctx.Response.OutputStream.Write (reply, 0, reply.Length);
				ctx.Response.Close ();
			} catch (Exception e) {
				Console.WriteLine (e.Message);
				ctx.Response.Abort ();
			}
		}
	}

	string Handle (NameValueCollection form) {
		string login = form ["login"] ?? "", pass = form ["password"] ?? "", app = form ["applicationName"] ?? "";
		XmlDocument doc = new XmlDocument ();
		doc.XmlResolver = null;
		try {
			doc.LoadXml ((form ["data"] ?? "").TrimStart ('\uFEFF'));
		} catch (XmlException) {
			return Reply ("error", login, pass);
		}
		if (doc.DocumentElement.Name != "Events" || app == "" || app.IndexOfAny (Path.GetInvalidFileNameChars ()) >= 0) {
			return Reply ("error", login, pass);
		}
		if (login == "") {
			int n = users.Count + 1;
			while (users.ContainsKey ("user" + n)) n++;
			login = "user" + n;
			pass = Guid.NewGuid ().ToString ("N");
			users [login] = pass;
			File.AppendAllText (usersFile, login + "\t" + pass + "\n");
		} else if (!users.ContainsKey (login) || users [login] != pass) {
			Console.WriteLine (app + ": denied " + login);
			return Reply ("denied", login, pass);
		}
		StringBuilder lines = new StringBuilder ();
		XmlNodeList events = doc.SelectNodes ("/Events/events/event");
		foreach (XmlElement e in events) {
			lines.Append (login);
			foreach (string a in new[] { "name", "value", "time" }) lines.Append ("\t" + string.Join (" ", e.GetAttribute (a).Split ('\t', '\n', '\r')));
			lines.Append ('\n');
		}
		File.AppendAllText (Path.Combine (folder, app + ".events"), lines.ToString ());
		Console.WriteLine (app + ": " + events.Count + " events from " + login);
		return Reply ("ok", login, pass);
	}

	static string Reply (string status, string login, string pass) {
		return "<response><processSuccessfull>" + status + "</processSuccessfull><userLogin>" + SecurityElement.Escape (login)
			+ "</userLogin><userPass>" + SecurityElement.Escape (pass) + "</userPass></response>";
	}

	static void Main (string[] args) {
		int port = args.Length > 0 ? int.Parse (args [0]) : 8085;
		AnalyticsServer server = new AnalyticsServer (port, args.Length > 1 ? args [1] : Directory.GetCurrentDirectory ());
		server.Start ();
		Console.WriteLine ("Analytics server at " + server.Url + " (Enter to stop)");
		if (Console.ReadLine () == null) Thread.Sleep (Timeout.Infinite);
		server.Stop ();
	}
}
