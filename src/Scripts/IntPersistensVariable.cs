/*
 * Keeps an int mirrored in PlayerPrefs under persistensName, loaded once at construction and
 * written back on every assignment.
 */
using UnityEngine;

public class IntPersistensVariable
{
    int intValue;
    string persistensName;

    public IntPersistensVariable(string persistensName, int localIntValue)
    {
        this.persistensName = persistensName;
        loadValue(localIntValue);
    }

    public int IntValue
    {
        get
        {
            return intValue;
        }
        set
        {
            intValue = value;
            saveValue();
            Debug.Log("intValue=" + value);
        }
    }

    void loadValue(int defaultValue)
    {
        intValue = PlayerPrefs.GetInt(persistensName, defaultValue);
        // Writing straight after loading means the key exists from construction on, holding the
        // default if it was absent.
        saveValue();
    }

    void saveValue()
    {
        PlayerPrefs.SetInt(persistensName, intValue);
    }
}
