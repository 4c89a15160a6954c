// Stand-in for the Google Analytics v4 plugin: sessions and event hits are written to the console instead of being sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public void StartSession() { Debug.Log("GA session started"); }
	public void StopSession() { Debug.Log("GA session stopped"); }
	public void LogEvent(EventHitBuilder builder) {
		Debug.Log("GA event: category=" + builder.category + " action=" + builder.action + " label=" + builder.label + " value=" + builder.value);
	}
}

public class EventHitBuilder {
	internal string category = string.Empty, action = string.Empty, label = string.Empty;
	internal long value;
	public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
	public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
	public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
	public EventHitBuilder SetEventValue(long eventValue) { value = eventValue; return this; }
}
