/*
 * Minimal Pointable with four editable points, reported as two blue then two red.
 */
using UnityEngine;

public class testPoints : Pointable {
	public Vector3[] positions = new Vector3[4];

	public override Color[] getPointColors () {
		return new Color[]{Color.blue, Color.blue, Color.red, Color.red};
	}

	public override Vector3[] getPositions () {
		return positions;
	}

	public override void setPositions (int pos, Vector3 value){
		positions [pos] = value;
	}
}
