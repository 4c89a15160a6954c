/*
 * Maps names to Transforms by matching index in two parallel arrays, returning null for an unknown
 * name.
 */
using UnityEngine;

public class DialogConfiguration : ConfigurationClass {
	public string[] names;
	public Transform[] elements;

	public override object getConfigurationValue (string name)
	{
		for (int i=0; i<names.Length; i++) {
			if(name.Equals(names[i])){
				return elements[i];
			}
		}
		return null;
	}
}
