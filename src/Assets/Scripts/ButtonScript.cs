/*
 * Clicks only when mouse down and mouse up both happen while the button is active: down records
 * pressed, and up calls OnClick, which hands the button to its listener, then clears pressed.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour, iTagable, iMousable {
	public iButtonListener listener;
	public int buttonTag;
	public Sprite[] icons;

	bool active = true;
	bool pressed;

	public int getTag () {
		return buttonTag;
	}

	public void setIcon (int n) {
		if (n < icons.Length) {
			GetComponent<SpriteRenderer> ().sprite = icons [n];
		}
	}

	public void setActive (bool active) {
		this.active = active;
	}

	public void publicMouseDown () {
		pressed = active;
	}

	public void publicMouseUp () {
		if (pressed && active) {
			OnClick ();
		}
		pressed = false;
	}

	public void publicMouseDrag () {
	}

	public virtual void OnClick () {
		listener.ButtonClick (this);
	}
}
