/*
 * Base for grouped components that give a named configuration value.
 */
using UnityEngine;

public abstract class ConfigurationClass : MonoBehaviour {
	public string group;

	public abstract object getConfigurationValue (string name);
}
