/*
 * Ends the run with reason 2 when the car's top hits an object tagged zero or above; the
 * gameActive check stops a second hit from opening another game-over dialog.
 */
using UnityEngine;

public class CarTopScript : MonoBehaviour {
    public GameLogic gl;
    void OnCollisionEnter2D(Collision2D other)
    {
            Tagable tagable = other.transform.GetComponent<Tagable>();
            if (tagable == null)
            {
                return;
            }
            int type = tagable.objectTag;
            
            if (type >= 0 && gl.gameActive)
            {
                gl.gameOver(2);
            }
            
            
    }

}
