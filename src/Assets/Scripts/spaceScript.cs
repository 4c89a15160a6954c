/*
 * dropCar detaches the first child to the scene root, keeping its world position.
 */
using UnityEngine;

public class spaceScript : MonoBehaviour {

	public void dropCar(){
		transform.GetChild (0).SetParent (null);
	}

	public void takeCar(){
	}
}
