/*
 * Rebuilds a figure's 2D collision shape from its grid of squares. The base class only prints,
 * while DetailedColliderManager removes every BoxCollider2D and, for a movable Figure, adds one
 * box per square whose Animator "color" value appears in activeVariables. Changing multiplySizeTo
 * through its setter rebuilds at once.
 */
using System;
using UnityEngine;

public class ColliderManager: MonoBehaviour
{
	public virtual void updateCollider() {
		print ("----");
	}
}

class DetailedColliderManager: ColliderManager
{

	public int[] activeVariables;
    public float multiplySizeTo = 1.0f;

    public override void updateCollider() {
		Figure fig = GetComponent<Figure>();
		Transform[,] sq = fig.getSquares();
		Vector2 squareSize = fig.squareSize;
		if(!fig.movable) {
			removeCollider();
		} else {
			doUpdate(sq, squareSize, fig.movable);
		}
	}

    public void setMultiplySizeTo (float multiplySizeTo) {
        this.multiplySizeTo = multiplySizeTo;
        this.updateCollider();
    }

	private void doUpdate (Transform[,] squares, Vector2 squareSize, bool movable) {
		removeCollider();
		
		for (int i = 0; i <= squares.GetUpperBound(0); i ++) {
			for (int j = 0; j <= squares.GetUpperBound(1); j ++) {
				if(Array.IndexOf(activeVariables, squares[i, j].GetComponent<Animator>().GetInteger("color")) > -1) {
					BoxCollider2D square = gameObject.AddComponent<BoxCollider2D>();
                    square.size = squareSize * multiplySizeTo;
					// Converts the world offset to local units using the x scale: a square at
					// (3,1), object at (1,1), scale 2 gives (1,0).
					square.offset = (squares[i,j].transform.position - transform.position)/ transform.localScale.x;
				}
			}
		}
	}

	private void removeCollider() {
		BoxCollider2D[] boxs = GetComponents<BoxCollider2D>();
		for(int i = 0; i < boxs.Length; i ++) {
			Destroy (boxs[i]);
		}
	}
}
