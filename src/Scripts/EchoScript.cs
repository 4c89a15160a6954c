using UnityEngine;

public class EchoScript : MonoBehaviour
{

    public string message;

    // Use this for initialization
    void Start()
    {
        // Logs the inspector-set message once, when the object starts.
        print(message);
    }
}
