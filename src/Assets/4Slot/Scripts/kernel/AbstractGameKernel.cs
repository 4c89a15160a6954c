/*
 * Keeps listener/event-type pairs and hands each GameEvent to every listener registered for its
 * eventType, in registration order. Duplicate registrations are kept, so a listener added twice is
 * notified twice. The three static ints are shared integer codes.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractGameKernel : MonoBehaviour
{
    private List<ListenerBox> listeners = new List<ListenerBox>();
    public static int GAME_STARTED = 0;
    public static int GAME_PAUSED = 1;
    public static int GAME_OVER = 2;

	public void registerListener (int n, Listener listener) {
        listeners.Add(new ListenerBox(listener, n));
    }

    public void notify (GameEvent gameEvent) {
        for (int i = 0; i < listeners.Count; i++)
        {
            // Listeners registered for other types are skipped.
            if (listeners[i].eventType == gameEvent.eventType) {
                listeners[i].listener.notify(gameEvent);
            }
        }
    }
}

class ListenerBox {
    public Listener listener;
    public int eventType;

    public ListenerBox (Listener listener, int eventType) {
        this.listener = listener;
        this.eventType = eventType;
    }

    public int getOwnerType () {
        return this.eventType;
    }
}
