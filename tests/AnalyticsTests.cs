/*
 * Runs MelroLio against a local AnalyticsServer on a loopback port, reads what the server wrote to
 * its events file, and checks the log lines of GADefault. The constructor picks the port and
 * stores the server URL in PlayerPrefs before any scene loads. Each test calls serve when it wants
 * the server up, and Dispose stops the server before the base resets the engine.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// MelroLio against the local analytics server on a free port, and GADefault's hits.
public class AnalyticsTests : EngineTest, IDisposable {
	readonly string folder;
	readonly int port;
	AnalyticsServer server;

	public AnalyticsTests() {
		folder = Path.Combine(Application.persistentDataPath, "server");
		// Port 0 makes the system choose a free port; the listener is stopped at once so
		// AnalyticsServer can bind that port later.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		PlayerPrefs.SetString("MelroLioServerUrl", "http://127.0.0.1:" + port + "/dataLogger");
	}

	/// <summary>
	/// Hides the base Dispose, which is not virtual; because this class lists IDisposable again,
	/// xUnit's call through the interface reaches this method, which then calls the base.
	/// </summary>
	public new void Dispose() {
		if (server != null) server.Stop();
		base.Dispose();
	}

	void serve() {
		server = new AnalyticsServer(port, folder);
		server.Start();
	}

	string received() {
		string file = Path.Combine(folder, Application.productName + ".events");
		return File.Exists(file) ? File.ReadAllText(file) : "";
	}

	// Runs frames, giving the requests time to finish, until done holds.
	void until(Func<bool> done) {
		// At most 300 frames with 10 ms sleeps, about 3 seconds for the background requests,
		// before the final assert fails.
		for (int i = 0; i < 300 && !done(); i++) {
			Engine.RunFrame();
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	[Fact]
	public void queuedEventsReachTheServerOnQuitAndWaitWhileItIsDown() {
		serve();
		load("MainMenu");
		MelroLio.addValue("score", "5");
		restart();
		Assert.Equal("user1", PlayerPrefs.GetString("MelroLioUserLogin"));
		Assert.Contains("user1\tdeviceType\tDesktop\t", received());
		Assert.Contains("user1\tscore\t5\t", received());
		load("MainMenu");
		Assert.Contains("events loaded:0 - 0", log);

		server.Stop();
		MelroLio.addValue("offline", "1");
		restart();
		load("MainMenu");
		Assert.Contains("events loaded:3 - 0", log);
		serve();
		restart();
		Assert.Contains("user1\toffline\t1\t", received());
		Assert.Empty(errors);
	}

	[Fact]
	public void daemonRetriesAfterAFailureOrADenialAndSendsOldEvents() {
		PlayerPrefs.SetInt("deviceInfoSent", 1);
		File.WriteAllText(Application.persistentDataPath + "/analytics",
			"<ArrayOfEvents><Events><events><event name=\"old\" value=\"1\" time=\"0\" /></events></Events><Events /></ArrayOfEvents>");
		load("MainMenu");
		// Ten seconds per frame lets time-based retries come due quickly; two "start sending"
		// lines mean a send was retried while no server listened.
		Time.deltaTime = 10;
		until(() => log.FindAll(s => s == "start sending").Count > 1);

		PlayerPrefs.SetString("MelroLioUserLogin", "nobody");
		serve();
		until(() => log.Contains(" server side problem2"));
		PlayerPrefs.SetString("MelroLioUserLogin", "");
		until(() => PlayerPrefs.GetString("MelroLioUserLogin") == "user1");
		Assert.Contains("user1\told\t1\t0", received());
	}

	[Fact]
	public void gaDefaultLogsStartGameAndEventsUntilDestroyed() {
		load("MainMenu");
		Assert.Contains("GA session started", log);
		Assert.Contains("GA event: category=StartGame action=game name : " + Application.productName + ", game version : "
			+ Application.version + ", game platform : LinuxPlayer, system lang : " + Application.systemLanguage + " label= value=0", log);
		GADefault.logEventStatic("race", "end", "fuel", 3);
		Assert.Contains("GA event: category=race action=end label=fuel value=3", log);
		Engine.Quit();
		Assert.Contains("GA session stopped", log);
		int count = log.Count;
		GADefault.logEventStatic("race", "end", "fuel", 3);
		Assert.Equal(count, log.Count);
	}
}
