/*
 * Contract for components exposing colored point positions editable by index.
 */
using UnityEngine;

public abstract class Pointable : MonoBehaviour
{
	public abstract Color[] getPointColors ();
	public abstract Vector3[] getPositions ();
	public abstract void setPositions (int pos, Vector3 value);
}
