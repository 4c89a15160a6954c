/*
 * Counts down the seconds set by setTime while GameState is active, reporting each whole-second
 * change to timerListener and to an optional mm:ss text.
 */
using UnityEngine;
using System;

public class SimpleTimer : MonoBehaviour {

    public TimerListener timerListener;
    float waitFor = 0;

    public UnityEngine.UI.Text text;

    // Use this for initialization
    void Start () {
        Debug.Log("Started (" + System.DateTime.Now.ToString() + " )");
    }
	
	// Update is called once per frame
	void Update () {
        if (waitFor <= 0)
            return;
        if (GameState.instance.state != GameState.STATE_ACTIVE)
            return;
        float oldWF = waitFor;
        waitFor -= Time.deltaTime;
        // Notifies only when the whole-second part changes, so ticks arrive once per second.
        if ((int)oldWF == (int)waitFor)
            return;
        if (timerListener != null)
            timerListener.onTimerTick(this, (int)waitFor);

        if (text != null)
            wirteTime();

        // Crossing from 1.x to 0.x sends tick 0, then resets the timer and reports onTimerOver
        // once.
        if (waitFor <= 1)
        {
            waitFor = 0;
            if (timerListener != null)
                timerListener.onTimerOver(this);
        }
	}

    void wirteTime()
    {
        // 125 s shows as "02:05".
        string min = "" + ((int)waitFor / 60);
        string sec = "" + ((int)waitFor % 60);
        if (min.Length == 1)
            min = "0" + min;
        if (sec.Length == 1)
            sec = "0" + sec;
        text.text = min +":"+ sec;
    }

    public void setTime(int n)
    {
        waitFor = n;
    }
}
