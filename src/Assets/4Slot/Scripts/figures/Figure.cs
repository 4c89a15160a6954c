/*
 * Lays a figure's child objects out as a 2D grid of cells: one pass finds the smallest local x and
 * y, a second sizes the grid from each child's offset in squareSize steps, and a third stores each
 * child in its cell.
 */
using UnityEngine;

public class Figure : MonoBehaviour {
	public Vector2 squareSize = new Vector2 (1, 1);
	public bool movable = true;

	// squares are the child objects, laid on a grid of squareSize
	public Transform[,] getSquares () {
		float minX = float.MaxValue, minY = float.MaxValue;
		int cols = 0, rows = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Vector3 p = transform.GetChild (i).localPosition;
			minX = Mathf.Min (minX, p.x);
			minY = Mathf.Min (minY, p.y);
		}
		for (int i = 0; i < transform.childCount; i++) {
			Vector3 p = transform.GetChild (i).localPosition;
			// With squareSize (1, 1) and children at local x 0, 1 and 2, minX is 0 and cols is 3;
			// with no children the array is 0 by 0, and two children rounding to one cell leave
			// the later one there.
			cols = Mathf.Max (cols, Mathf.RoundToInt ((p.x - minX) / squareSize.x) + 1);
			rows = Mathf.Max (rows, Mathf.RoundToInt ((p.y - minY) / squareSize.y) + 1);
		}
		Transform[,] squares = new Transform[cols, rows];
		for (int i = 0; i < transform.childCount; i++) {
			Transform square = transform.GetChild (i);
			squares [Mathf.RoundToInt ((square.localPosition.x - minX) / squareSize.x), Mathf.RoundToInt ((square.localPosition.y - minY) / squareSize.y)] = square;
		}
		return squares;
	}
}
