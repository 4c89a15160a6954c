/// <summary>
/// Both calls carry the state as an int. beforeStateChanged comes before stateChanged.
/// </summary>
public interface GameStateListener {

	/**
	 * called when state was changed
	 */
	void stateChanged(int state);

    /**
     * called before state was changed
     */ 
    void beforeStateChanged(int state);
}
