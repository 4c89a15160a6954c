/*
 * Mirrors one VarStore variable into a Text and shows defaultValue while the variable is null or
 * unset. It subscribes in Start and unsubscribes on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ValueWriter : MonoBehaviour, iWriter {

    public string varName;
    public string defaultValue = string.Empty;
    public Text text;

	// Use this for initialization
	void Start () {
        // This must come before registering, which calls onVariableUpdate at once.
        if(text == null) text = GetComponent<Text>();
        VarStore.registerListenner(varName, this);
	}

    void OnDestroy()
    {
        VarStore.unRegisterListenner(varName, this);
    }
    public void onVariableUpdate()
    {
        object val = VarStore.getVar(varName);
        if(val != null)
        {
            text.text = val.ToString();
        }
        else
        {
            text.text = defaultValue;
        }
    }
}
