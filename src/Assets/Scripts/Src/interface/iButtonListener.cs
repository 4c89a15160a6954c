/*
 * Click callback that receives the clicked element as an iTagable.
 */
using UnityEngine;

public interface iButtonListener {

	void ButtonClick (iTagable tagable);
	
}
