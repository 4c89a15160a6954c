using UnityEngine;

public class DefaultMouseListener : MouseListenner {
	public Vector2 leftDownPoint;
	public Vector2 rightUpPoint;
	public override bool isCoverPixel (Vector3 position)
	{
		Vector2 leftDownPoint2 = transform.TransformPoint (leftDownPoint);
 		Vector2 rightUpPoint2 = transform.TransformPoint (rightUpPoint);
		bool ret = (position.x - leftDownPoint2.x) * (position.x - rightUpPoint2.x) < 0
			&& (position.y - leftDownPoint2.y) * (position.y - rightUpPoint2.y) < 0;
		return ret;
	}

	public override void onGUIDraw(MouseListenner.Drawer drawer) {
		Vector2 leftDownPoint2 = transform.TransformPoint (leftDownPoint);
		Vector2 rightUpPoint2 = transform.TransformPoint (rightUpPoint);
		drawer.drawLine (new Vector2 (leftDownPoint2.x, leftDownPoint2.y), new Vector2 (leftDownPoint2.x, rightUpPoint2.y), Color.green);
		drawer.drawLine (new Vector2 (leftDownPoint2.x, leftDownPoint2.y), new Vector2 (rightUpPoint2.x, leftDownPoint2.y), Color.green);
		
		drawer.drawLine (new Vector2 (rightUpPoint2.x, rightUpPoint2.y), new Vector2 (leftDownPoint2.x, rightUpPoint2.y), Color.green);
		drawer.drawLine (new Vector2 (rightUpPoint2.x, rightUpPoint2.y), new Vector2 (rightUpPoint2.x, leftDownPoint2.y), Color.green);
	}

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
