/*
 * Builds one object with three configuration components and a testMainClass. It then checks
 * ConfigurationReader lookups by group, across groups and as a dictionary, and that after a frame
 * the values are logged and the configuration components are removed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ConfigurationTests : EngineTest {
	[Fact]
	public void readsConfigurationByGroupListAndDictionaryThenCleans() {
		testMainClass main = null;
		Engine.Build(delegate {
			GameObject go = new GameObject("Config");
			testConfigClass a = go.AddComponent<testConfigClass>();
			a.str = "first";
			a.id = 1;
			testConfigClass b = go.AddComponent<testConfigClass>();
			b.group = "other";
			b.str = "second";
			b.id = 2;
			testMapConfigClass m = go.AddComponent<testMapConfigClass>();
			m.group = "qq";
			m.key = "k";
			m.value = 5;
			main = go.AddComponent<testMainClass>();
		});
		Assert.Equal("second", ConfigurationReader.getValue(main, "other", "str"));
		// A null group gathers id from every component in the order they were added, the map
		// component's value included.
		Assert.Equal(new List<object> { 1, 2, 5 }, ConfigurationReader.getValueList(main, null, "id"));
		Assert.Equal(5, ConfigurationReader.getValueDictionary(main, "qq", null)["k"]);
		Assert.Throws<UnityException>(() => ConfigurationReader.getValue(main, "none", "str"));
		Engine.RunFrame();
		Assert.Contains("str=first", log);
		Assert.Contains("id[]=[1]", log);
		Assert.Empty(main.GetComponents<ConfigurationClass>());
	}
}
