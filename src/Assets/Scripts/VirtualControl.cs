/*
 * Each frame, prints the pointer's viewport position, the viewport center, the angle between them
 * and the atan2 angle of mousePos from the center. OnMouseDown measures the pointer's vertical
 * offset from center, and OnMouseUp clears mousePressed.
 */
using UnityEngine;

public class VirtualControl : MonoBehaviour {

	bool mousePressed;
	Vector2 mousePos;

	public Transform road;
	public Transform center;

	Vector2 viewportCenter = new Vector2(0.5f, 0.5f);
	
	// Update is called once per frame
	void Update () {

		// Viewport coordinates run from 0 to 1 on both axes, so (0.5, 0.5) is the screen center.
		Vector2 pointer = Camera.main.ScreenToViewportPoint(Input.mousePosition);
		Vector2 delta = mousePos - viewportCenter;
		print ("1=" + pointer + "    " +viewportCenter +"   " +Vector2.Angle(pointer,viewportCenter) + "   " + Mathf.Atan2(delta.y, delta.x));


	}

	void OnMouseDown() {

		float y = Input.mousePosition.y - center.position.y;

		if (y == 0) {
						return;
				}
		
	}

	void OnMouseUp() {
		mousePressed = false;
	}

	void OnMouseDrag() {
		if (!mousePressed) {
			return;
		}
	}
}
