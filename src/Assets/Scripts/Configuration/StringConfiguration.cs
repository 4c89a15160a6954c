/*
 * Maps names to strings by matching index in two parallel arrays; an unknown name returns null.
 */
using UnityEngine;

public class StringConfiguration : ConfigurationClass {
	public string[] names;
	public string[] elements;
	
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
