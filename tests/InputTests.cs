using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InputTests : EngineTest {
	class Recorder : iButtonListener {
		public List<int> tags = new List<int>();
		public void ButtonClick(iTagable tagable) { tags.Add(tagable.getTag()); }
	}

	[Fact]
	public void J20_clickReachesTheButtonListenerWithItsTag() {
		Recorder recorder = new Recorder();
		ButtonScript button = null;
		Engine.Build(delegate {
			Scenes.common();
			button = Scenes.button("Button", null, 2, 1, 7, recorder);
		});
		Engine.RunFrame();
		click(new Vector3(2, 1, 0));
		click(new Vector3(4, 1, 0));
		Assert.Equal(new[] { 7 }, recorder.tags);
		button.setActive(false);
		click(new Vector3(2, 1, 0));
		Assert.Single(recorder.tags);
	}

	[Fact]
	public void J20_theHighestOrderInLayerTakesTheClick() {
		Recorder recorder = new Recorder();
		Engine.Build(delegate {
			Scenes.common();
			Scenes.button("Under", null, 0, 0, 1, recorder).GetComponent<MouseListenner>().activeStates = new[] { 0 };
			ButtonScript over = Scenes.button("Over", null, 0, 0, 2, recorder);
			over.GetComponent<MouseListenner>().activeStates = new[] { 0 };
			over.GetComponent<MouseListenner>().orderInLayer = 5;
		});
		Engine.RunFrame();
		click(Vector3.zero);
		Assert.Equal(new[] { 2 }, recorder.tags);
	}

	[Fact]
	public void J20_testlistenerPrintsItsNumber() {
		Engine.Build(delegate {
			Scenes.common();
			testlistener t = Scenes.obj("Test", null, 0, 0).AddComponent<testlistener>();
			t.n = 42;
			t.leftDownPoint = new Vector2(-1, -1);
			t.rightUpPoint = new Vector2(1, 1);
		});
		Engine.RunFrame();
		click(Vector3.zero);
		Assert.Contains("42", log);
	}
}
