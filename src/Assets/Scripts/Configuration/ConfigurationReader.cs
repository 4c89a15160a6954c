/*
 * Reads values from the ConfigurationClass components on an object, filtered by group. A null
 * group matches every component; any other group must be equal to the component's group. Each
 * result comes from the component's getConfigurationValue for the requested name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfigurationReader
{
	/// <summary>
	/// Returns the value of the first matching component in GetComponents order. It throws when
	/// none matches, including when the object has no such components.
	/// </summary>
	public static object getValue (MonoBehaviour component, string group, string variable)
	{
		ConfigurationClass[] configurations = component.GetComponents<ConfigurationClass> ();
		for (int i=0; i<configurations.Length; i++) {
			if(group == null){
				return configurations[i].getConfigurationValue (variable);
			}
			else if (configurations[i].group.Equals (group)) {
				return configurations[i].getConfigurationValue (variable);
			}
		}
		throw new UnityException("Configuration isn't found");
	}

	public static List<object> getValueList (MonoBehaviour component, string group, string variable)
	{
		ConfigurationClass[] configurations = component.GetComponents<ConfigurationClass> ();
		List<object> toRet = new List<object> ();
		for (int i=0; i<configurations.Length; i++) {
			if(group == null){
				toRet.Add (configurations[i].getConfigurationValue (variable));
			}
			else if (configurations[i].group.Equals (group)) {
				toRet.Add (configurations[i].getConfigurationValue (variable));
			}
		}
		return toRet;
	}

	/// <summary>
	/// Entries are keyed by each MapConfigurationClass's key; two matching components with the same
	/// key make Dictionary.Add throw.
	/// </summary>
	public static Dictionary<string, object> getValueDictionary (MonoBehaviour component, string group, string variable)
	{
		MapConfigurationClass[] configurations = component.GetComponents<MapConfigurationClass> ();
		Dictionary<string, object> toRet = new Dictionary<string, object> ();
		for (int i=0; i<configurations.Length; i++) {
			if(group == null){
				toRet.Add (configurations[i].key,configurations[i].getConfigurationValue (variable));
			} else if (configurations[i].group.Equals (group)) {
				toRet.Add (configurations[i].key,configurations[i].getConfigurationValue (variable));
			}
		}
		return toRet;
	}



	/// <summary>
	/// Destroys every ConfigurationClass component, map ones included, whatever their group.
	/// </summary>
	public static void clean(MonoBehaviour component){
		ConfigurationClass[] configurations = component.GetComponents<ConfigurationClass> ();
		for (int i=0; i<configurations.Length; i++) {
			Object.Destroy(configurations[i]);
		}
	}

	/// <summary>
	/// Appends a comma after each item, then trims the last one: {1,2} gives "[1,2," and then
	/// "[1,2]". An empty array gives "[]".
	/// </summary>
	public static string arrayToString (object[] arr)
	{
		string toRet = "[";
		for (int i=0; i<arr.Length; i++) {
			toRet += arr[i] + ",";
		}
		if (arr.Length > 0) {
			toRet = toRet.Substring(0, toRet.Length - 1);
		}
		return toRet + "]";
	}
}
