/*
 * Returns str for the name "str" and the boxed id for any other name.
 */
using UnityEngine;

public class testConfigClass : ConfigurationClass {
	public string str;
	public int id;

	public override object getConfigurationValue (string name)
	{
		if (name.Equals ("str")) {
			return str;
		}
		return id;
	}
}
