/*
 * Test listener that prints n on press instead of forwarding to iMousable components, and
 * registers itself in its own Awake.
 */
using UnityEngine;

public class testlistener : DefaultMouseListener {
	public int n;

	void Awake () {
		registerMouseListenner ();
	}

	public override void OnMyMouseDown ()
	{
		print (n);
	}
	public override void printIt ()
	{
		print("print listener "+n);
	}
}
