/*
 * Single callback that tells implementers a variable has been updated.
 */
using UnityEngine;

public interface iWriter {

	void onVariableUpdate ();

}
