/*
 * Prints sample lookups through ConfigurationReader, then destroys this object's configuration
 * components.
 */
using UnityEngine;

public class testMainClass : MonoBehaviour {
	void Start () {
		// string.Empty is not null, so only components whose group equals the empty string match.
		print("str="+ ConfigurationReader.getValue(this,string.Empty,"str"));
		print("id=" + ConfigurationReader.getValue(this,string.Empty,"id"));
		print("str[]=" + ConfigurationReader.arrayToString(ConfigurationReader.getValueList(this,string.Empty,"str").ToArray()));
		print("id[]=" + ConfigurationReader.arrayToString(ConfigurationReader.getValueList(this,string.Empty,"id").ToArray()));
		print("Dictionary=" + ConfigurationReader.getValueDictionary(this,"qq",string.Empty));
		ConfigurationReader.clean(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
