/// <summary>
/// SimpleTimer callbacks: one for each tick with a time value, and one when the timer is over.
/// </summary>
public interface TimerListener
{
	void onTimerTick(SimpleTimer timer, int time);

	void onTimerOver(SimpleTimer timer);

}
