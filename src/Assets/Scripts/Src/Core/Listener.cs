/// <summary>
/// Single callback that receives a GameEvent through notify.
/// </summary>
public interface Listener{
	void notify(GameEvent gameEvent);
}
