using UnityEngine;

public class WhellGround : MonoBehaviour {

	bool isGrounded;

	public Transform GroundHit;

	public LayerMask groundLayer;

	public BodyScript bodyScript;

	public int wheelId;
	
	// Update is called once per frame
	void Update () {

		// Check with a circle around GroundHit whether the whell touches the ground.
		
		isGrounded = Physics2D.OverlapCircle(GroundHit.position, 1, groundLayer);

		// wheelId indexes bodyScript.wheelFly, which is true while the wheel is off the ground.
		// The probe is a circle of radius 1 around GroundHit.
		bodyScript.wheelFly [wheelId] = !isGrounded;
		
	}
}
