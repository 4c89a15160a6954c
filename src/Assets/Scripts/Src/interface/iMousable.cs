/*
 * Mouse down, up and drag hooks exposed as public methods.
 */
using UnityEngine;

public interface iMousable {

	void publicMouseDown();
	
	void publicMouseUp();
	
	void publicMouseDrag();

}
