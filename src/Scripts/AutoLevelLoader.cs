using UnityEngine;

public class AutoLevelLoader : MonoBehaviour {
    public string sceneName;

    // Use this for initialization
    void Start () {
        // Switches to the named scene as soon as this object starts.
        Application.LoadLevel(sceneName);
    }
}
