using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using StandIns;
using Xunit;

// The tests share the process's environment (store folder, http_proxy): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Support {
	// As in App.config, where DaldaTiaWS and GmailFeed read their addresses.
	public const int LicencePort = 18731, GmailPort = 18732;
	private static LicenceServer licence;

	public static string NewFolder() {
		return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
	}

	// Points ApplicationStorage at an empty folder, away from the user's real store.
	public static void NewStore() {
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
	}

	public static void StartLicenceServer() {
		if (licence == null) licence = new LicenceServer(LicencePort);
	}

	public static int FreePort() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	// Serves each request with handle on 127.0.0.1 and gives the base address.
	public static string Serve(Action<HttpListenerContext> handle) {
		string url = "http://127.0.0.1:" + FreePort() + "/";
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(delegate() {
			while (true) {
				HttpListenerContext context = listener.GetContext();
				handle(context);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return url;
	}

	public static void Write(HttpListenerContext context, string text) {
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
	}

	public static T Get<T>(object owner, string field) {
		return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}
}
