/*
 * Calls onTick on every registered listener each time the wall-clock second changes, checked once
 * per frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CrontabScript : MonoBehaviour {
	public MonoBehaviour[] initialListeners;
	List<ListenerShell> listeners = new List<ListenerShell>();
	/// <summary>
	/// Only the seconds field is compared: frames at 12:00:05.9 and 12:00:06.0 give one tick. A gap
	/// of several seconds between frames still gives a single tick.
	/// </summary>
	int lastSec = DateTime.Now.Second;
	void Start () {
			for(int i = 0; i < initialListeners.Length ; i++){
				addListener(initialListeners[i].GetComponent<CrontabEventListener>(),string.Empty);
			}
	}

	void Update () {
		if (lastSec == DateTime.Now.Second) {
			return;
		}
		for (int i=0; i<listeners.Count; i++) {
			ListenerShell tempListener = listeners [i];
			tempListener.listener.onTick(tempListener.name);
		}
		lastSec = DateTime.Now.Second;
	}
	void addListener (CrontabEventListener listener, string name)
	{
		listeners.Add(new ListenerShell(listener, name));
	}
}

class ListenerShell{
	public CrontabEventListener listener;
	public string name;

	public ListenerShell(CrontabEventListener listener,string name){
		this.listener = listener;
		this.name = name;
	}
}
