/*
 * On menu start, copies the saved best time, default "00:00", into VarStore.
 */
using UnityEngine;

public class MainMenuButtonListener : MonoBehaviour {

    void Start()
    {
        VarStore.setVar("best_time", PlayerPrefs.GetString("best_time","00:00"));
    }

}
