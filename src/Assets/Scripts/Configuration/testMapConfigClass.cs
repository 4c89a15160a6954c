/*
 * Map configuration that returns its int value whatever name is asked for.
 */
using UnityEngine;

public class testMapConfigClass : MapConfigurationClass {
	public int value;

	public override object getConfigurationValue (string name)
	{
		return value;
	}

}
