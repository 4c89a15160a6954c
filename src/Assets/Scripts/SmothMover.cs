/*
 * Slides transforms in x and y between two points over a set time, keeping each object's z. add
 * queues a Mover stamped with the current time. Every Update places each object by its elapsed
 * fraction, and once the time has passed it runs the callback and drops the Mover.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmothMover : MonoBehaviour {

    public static SmothMover instance;
    public delegate void OnFinish(Mover m);

    List<Mover> movers = new List<Mover>();

    void Awake()
    {
        instance = this;
    }
    void Update()
    {
        // Walks backward so RemoveAt does not skip entries, and so a callback that calls add
        // appends beyond index i.
        for (int i = movers.Count - 1; i >=0  ; i--)
        {
            Mover m = movers[i];
            m.obj.position = new Vector3(0, 0, m.obj.position.z) + (Vector3) Vector2.Lerp(m.startPos, m.endPos, (Time.time - m.startTime) / m.duration); 

            // Vector2.Lerp clamps, so the last frame lands on endPos before the callback runs.
            if (Time.time - m.startTime > m.duration) {
                if(m.onFinish != null)
                    m.onFinish(m);
                movers.RemoveAt(i); 
            }
        }
    }
    public void add(Transform t, Vector3 fromPosition, Vector3 toPosition, float time)
    {
	    movers.Add(new Mover(t, fromPosition, toPosition, time, null));
    }
    public void add(Transform t, Vector3 fromPosition, Vector3 toPosition, float time
        , OnFinish onFinish)
    {
	    movers.Add( new Mover(t, fromPosition, toPosition, time, onFinish));
    }

    public class Mover
    {
        public Transform obj;
        public Vector2 startPos, endPos;
        public float startTime, duration;
        public OnFinish onFinish;
        public Mover(Transform obj, Vector2 startPos, Vector2 endPos, float duration, OnFinish onFinish)
        {
            this.obj = obj;
            this.startPos = startPos;
            this.endPos = endPos;
            this.duration = duration;
            this.onFinish = onFinish;
            this.startTime = Time.time;
        }
    }
}
