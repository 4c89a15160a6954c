using UnityEngine;

public class GADefault : MonoBehaviour {
	public GoogleAnalyticsV4 googleAnalytics;
	
	/// <summary>
	/// Set in Start. Until then logEventStatic drops events, and Unity treats a destroyed instance
	/// as false.
	/// </summary>
	private static GADefault instance = null;
	
	// Use this for initialization
	void Start () {
		instance = this;
		googleAnalytics.StartSession();
		// One start event per session, with product name, version, platform and system language
		// packed into the action text.
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("StartGame")
		 	.SetEventAction("game name : "+Application.productName+", game version : "+Application.version+", game platform : "+Application.platform+", system lang : "+Application.systemLanguage)
			);
	}

	void OnDestroy() {
		googleAnalytics.StopSession();
	}

	/**
		category - категория события
		action - что произошло
		label - ярлычок
		value - значение
	 */
	public static void logEventStatic (string category, string action, string label, long value) {
		if (instance) {
			instance.logEvent(category, action, label, value);	
		}
	}

	/**
		category - категория события
		action - что произошло
		label - ярлычок
		value - значение
	 */
	private void logEvent (string category, string action, string label, long value) {
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory(category)
		 	.SetEventAction(action)
			.SetEventLabel(label)
			.SetEventValue(value)
			);
	}
}
