/*
 * Toggles a sound flag in PlayerPrefs between 1 and 0, defaulting to 1, then shows it as the
 * button icon and makes every SoundSourceController reread it.
 */
using UnityEngine;

public class SoundButtonListener : MonoBehaviour, iButtonListener {

    public string persistensName;

    public void ButtonClick(iTagable tagable)
    {
        int i = PlayerPrefs.GetInt(persistensName, 1);
        i = (i + 1) % 2;
        PlayerPrefs.SetInt(persistensName, i);

        setStatuss();
    }

    // Use this for initialization
    void Start () {
        setStatuss();
    }

    void setStatuss()
    {
        int i = PlayerPrefs.GetInt(persistensName, 1);
        // The stored value doubles as the icon index.
        GetComponent<ButtonScript>().setIcon(i);

        SoundSourceController[] mss = FindObjectsOfType<SoundSourceController>();
        for (int c = 0; c < mss.Length; c++)
        {
            mss[c].updateStatus();
        }
    }
}
