/*
 * Loads scene index 3 when a collider named "Body" enters this trigger.
 */
using UnityEngine;

public class exitDoor : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		if (other.name == "Body")
	    {
            Application.LoadLevel(3);
	    }
	}

}
