/*
 * Configuration component with a key that getValueDictionary uses as the entry key.
 */
using UnityEngine;

public abstract class MapConfigurationClass :ConfigurationClass{
	public string key;
}
