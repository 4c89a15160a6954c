/*
 * Builds an EdgeCollider2D polyline by sampling a chain of cubic Bezier curves whose control
 * points sit in positions. Start runs runInit, which copies the local positions, then samples
 * them; guiInit fills the same buffer with world-space points instead. The Pointable overrides
 * expose positions for index-based reading and editing.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(EdgeCollider2D))]
public class CubicBezierCollider : Pointable
{
	public bool drawBezier = true;
	
	public bool drawVectors = true;
	
	public int steps = 5;
	
	public Vector3[] positions = new Vector3[4];
	
	Vector3[] transformedPositions = new Vector3[4];
	
	int curveCount = 1;
	
	
	
	void Start()
	{
		EdgeCollider2D collider = GetComponent<EdgeCollider2D>();
		runInit();
		List<Vector2> points = new List<Vector2>();
		// The t=0 point is added once; each curve then adds steps points for t=1/steps..1, so
		// shared endpoints appear once: 2 curves with steps 5 give 11 points.
		points.Add (GetPoint(0, 0f/steps));
		for (int curve = 0; curve < curveCount; curve++)
		{
			for (int cStep = 1; cStep <= steps; cStep++)
			{ 
				points.Add (GetPoint(curve, (float)cStep/steps));
			}
		}
		
		 collider.points = points.ToArray();
	}

	public override Color[] getPointColors () {
		// Red falls on every third index (curve endpoints), blue on the two control points
		// between; 21 entries cover up to seven curves.
		return new Color[]{Color.red, Color.blue, Color.blue,Color.red, Color.blue, Color.blue,Color.red, Color.blue, Color.blue,Color.red, Color.blue, Color.blue,Color.red, Color.blue, Color.blue,Color.red, Color.blue, Color.blue,Color.red, Color.blue, Color.blue};
	}

	public override Vector3[] getPositions () {
		return positions;
	}

	public override void setPositions (int pos, Vector3 value){
		positions [pos] = value;
	}

	public int getCurveCount () {
		return curveCount;
	}

	private void runInit ()
	{
	
		// Whole curves only: 4 points give 1 curve, 7 give 2, and 5 still give 1, leaving trailing
		// points unused.
		curveCount = (positions.Length - (positions.Length - 1) % 3 - 1) / 3;
		transformedPositions = new Vector3[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			transformedPositions[i] = positions[i];
		}
	}
	
	public void guiInit()
	{
		curveCount = (positions.Length - (positions.Length - 1) % 3 - 1) / 3;
		transformedPositions = new Vector3[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			transformedPositions[i] = transform.TransformPoint(positions[i]);
		}
	}
	
	public Vector3 GetPoint (int curve, float t)
	{
		// Curve k uses points 3k through 3k+3, so neighbouring curves share an endpoint.
		return GetPoint	(transformedPositions[curve * 3], transformedPositions[curve * 3 + 1], transformedPositions[curve * 3 + 2], transformedPositions[curve * 3 + 3], t);
	}
	
	
	public Vector3 GetPoint (Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
	{
		// t is clamped to 0..1 before the Bernstein-weighted sum.
		t = Mathf.Clamp01(t);
		float OneMinusT = 1f - t;
		return OneMinusT * OneMinusT * OneMinusT * p0 + 3f * OneMinusT *OneMinusT * t * p1 +
		3f * OneMinusT * t * t * p2 + t * t * t * p3;
	}



}
