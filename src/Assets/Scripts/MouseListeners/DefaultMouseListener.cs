/*
 * Mouse listener whose hit area is a rectangle between two corner points in local space. The
 * corners are converted to world space on each test.
 */
using UnityEngine;

public class DefaultMouseListener : MouseListenner {
	public Vector2 leftDownPoint;
	public Vector2 rightUpPoint;
	public override bool isCoverPixel (Vector3 position)
	{
		Vector2 worldLeftDown = transform.TransformPoint (leftDownPoint);
 		Vector2 worldRightUp = transform.TransformPoint (rightUpPoint);
		// Each product is negative only when the position lies strictly between the two bounds, in
		// either order. With corner x values 1 and 3, x 2 gives 1 × -1 = -1, which is inside; x 3
		// gives 0, which is outside.
		return (position.x - worldLeftDown.x) * (position.x - worldRightUp.x) < 0
			&& (position.y - worldLeftDown.y) * (position.y - worldRightUp.y) < 0;
	}

	public override void onGUIDraw(MouseListenner.Drawer drawer) {
		Vector2 worldLeftDown = transform.TransformPoint (leftDownPoint);
		Vector2 worldRightUp = transform.TransformPoint (rightUpPoint);
		drawer.drawLine (new Vector2 (worldLeftDown.x, worldLeftDown.y), new Vector2 (worldLeftDown.x, worldRightUp.y), Color.green);
		drawer.drawLine (new Vector2 (worldLeftDown.x, worldLeftDown.y), new Vector2 (worldRightUp.x, worldLeftDown.y), Color.green);
		
		drawer.drawLine (new Vector2 (worldRightUp.x, worldRightUp.y), new Vector2 (worldLeftDown.x, worldRightUp.y), Color.green);
		drawer.drawLine (new Vector2 (worldRightUp.x, worldRightUp.y), new Vector2 (worldRightUp.x, worldLeftDown.y), Color.green);
	}

	/// <summary>
	/// Fits the corners to the renderer's world bounds, converted back to local space. It throws if
	/// the object has no Renderer.
	/// </summary>
	public override void onGUIAdjust ()
	{
		Renderer renderer = GetComponent<Renderer> ();
		if (renderer == null) {
			throw new UnityException("No renderer found");
		}
		rightUpPoint = transform.InverseTransformPoint (renderer.bounds.max);
		leftDownPoint = transform.InverseTransformPoint (renderer.bounds.min);
	}
}
