/*
 * Enables its own AudioSource and the listed sources when the PlayerPrefs flag equals 1 and
 * disables them for any other value; SoundButtonListener calls updateStatus after toggling.
 */
using UnityEngine;

public class SoundSourceController : MonoBehaviour
{
    public string persistensName;
    public AudioSource[] sources;
    public bool dontDestroyOnLoad;

    // Use this for initialization
    void Start()
    {
        if (dontDestroyOnLoad)
            DontDestroyOnLoad(this);
        updateStatus();
    }

    public void updateStatus()
    {
        // A missing key counts as 1, so sound starts on.
        int sound = PlayerPrefs.GetInt(persistensName, 1);

        AudioSource source = GetComponent<AudioSource>();
        if (source != null)
        {
            if (sound == 1)
                source.enabled = true;
            else
                source.enabled = false;
        }
        if (sources != null)
        {
            for (int c = 0; c < sources.Length; c++)
            {
                // Null entries in sources are skipped.
                if (sources[c] != null)
                {
                    if (sound == 1)
                        sources[c].enabled = true;
                    else
                        sources[c].enabled = false;
                }
            }
        }
    }
}
