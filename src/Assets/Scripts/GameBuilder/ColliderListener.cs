using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component has no effect.
/// </summary>
public class ColliderListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
