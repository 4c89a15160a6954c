/*
 * Returns state for the name "state" and the activeGroups array for any other name.
 */
using UnityEngine;

public class ClickManagerConfig : ConfigurationClass {
	public int state;
	public int[] activeGroups;
	
	public override object getConfigurationValue (string name)
	{
		if (name.Equals ("state")) {
			return state;
		}
		return activeGroups;
	}
}
