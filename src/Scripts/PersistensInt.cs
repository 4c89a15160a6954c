/*
 * Int backed by PlayerPrefs under varName, read once at construction, with defaultValue used for a
 * missing key.
 */
using UnityEngine;

public class PersistensInt
{
    string varName;
    int defaultValue;
    int intValue;
    bool autoSave = true;

    public PersistensInt(string varName, int defaultValue, bool autoSave)
    {
        this.varName = varName;
        this.defaultValue = defaultValue;
        this.autoSave = autoSave;
        intValue = load();
    }

    public int IntValue
    {
        set
        {
            intValue = value;
            // Without autoSave, the value stays in memory until save is called.
            if (autoSave)
                save();
        }
        get
        {
            return intValue;
        }
    }

    int load()
    {
        return PlayerPrefs.GetInt(varName, defaultValue);
    }

    public void save()
    {
        PlayerPrefs.SetInt(varName, intValue);
    }
}
