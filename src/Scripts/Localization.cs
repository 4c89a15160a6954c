/*
 * Replaces texts of the form "[key]fallback" with the translation for key, taken from the language
 * chosen by the PlayerPrefs value "lang".
 */
using UnityEngine;
using System.Collections.Generic;

public class Localization : MonoBehaviour
{
    public TextAsset[] localizedTextAssets;
    Dictionary<string, string> localizedStrings;

    public string getLocalizedString(string srcText)
    {
        if (!srcText.StartsWith("["))
            return srcText;

        // For "[hello]Hi" the key is "hello"; "Hi" is returned when no table is loaded or the key
        // is missing.
        string key = srcText.Substring(1, srcText.IndexOf("]") - 1);

        if (localizedStrings == null)
            return srcText.Substring(srcText.IndexOf("]") + 1);

        if (localizedStrings.ContainsKey(key))
            return localizedStrings[key];
        else
            return srcText.Substring(srcText.IndexOf("]") + 1);
    }

    public void loadText()//загружает и обрабатывает переводимфый текст
    {
        int langId = PlayerPrefs.GetInt("lang", 0);

        // A negative language id turns translation off, leaving only the fallbacks.
        if (langId < 0)
        {
            localizedStrings = null;
            return;
        }

        string[] sa = localizedTextAssets[langId].text.Split(new string[] { "\n" }, System.StringSplitOptions.None );
        for (int c = 0; c < sa.Length; c++)
        {
            sa[c] = sa[c].Trim();
            if (!sa[c].StartsWith("["))
                continue;
            // Lines not starting with "[" are skipped; a key listed twice makes Dictionary.Add
            // throw.
            localizedStrings.Add(sa[c].Substring(1, sa[c].IndexOf("]") - 1), sa[c].Substring(sa[c].IndexOf("]") + 1));
        }
    }

	// Use this for initialization
	void Start () {
        // The dictionary must exist before loadText adds to it.
        localizedStrings = new Dictionary<string, string>();
        loadText();
	}
}
