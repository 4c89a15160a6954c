using UnityEngine;
using System;

public class TimeVariable : MonoBehaviour {

    System.DateTime recoveryStarted = System.DateTime.MinValue;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
