/*
 * Holds the game state as an int and notifies registered listeners around each change. The most
 * recent Awake sets the static instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameState : MonoBehaviour {
	public static int Timer = 0;
	public static int STATE_ACTIVE = 0;
	public static int STATE_PAUSED = 1;
	public static int STATE_GAMEOVER = 2;
	
	public static GameState instance;
	public int state;
	List<GameStateListener> listeners = new List<GameStateListener>();
	
	void Awake () {
		instance = this;
	}
	public bool isActive(){
		return state == GameState.STATE_ACTIVE;
	}

	public void registerListener(GameStateListener listener){
		listeners.Add (listener);
	}
	
	public int getState(){
		return state;
	}
	
	/// <summary>
	/// Setting the current state does nothing. Otherwise beforeStateChanged runs while state still
	/// holds the old value, and stateChanged runs after it is updated.
	/// </summary>
	public void setState(int state){
		if (this.state == state) {
			return;
		}
		for (int i = 0; i < listeners.Count; i++) {
			listeners [i].beforeStateChanged (state);
		}
		this.state = state;
		for (int i = 0; i < listeners.Count; i++) {
			listeners [i].stateChanged (state);
		}
	}
}
