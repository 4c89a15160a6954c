/*
 * Plays the Game and Tutorial scenes through the EngineTest helpers, faking collisions and trigger
 * entries with SendMessage. It checks road laying, pickups, fuel, coins, timers, game-over
 * reasons, pause and the tutorial hint sequence. Blocks are found by the Tagable order id on their
 * road child, so tests can address them by id while blocks are added and removed. hit stands in
 * for a collision on a named object and pick for a trigger on the car body, and most tests end by
 * asserting that no errors were logged.
 */
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : EngineTest {
	// The road block laid with the given order id.
	static Transform block(int id) {
		// Scans every child of Road for the one whose road child carries the id, and returns null
		// once that block has been removed.
		Transform road = GameObject.Find("Road").transform;
		for (int i = 0; i < road.childCount; i++) {
			if (road.GetChild(i).Find("road").GetComponent<Tagable>().objectTag == id) return road.GetChild(i);
		}
		return null;
	}

	// The order ids among the first 11 blocks that carry a fuel can.
	static List<int> firstFuel() {
		// Calls block for ids 0 to 10, so all eleven of these blocks must still be laid when it
		// runs.
		List<int> fuel = new List<int>();
		for (int id = 0; id < 11; id++) {
			if (block(id).Find("fuel").gameObject.activeSelf) fuel.Add(id);
		}
		return fuel;
	}

	// The tutorial's one road block.
	static Transform tutorial() {
		return GameObject.Find("Road").transform.GetChild(0);
	}

	static Collider2D part(Transform t, string name) {
		return t.Find(name).GetComponent<Collider2D>();
	}

	static void hit(string name, Collider2D other) {
		// Sends OnCollisionEnter2D to the named object with a Collision2D built around other, as
		// if other had struck it.
		GameObject.Find(name).SendMessage("OnCollisionEnter2D", new Collision2D(other));
	}

	static void pick(Collider2D other) {
		GameObject.Find("Body").SendMessage("OnTriggerEnter2D", other);
	}

	static string reason() {
		return find<SpriteRenderer>("Reason").sprite.name;
	}

	[Fact]
	public void tiltTurnsGravityTheArrowAndMovesTheCamera() {
		load("Game");
		// An x tilt of 0.5 should give a gravity of (9.81, 0) and turn the arrow so its right axis
		// points up. The camera sits over the body at z -10.
		Input.acceleration = new Vector3(0.5f, 0, 0);
		frames(1);
		Assert.Equal(new Vector2(9.81f, 0), Physics2D.gravity);
		Assert.Equal(Vector3.up, find<Transform>("Arrow").rotation * Vector3.right);
		Vector3 body = GameObject.Find("Body").transform.position;
		Assert.Equal(new Vector3(body.x, body.y, -10), Camera.main.transform.position);
		// Rolling the body by 30 degrees leaves the camera at 330, the opposite turn. While the
		// game is paused, a new tilt must leave gravity unchanged.
		GameObject.Find("Body").transform.rotation = Quaternion.Euler(0, 0, 30);
		frames(1);
		Assert.Equal(330, Camera.main.transform.rotation.eulerAngles.z, 3);
		click("PauseButton");
		Input.acceleration = new Vector3(0, 1, 0);
		frames(1);
		Assert.Equal(new Vector2(9.81f, 0), Physics2D.gravity);
		Assert.Empty(errors);
	}

	[Fact]
	public void aWheelOnTheLastBlocksLaysTheNext() {
		load("Game");
		// A front wheel on block 9 lays block 11, making 12 children, and places its origin on
		// block 10's out point.
		hit("FrontWheel", part(block(9), "road"));
		Assert.Equal(12, GameObject.Find("Road").transform.childCount);
		Assert.Equal(block(10).Find("out").position, block(11).position);
		Assert.Empty(errors);
	}

	[Fact]
	public void roadRules() {
		// Seed 7 fixes which blocks get fuel. A back wheel on block 3 lays nothing, while one on
		// block 4 removes block 2 after a frame and keeps block 3.
		Random.InitState(7);
		load("Game");
		Transform road = GameObject.Find("Road").transform;
		List<int> fuel = firstFuel();
		hit("BackWheel", part(block(3), "road"));
		Assert.Equal(11, road.childCount);
		hit("BackWheel", part(block(4), "road"));
		frames(1);
		Assert.Null(block(2));
		Assert.NotNull(block(3));
		// Each front wheel hit on a block lays the block two ids further on, and that block's fuel
		// is recorded. In the expected list the gap between fuel blocks grows from 3 up to 9 and
		// then stays at 9. Old blocks keep being dropped, so fewer than 11 remain, and reset plus
		// generateRoads must repeat the opening pattern.
		for (int id = 9; id < 109; id++) {
			hit("FrontWheel", part(block(id), "road"));
			if (block(id + 2).Find("fuel").gameObject.activeSelf) fuel.Add(id + 2);
			frames(1);
		}
		Assert.Equal(new[] { 1, 4, 8, 13, 19, 26, 34, 43, 52, 61, 70, 79, 88, 97, 106 }, fuel);
		Assert.True(road.childCount < 11);
		road.GetComponent<RoadGenerator>().reset();
		road.GetComponent<RoadGenerator>().generateRoads();
		frames(1);
		Assert.Equal(new[] { 1, 4, 8 }, firstFuel());
		Assert.Empty(errors);
	}

	[Fact]
	public void fuelAndCoinsArePickedUpAndTheCoinsGoToTheWallet() {
		StoreInventory.GiveItem("coin_currency_ID", 5);
		load("Game");
		BodyScript bs = find<BodyScript>("Body");
		// Starting at 10, one can gives 35. The coin shows in the text at once (5 + 1 = 6) and is
		// destroyed after a frame, but the wallet only rises to 6 once LoadingScene has loaded.
		bs.fuel = 10;
		pick(part(block(1), "fuel"));
		Assert.Equal(35f, bs.fuel);
		Collider2D coin = part(block(1), "coin");
		pick(coin);
		Assert.Equal("6", find<Text>("Coins").text);
		frames(1);
		Assert.True(coin == null);
		Assert.Equal(5, StoreInventory.GetItemBalance("coin_currency_ID"));
		Application.LoadLevel("LoadingScene");
		frames(1);
		Assert.Equal(6, StoreInventory.GetItemBalance("coin_currency_ID"));
		Assert.Empty(errors);
	}

	[Fact]
	public void pickupsAreSilentWithTheSoundOff() {
		// With the sound pref at 0, picking up a coin and a can plays neither pickup sound.
		PlayerPrefs.SetInt("sound", 0);
		load("Game");
		pick(part(block(1), "coin"));
		pick(part(block(1), "fuel"));
		BodyScript bs = find<BodyScript>("Body");
		Assert.False(bs.audioSoursesCoin.isPlaying);
		Assert.False(bs.audioSourseOil.isPlaying);
	}

	[Fact]
	public void theTankCapsTheFuelAndTheTutorialKeepsItsCoins() {
		load("Tutorial");
		BodyScript bs = find<BodyScript>("Body");
		// Starting at 40, one can would pass 50, so the fuel is held at 50 and the gauge is full.
		// The tutorial's coin shows in the text, yet the wallet stays at 0 after leaving.
		bs.fuel = 40;
		pick(part(tutorial(), "fuel"));
		Assert.Equal(50f, bs.fuel);
		Assert.Equal(1f, find<Image>("Fuel").fillAmount);
		pick(part(tutorial(), "coin"));
		Assert.Equal("1", find<Text>("Coins").text);
		Application.LoadLevel("LoadingScene");
		frames(1);
		Assert.Equal(0, StoreInventory.GetItemBalance("coin_currency_ID"));
		Assert.Empty(errors);
	}

	[Fact]
	public void airtimeAndRoofEndsShowTheirReasons() {
		// At 0.25 seconds a frame, 14 frames in the air (3.5 seconds) already show countdown5, and
		// two frames back on the road reset it to countdown0. Left in the air, the countdown then
		// steps from 5 down to 1 and back to 0 as the game over appears with reason1.
		Time.deltaTime = 0.25f;
		load("Game");
		Transform body = GameObject.Find("Body").transform;
		SpriteRenderer count = find<SpriteRenderer>("CountDown");
		Vector3 onRoad = body.position;
		body.position = new Vector3(0, 100, 0);
		frames(14);
		Assert.Equal("countdown5", count.sprite.name);
		body.position = onRoad;
		frames(2);
		Assert.Equal("countdown0", count.sprite.name);
		body.position = new Vector3(0, 100, 0);
		List<string> shown = new List<string>();
		for (int i = 0; i < 40 && GameObject.Find("GameOver(Clone)") == null; i++) {
			frames(1);
			if (shown.Count == 0 || shown[shown.Count - 1] != count.sprite.name) shown.Add(count.sprite.name);
		}
		Assert.Equal(new[] { "countdown0", "countdown5", "countdown4", "countdown3", "countdown2", "countdown1", "countdown0" }, shown);
		Assert.Equal("reason1", reason());
		Assert.False(find<GameLogic>("GameLogic").gameActive);

		// The roof only ends the game when it touches a road collider, not a coin, and that end
		// shows reason2.
		load("Game");
		hit("Top", part(block(1), "coin"));
		Assert.Null(GameObject.Find("GameOver(Clone)"));
		hit("Top", part(block(0), "road"));
		Assert.Equal("reason2", reason());
		pick(part(block(1), "coin"));
		Assert.Equal("", find<Text>("Coins").text);
		click("MainMenuButton");
		frames(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(errors);
	}

	[Fact]
	public void theBestTimeIsSavedWhenBeatenAndAnnouncedOverAnEarlierOne() {
		// At one second a frame, the timer reads one second more than the explicit frames run: 1
		// frame gives 00:02, and 1 + 59 gives 01:01. The first run stores its time without the
		// note (state 0). The second run, given 100 fuel, beats 2 seconds and sets state 1. After
		// a timer reset, 5 more seconds must not overwrite the saved 01:01.
		Time.deltaTime = 1;
		load("Game");
		frames(1);
		Animator note = find<Animator>("BestTime");
		Assert.Equal(2, PlayerPrefs.GetInt("best_time_int"));
		Assert.Equal("00:02", PlayerPrefs.GetString("best_time"));
		Assert.Equal(0, note.GetInteger("state"));
		restart();
		Time.deltaTime = 1;
		load("Game");
		find<BodyScript>("Body").fuel = 100;
		frames(1);
		note = find<Animator>("BestTime");
		Assert.Equal(2, PlayerPrefs.GetInt("best_time_int"));
		Assert.Equal(0, note.GetInteger("state"));
		frames(59);
		Assert.Equal("01:01", find<Text>("Timer").text);
		Assert.Equal("01:01", PlayerPrefs.GetString("best_time"));
		Assert.Equal(1, note.GetInteger("state"));
		find<Timer>("Timer").reset();
		frames(5);
		Assert.Equal("01:01", PlayerPrefs.GetString("best_time"));
		Assert.Empty(errors);
	}

	[Fact]
	public void noBestTimeInTheTutorial() {
		// Three frames at one second read 00:04, yet the tutorial writes neither best time key.
		Time.deltaTime = 1;
		load("Tutorial");
		frames(3);
		Assert.Equal("00:04", find<Text>("Timer").text);
		Assert.False(PlayerPrefs.HasKey("best_time_int"));
		Assert.False(PlayerPrefs.HasKey("best_time"));
	}

	[Fact]
	public void pauseContinuePauseAgainAndRestart() {
		load("Game");
		Timer timer = find<Timer>("Timer");
		// Two pause clicks still leave the game paused: the timer stands still over 5 frames and
		// the body stays kinematic until ButtonCont resumes. Restart later goes through
		// LoadingScene and reaches Game within 3 frames.
		click("PauseButton");
		click("PauseButton");
		float time = timer.timeOut;
		frames(5);
		Assert.Equal(time, timer.timeOut);
		Assert.True(find<Rigidbody2D>("Body").isKinematic);
		click("ButtonCont");
		Assert.Null(GameObject.Find("Pause(Clone)"));
		Assert.False(find<Rigidbody2D>("Body").isKinematic);
		Assert.True(find<GameLogic>("GameLogic").gameActive);
		click("PauseButton");
		Assert.NotNull(GameObject.Find("Pause(Clone)"));
		click("ButtonRestart");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		frames(3);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Empty(errors);
	}

	[Fact]
	public void tutorialHintsInOrderThenTheFinishDialog() {
		// The hints follow a fixed order. The back wheel on the road asks for a rotation, the
		// first flag praises and activates flag 5, and flag 5 asks to go around. Only after both
		// items and all six flags does the finish dialog appear.
		load("Tutorial");
		Text message = find<Text>("TutorialMessage");
		Transform flags = tutorial().Find("flags");
		hit("BackWheel", part(tutorial(), "road"));
		Assert.StartsWith("Rotate your device to drive FORWARD", message.text);
		pick(part(flags, "flag"));
		Assert.StartsWith("Great!", message.text);
		Assert.True(flags.GetChild(5).gameObject.activeSelf);
		pick(flags.GetChild(5).GetComponent<Collider2D>());
		Assert.StartsWith("OK, now go around", message.text);
		Assert.Null(GameObject.Find("FinishTutorial"));
		pick(part(tutorial(), "fuel"));
		pick(part(tutorial(), "coin"));
		for (int i = 0; i < 6; i++) pick(flags.GetChild(i).GetComponent<Collider2D>());
		Assert.NotNull(GameObject.Find("FinishTutorial"));
		Assert.StartsWith("Now you are ready!", message.text);
		click("MainMenuButton");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Empty(errors);
	}

	[Fact]
	public void aTapClosesTheCoinAndFuelHints() {
		load("Tutorial");
		Text message = find<Text>("TutorialMessage");
		// The coin hint sets the animator state to 4, and a tap at the camera position closes it,
		// returning to state 1 and the rotate message. The fuel hint closes the same way.
		Animator hint = find<Animator>("TutorialController");
		pick(part(tutorial(), "coin"));
		Assert.StartsWith("Collect coins", message.text);
		Assert.Equal(4, hint.GetInteger("state"));
		click(Camera.main.transform.position);
		Assert.StartsWith("Rotate your device", message.text);
		Assert.Equal(1, hint.GetInteger("state"));
		pick(part(tutorial(), "fuel"));
		Assert.StartsWith("Your car need fuel", message.text);
		click(Camera.main.transform.position);
		Assert.StartsWith("Rotate your device", message.text);
		Assert.Empty(errors);
	}

	[Fact]
	public void theTutorialFinishesWhenTheItemsComeAfterTheFlags() {
		load("Tutorial");
		// With all flags taken first, the finish dialog waits until both the coin hint and the
		// fuel hint have been tapped closed.
		Transform flags = tutorial().Find("flags");
		pick(part(flags, "flag"));
		pick(flags.GetChild(5).GetComponent<Collider2D>());
		for (int i = 0; i < 6; i++) pick(flags.GetChild(i).GetComponent<Collider2D>());
		pick(part(tutorial(), "coin"));
		click(Camera.main.transform.position);
		Assert.Null(GameObject.Find("FinishTutorial"));
		pick(part(tutorial(), "fuel"));
		click(Camera.main.transform.position);
		Assert.NotNull(GameObject.Find("FinishTutorial"));
		Assert.StartsWith("Now you are ready!", find<Text>("TutorialMessage").text);
		Assert.Empty(errors);
	}

	[Fact]
	public void debugButtonsChangeGravityAndMotors() {
		load("Game");
		// DebugGravity sets acseleration to 5 and shows it as a label, and DebugMotor turns on the
		// motor of each wheel joint. At one second a frame, the label lasts through one frame and
		// is gone after the second.
		click("DebugGravity");
		Assert.Equal(5f, find<main>("Main").acseleration);
		Assert.Contains("current gravity is = 5", GUI.labels);
		click("DebugMotor");
		Assert.All(find<Transform>("Body").GetComponents<WheelJoint2D>(), j => Assert.True(j.useMotor));
		Time.deltaTime = 1;
		frames(1);
		Assert.Contains("current gravity is = 5", GUI.labels);
		frames(1);
		Assert.Empty(GUI.labels);
		Assert.Empty(errors);
	}
}
