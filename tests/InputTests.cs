/*
 * Checks how taps reach buttons: the listener gets the button's tag, and misses and inactive
 * buttons are ignored. Where buttons overlap, the higher orderInLayer wins. The host's text
 * commands tap, tilt, run frames and print the screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class InputTests : EngineTest {
	/// <summary>
	/// Records the tag of each clicked button, in order.
	/// </summary>
	class Recorder : iButtonListener {
		public List<int> tags = new List<int>();
		public void ButtonClick(iTagable tagable) { tags.Add(tagable.getTag()); }
	}

	[Fact]
	public void clickReachesTheButtonListenerWithItsTag() {
		Recorder recorder = new Recorder();
		ButtonScript button = null;
		Engine.Build(delegate {
			Scenes.common();
			button = Scenes.button("Button", null, 2, 1, 7, recorder);
		});
		Engine.RunFrame();
		click(new Vector3(2, 1, 0));
		// The button is at (2,1); the tap at (4,1) falls outside it and adds nothing.
		click(new Vector3(4, 1, 0));
		Assert.Equal(new[] { 7 }, recorder.tags);
		button.setActive(false);
		click(new Vector3(2, 1, 0));
		Assert.Single(recorder.tags);
	}

	[Fact]
	public void hostCommandsTapTiltRunAndPrintTheScreen() {
		load("MainMenu");
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			Program.command("tap -5 3");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Program.command("tap 0 0");
			Program.command("run 2");
			Program.command("tilt 0.5 0");
			// A tap with only one number is rejected as an unknown command.
			Program.command("tap 1");
			Program.command("screen");
		} finally {
			Console.SetOut(console);
		}
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.Equal(new Vector3(0.5f, 0, 0), Input.acceleration);
		Assert.Contains("unknown command: tap 1", output.ToString());
		Assert.Contains("WheelCost: 200", output.ToString());
		Assert.Contains("button Next1: 1 -2", output.ToString());
	}

	[Fact]
	public void theHighestOrderInLayerTakesTheClick() {
		Recorder recorder = new Recorder();
		Engine.Build(delegate {
			Scenes.common();
			Scenes.button("Under", null, 0, 0, 1, recorder).GetComponent<MouseListenner>().activeStates = new[] { 0 };
			ButtonScript over = Scenes.button("Over", null, 0, 0, 2, recorder);
			over.GetComponent<MouseListenner>().activeStates = new[] { 0 };
			// Both buttons cover the origin in state 0; the one with orderInLayer 5 is the only
			// one to get the tap.
			over.GetComponent<MouseListenner>().orderInLayer = 5;
		});
		Engine.RunFrame();
		click(Vector3.zero);
		Assert.Equal(new[] { 2 }, recorder.tags);
	}

	[Fact]
	public void testlistenerPrintsItsNumber() {
		Engine.Build(delegate {
			Scenes.common();
			testlistener t = Scenes.obj("Test", null, 0, 0).AddComponent<testlistener>();
			t.n = 42;
			// The corners give a 2x2 area around the origin, where the tap lands, and the listener
			// then logs its n.
			t.leftDownPoint = new Vector2(-1, -1);
			t.rightUpPoint = new Vector2(1, 1);
		});
		Engine.RunFrame();
		click(Vector3.zero);
		Assert.Contains("42", log);
	}
}
