/*
 * Shows a message in the bottom sixth of the screen for a given number of seconds. show sets the
 * text and the timer on the scene's Toast, Update counts down, and OnGUI draws while time remains.
 */
using UnityEngine;

public class Toast : MonoBehaviour {

    public GUIStyle style;
    string text;
    float timeRest;
    void OnGUI()
    {
        if (timeRest > 0) {
            GUI.skin.label = style;
            GUILayout.BeginArea(new Rect(0, Screen.height * 5 / 6, Screen.width, Screen.height / 6));
            GUILayout.Label(text);
            GUILayout.EndArea();
        }
    }
    public static void show(string text, float delay)
    {
        Toast toast = FindObjectOfType<Toast>();
        if(toast == null)
        {
            print("TOAST ERROR. toast object didn't find");
            return;
        }
        toast.text = text;
        // Calling again replaces the text and restarts the countdown.
        toast.timeRest = delay;
    }

    void Update()
    {
        if(timeRest > 0)
        {
            timeRest -= Time.deltaTime;
        }
    }
}
