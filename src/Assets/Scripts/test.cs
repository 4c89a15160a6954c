/*
 * Rotates this object by one-finger drags. Horizontal movement adds yaw about the up axis and
 * vertical movement adds pitch, each scaled by its own sensitivity.
 */
using UnityEngine;

public class test : MonoBehaviour {
	
	public float angle;
	
	private float rotationX = 0.0F;
	private float rotationY = 0.0F;
	
	public float sensitivityX = 0.001f;
	public float sensitivityY = 0.001f;
	
	void Update () {

		if(Input.touches.Length > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				// Angles are in degrees, so at 0.001 a 1000-pixel drag turns one degree.
				rotationX += Input.touches[0].deltaPosition.x * sensitivityX;
				rotationY += Input.touches[0].deltaPosition.y * sensitivityY;
				Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
				Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);
				// Pitch is applied in the frame already turned by yaw.
				transform.rotation = xQuaternion* yQuaternion; //Quaternions are multiplied, not added. 
			}
		}
		
	}
}
