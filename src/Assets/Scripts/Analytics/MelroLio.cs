/*
 * Collects named analytics events in a bounded in-memory queue, saves the queues to a file after
 * every change, and posts batches to a server as form fields. One persistent instance is reached
 * through the static addValue. A coroutine wakes every 10 seconds and starts a send once the
 * oldest pending event is older than the request timeout. Events move from queue into queueToSend
 * before posting. queueToSend is cleared only when the server's XML reply reports success, so a
 * failed batch stays and is retried. A reply can also replace the stored login, password and
 * server address in PlayerPrefs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Text;
using UnityEngine.UI;
using System;
using System.Collections;
using UnityEngine;

public class MelroLio : MonoBehaviour {
	public string applicationName;

	//credentials variables
	string userLogin =string.Empty;
	string userPass ="DefaultPass";
	string serverUrl ="http://analytics.example/dataLogger";
	string ignoreEvents=string.Empty;
	int requestTimeoutInSecond = 20;
	int maxSendCount = 50;
	int maxQueueCount = 250;

	//in PlayerPrefs
	public string userLoginPPVriableName="MelroLioUserLogin";
	public string userPassPPVriableName="MelroLioUserPass";
	public string serverUrlPPVriableName="MelroLioServerUrl";
	public string ignoreEventsPPVriableName="MelroLioSIgnoreEvents";
	public string requestTimeoutsPPVriableName="MelroLioRequestTimeouts";

	/// <summary>
	/// Events waiting to be batched, capped at maxQueueCount.
	/// </summary>
	Events queue = new Events();
	/// <summary>
	/// Batch being posted. It is kept until a successful reply clears it, so a retry resends the
	/// same events, topped up from queue.
	/// </summary>
	Events queueToSend = new Events();
	/// <summary>
	/// Set by the daemon before a send starts and cleared at the end of either sync method, so only
	/// one send runs at a time.
	/// </summary>
	bool isSendingData = false;

	/// <summary>
	/// Event timestamps are whole UTC seconds since this moment.
	/// </summary>
	public static readonly DateTime Jan1st1970 = new DateTime
		(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public Text logText;

	/// <summary>
	/// The static addValue ignores calls while no instance exists.
	/// </summary>
	private static MelroLio instance=null;

	public static void addValue (string varName, string varValue){
		if (instance != null) {
			instance.addValue0 (varName, varValue);
		}
	}

	void Awake(){
		if (logText != null) {
			logText.text = string.Empty;
		}
		// A second copy destroys its GameObject and throws, which also stops the rest of its
		// Awake.
		if (instance != null) {
			log("object already exist");
			Destroy(gameObject);
			throw new UnityException("Try to create second instance of MelroLio script. There can not be two MelroLio script !!!");
		}
		instance = this;

		DontDestroyOnLoad (gameObject);
		log ("PlayerPrefs.GetInt (deviceInfoSent, 0)=" + PlayerPrefs.GetInt ("deviceInfoSent", 0));
		// Device info is queued only on the first run, and later runs reload the saved queues
		// instead. Loading must come before any addValue0 call, because each add rewrites the file
		// from memory and would otherwise overwrite what was saved.
		if (PlayerPrefs.GetInt ("deviceInfoSent", 0) == 0) {
			addValue0("deviceModel",SystemInfo.deviceModel);
			addValue0("deviceType",SystemInfo.deviceType.ToString());
			PlayerPrefs.SetInt ("deviceInfoSent", 1);
		} else {
			//download from queue
			loadEvents();
		}
		addValue0 ("game_timing", "start");
		StartCoroutine (startDaemon ());
	}


	/// <summary>
	/// On quit the end marker is queued and one batch is sent by the blocking variant, which waits
	/// at most 3 seconds for the reply.
	/// </summary>
	void OnApplicationQuit(){
		addValue0 ("game_timing", "end");
		synchronizeDataWithOutCoroutine ();
	}

	void addValue0( string varName, string varValue, int time){
		log ("value added:" + varName + "  " + varValue);
		// Once 250 events are queued, further events are dropped. Every accepted event rewrites
		// the whole save file.
		if (queue.queue.Count < maxQueueCount) {
			queue.queue.Add (new Event (varName, varValue, time));
			saveEvents();
		}
	}
	void addValue0( string varName, string varValue){
		log ("value added:" + varName + "  " + varValue);
		if (queue.queue.Count < maxQueueCount) {
			queue.queue.Add (new Event (varName, varValue));
			saveEvents();
		}
	}

	IEnumerator startDaemon(){
		log ("daemon started");
		while (true) {
			yield return new WaitForSeconds(10);
			// An event is due when its timestamp is more than requestTimeoutInSecond behind now.
			// With now 1000 and a 20-second timeout, only a head event stamped before 980 triggers
			// a send.
			long currTimeSeconds = (long)(DateTime.UtcNow - Jan1st1970).TotalSeconds;
			if (isSendingData) {
				continue;
			}
			// && binds tighter than ||, so a due head in either queue starts a send.
			if (queue.queue.Count > 0 && queue.queue [0].time < currTimeSeconds - requestTimeoutInSecond
			    || queueToSend.queue.Count > 0 && queueToSend.queue [0].time < currTimeSeconds - requestTimeoutInSecond) {
				//synchronize data
				log ("start sending");
				isSendingData = true;
				StartCoroutine (synchronizeData ());
			}
		}
	}

	void sendingFailed(){
		Debug.Log ("Can't connect server.");
	}

	/// <summary>
	/// Blocking variant: it polls the request on the calling thread for up to 3 seconds. A reply
	/// that has not arrived by then counts as a failure, and the batch stays in queueToSend.
	/// </summary>
	void synchronizeDataWithOutCoroutine(){
		log ("synchronization started");
		// Tops the batch up to maxSendCount: with 10 events left from a failed send and 100
		// queued, 40 move over and 60 remain.
		while (queueToSend.queue.Count < maxSendCount && queue.queue.Count > 0) {
			queueToSend.queue.Add (queue.queue [0]);
			queue.queue.RemoveAt (0);
		}
		string data = getSerializedList (queueToSend);
		// Re-reads credentials from PlayerPrefs, with the current fields as fallbacks, so values
		// stored from an earlier reply are used.
		loadCredentials ();
		
		log ("serverUrl=" + serverUrl);
		log ("sending data=" + data);
		WWWForm form = new WWWForm ();
		form.AddField ("login", userLogin);
		form.AddField ("password", userPass);
		form.AddField ("applicationName", applicationName);
		form.AddField ("data", data);
		WWW connect = new WWW (serverUrl, form);
		DateTime startTime = DateTime.UtcNow;
		while (true) {
			if(connect.isDone){
				break;
			}
			if((DateTime.UtcNow - startTime).TotalSeconds >= 3){
				break;
			}
		}
		if (connect.isDone && connect.error == null) {
			parceResponce(connect.text);
		} else {
			sendingFailed();
		}
		isSendingData = false;
	}
	/// <summary>
	/// Coroutine variant: it yields after every 10 moved events, then waits for the request without
	/// blocking.
	/// </summary>
	IEnumerator synchronizeData(){
		log ("synchronization started");
		int counter = 0;
		while (queueToSend.queue.Count < maxSendCount && queue.queue.Count > 0) {
			queueToSend.queue.Add (queue.queue [0]);
			queue.queue.RemoveAt (0);
			counter++;
			if (counter % 10 == 0) {
				yield return null;
			}
		}
		string data = getSerializedList (queueToSend);
		loadCredentials ();

		log ("serverUrl=" + serverUrl);
		log ("sending data=" + data);
		WWWForm form = new WWWForm ();
		form.AddField ("login", userLogin);
		form.AddField ("password", userPass);
		form.AddField ("applicationName", applicationName);
		form.AddField ("data", data);
		WWW connect = new WWW (serverUrl, form);
		yield return connect;
		// On failure the batch is kept and isSendingData is still cleared, so the daemon retries
		// on a later tick.
		if (connect.isDone && connect.error == null) {
			parceResponce(connect.text);
		} else {
			sendingFailed();
		}
		isSendingData = false;
	}
	void loadCredentials(){
		userLogin = PlayerPrefs.GetString (userLoginPPVriableName, userLogin);
		userPass = PlayerPrefs.GetString (userPassPPVriableName, userPass);
		serverUrl = PlayerPrefs.GetString (serverUrlPPVriableName, serverUrl);
	}
	/// <summary>
	/// A reply is accepted only if it parses as XML and its first processSuccessfull element's text
	/// is exactly "ok". Anything else returns early and leaves the batch for a retry.
	/// </summary>
	void parceResponce(string text){
		log("parsing responce");
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.XmlResolver = null;
		try {
			xmlDoc.LoadXml (text);
		} catch (XmlException) {
			log(" server side problem0");
			return;
		}
		if (xmlDoc.GetElementsByTagName ("processSuccessfull").Count == 0) {
			log(" server side problem1");
			return;
		}
		if (!xmlDoc.GetElementsByTagName ("processSuccessfull").Item (0).InnerText.Equals ("ok")) {
			log(" server side problem2");
			return;
		}
		//read User Login
		if (xmlDoc.GetElementsByTagName ("userLogin").Count > 0) {
			userLogin = xmlDoc.GetElementsByTagName ("userLogin").Item (0).InnerText;
			PlayerPrefs.SetString (userLoginPPVriableName, userLogin);
		}
		//read User pass
		if (xmlDoc.GetElementsByTagName ("userPass").Count > 0) {
			userPass = xmlDoc.GetElementsByTagName ("userPass").Item (0).InnerText;
			PlayerPrefs.SetString (userPassPPVriableName, userPass);
		}
		//read serverUrl
		if (xmlDoc.GetElementsByTagName ("serverUrl").Count > 0) {
			serverUrl = xmlDoc.GetElementsByTagName ("serverUrl").Item (0).InnerText;
			PlayerPrefs.SetString (serverUrlPPVriableName, serverUrl);
		}
		
		//read ignoreEvents
		if (xmlDoc.GetElementsByTagName ("ignoreEvents").Count > 0) {
			ignoreEvents = xmlDoc.GetElementsByTagName ("ignoreEvents").Item (0).InnerText;
			PlayerPrefs.SetString (ignoreEventsPPVriableName, ignoreEvents);
		}
		
		//tokenQueueToSend
		queueToSend.queue.Clear();
		saveEvents ();
	}
	string getSerializedList (Events requestList)
	{
		MemoryStream memStream = new MemoryStream ();
		XmlSerializer xs = new XmlSerializer (typeof(Events));
		xs.Serialize (memStream, requestList);
		memStream.Flush ();
		string xmlString = Encoding.Default.GetString (memStream.ToArray ());
		memStream.Close ();
		return xmlString;
	}

	void saveEvents(){
		log("Saving analytics state");
		XmlSerializer xs = new XmlSerializer (typeof(Events[]));
		FileStream file = File.Create (Application.persistentDataPath + "/analytics");
		// loadEvents reads elements 0 and 1, so this order (pending queue, then batch) must be
		// kept.
		xs.Serialize(file, new Events[] { queue, queueToSend });
		file.Close();
	}

	void loadEvents(){
		FileStream file = null;
		try{
		log("loading events");
		if (File.Exists (Application.persistentDataPath + "/analytics")) {
			XmlSerializer xs = new XmlSerializer (typeof(Events[]));
			XmlReaderSettings settings = new XmlReaderSettings ();
			settings.XmlResolver = null;
			file = File.Open (Application.persistentDataPath + "/analytics", FileMode.Open);
			XmlReader reader = XmlReader.Create (file, settings);
			Events[] stored = (Events[]) xs.Deserialize (reader);
			reader.Close ();
			file.Close ();
			queue = stored[0];
			queueToSend = stored[1];
			log ("events loaded:" + queue.queue.Count + " - " + queueToSend.queue.Count);
		}
		}catch{
			if (file != null) {
				file.Close ();
			}
			Debug.LogError("ERROR LOADING SERIALIZED DATA");
			Debug.Log("ERROR LOADING SERIALIZED DATA");
		}
	}

	void log(String txt){
		print(txt);
		if (logText != null) {
			logText.text+=txt+"\n";
		}
	}
}

/// <summary>
/// XmlSerializer stores these fields as attributes and needs the parameterless constructor.
/// </summary>
[Serializable]
public class Event{
	[XmlAttribute("name")]
	public string name;
	[XmlAttribute("value")]
	public string value;
	[XmlAttribute("time")]
	public int time;
	
	public Event(){}

	public Event(string varName, string varValue, int time){
		this.time = time;
		this.name = varName;
		this.value = varValue;
	}

	public Event(string varName, string varValue){
		this.time = (int)((DateTime.UtcNow - MelroLio.Jan1st1970).TotalSeconds);
		this.name = varName;
		this.value = varValue;
	}
}

/// <summary>
/// Serializes the list as an events element of event items, both for the posted data and for the
/// save file.
/// </summary>
[Serializable]
public class Events{
	[XmlArray("events")]
	[XmlArrayItem("event")]
	public List<Event> queue = new List<Event>();
}
