/*
 * Moves the object right by speed each frame, jumping back to its starting x once it would pass
 * x2.
 */
using UnityEngine;

public class TestAnimation : MonoBehaviour
{
	float x1;
	public float x2;
	public float speed = 0.01f;

	void Start() {
		x1 = transform.position.x;
	}

    void Update () {
	    float x = transform.position.x + speed;
	    if (x > x2) {
	    	x = x1;	
	    }
	    transform.position = new Vector2 (x, transform.position.y);
	}

}
