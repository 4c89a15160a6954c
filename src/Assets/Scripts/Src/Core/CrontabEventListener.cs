/// <summary>
/// Callback that receives the name of a tick as a string.
/// </summary>
public interface  CrontabEventListener {

	void onTick (string name);
	
}
