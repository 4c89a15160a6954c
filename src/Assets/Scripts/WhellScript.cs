using UnityEngine;

public class WhellScript : MonoBehaviour {

	public RoadGenerator roadGenerator;

	// helper variable to resolve bug - redetect acording car warting to road
	int lastRoadId = -1;

	void OnCollisionEnter2D(Collision2D other){
		Tagable t = other.transform.GetComponent<Tagable> ();

        if (t == null)
        {
            return;
        }

		int tag = t.objectTag;

        // Tags above 999999 are not treated as road pieces.
        if (tag>999999)
        {
            return;
        }

        // Repeat contacts with the same piece are ignored until another piece is touched.
        if (tag == lastRoadId)
        {
            return;
        }

        lastRoadId = tag;

        roadGenerator.carCollided (tag);
	}
}
