/*
 * Exercises the kit's smaller parts one at a time: lives recovered over wall-clock time, level
 * grids, user helps and localization. It also covers the timer and game state, the kernel's event
 * dispatch, persistent values and small utilities. Rec records each callback as a string so one
 * list shows their order, and Levels and Icons feed fixed data to the layouts. The life tests
 * steer recovery by backdating the start time kept in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KitTests : EngineTest {
	/// <summary>
	/// Implements every listener interface so one object can hear ticks, state changes and kernel
	/// events. Each state entry pairs the state passed in with GameState's current state, showing
	/// whether the change is already made. tag lets it act as a clicked button.
	/// </summary>
	class Rec : TimerListener, GameStateListener, Listener, iTagable {
		public List<string> got = new List<string>();
		public int tag;
		public void onTimerTick(SimpleTimer t, int time) { got.Add("tick" + time); }
		public void onTimerOver(SimpleTimer t) { got.Add("over"); }
		public void beforeStateChanged(int s) { got.Add("before" + s + "/" + GameState.instance.state); }
		public void stateChanged(int s) { got.Add("after" + s + "/" + GameState.instance.state); }
		public void notify(GameEvent e) { got.Add("event" + e.eventType); }
		public int getTag() { return tag; }
	}

	class Levels : LevelAbstractDataSource {
		public int started = -1;
		public override int getGroupCount() { return 3; }
		/// <summary>
		/// Group 0 holds levels 1 and 2, group 1 levels 3 and 4, and group 2 level 5.
		/// </summary>
		public override int[] getLevels(int g) { return new[] { new[] { 1, 2 }, new[] { 3, 4 }, new[] { 5 } }[g]; }
		public override int getLevelType(int l) { return 0; }
		public override string getLevelTitle(int l) { return "L" + l; }
		// 1..3 open (states 1, 0, 1), 4 and 5 locked
		public override int getLevelState(int l) { return l < 4 ? l % 2 : -1; }
		/// <summary>
		/// Records the started level; -1 means none has started yet.
		/// </summary>
		public override void startLevel(int id) { started = id; }
		public override string getLevelAdditionalString(int l, string a, string d) { return d; }
		public override int getLevelAdditionalInt(int l, string a, int d) { return d; }
		public override void setLevelAdditionalInt(int l, string a, int v) { }
	}

	class Icons : LevelAbstractDataSource2 {
		public override int getIconCount() { return 4; }
		public override Transform getIcon(int i) { return new GameObject("icon" + i).transform; }
	}

	class Kernel : AbstractGameKernel { }

	static LifeCounter lives() {
		LifeCounter lc = null;
		Engine.Build(delegate {
			lc = new GameObject("Lives").AddComponent<LifeCounter>();
			lc.maxLifeCount = 5;
			lc.recoveryTimeInSecond = 60;
		});
		return lc;
	}

	static void recoveryStarted(int secondsAgo) {
		// Backdates the stored recovery start by secondsAgo, written with DateTime.ToString in the
		// current culture.
		PlayerPrefs.SetString("GlobalLifeRecoveryStartted", DateTime.Now.AddSeconds(-secondsAgo).ToString());
	}

	[Fact]
	public void crontabTicksPutRecoveredLivesAndTimeOnScreen() {
		VarStore.setVar("lifeCount", null);
		PlayerPrefs.SetInt("GlobalLifeCount", 2);
		recoveryStarted(130);
		LifeCounter lc = lives();
		lc.gameObject.AddComponent<CrontabScript>().initialListeners = new MonoBehaviour[] { lc };
		CustomIconLayout cil = new GameObject("Icons").AddComponent<CustomIconLayout>();
		cil.prefabs = new[] { new GameObject("full").transform, new GameObject("empty").transform };
		cil.colCount = 3;
		cil.xDistance = 1;
		cil.yDistance = 2;
		Transform icons = cil.transform;
		System.Threading.Thread.Sleep(1000);
		frames(1);
		// Two lives with recovery started 130 s ago, plus the 1 s sleep: two 60 s periods give 4
		// lives, 11 s into the third period. That leaves about 49 s; the pattern allows 48 to 50
		// for rounding.
		Assert.Matches("^00:(4[89]|50)$", (string)VarStore.getVar("lifeRecoveryTimeout"));
		Assert.Equal(5, icons.childCount);
		Assert.Equal("full(Clone)", icons.GetChild(3).name);
		Assert.Equal("empty(Clone)", icons.GetChild(4).name);
		// Five icons for the maximum, four full then one empty. Child 4 falls at column 1, row 1
		// of three columns, so it sits at (1·1, −1·2).
		Assert.Equal(new Vector3(1, -2, 0), icons.GetChild(4).position);
		lc.setLifeCount(1);
		lc.onTick(string.Empty);
		frames(1);
		Assert.Equal(5, icons.childCount);
		// With one life left, the icons from index 1 on are expected to be empty after the tick.
		Assert.Equal("empty(Clone)", icons.GetChild(1).name);
	}

	[Fact]
	public void livesRecoverOnePerPeriodUpToTheMaximumAndAreKeptAcrossRuns() {
		PlayerPrefs.SetInt("GlobalLifeCount", 1);
		recoveryStarted(1000);
		LifeCounter lc = lives();
		// 1000 s is 16 full periods, so the count stops at the maximum of 5.
		Assert.Equal(5, lc.getLifeCount());
		lc.setLifeCount(3);
		restart();
		Assert.Equal(3, lives().getLifeCount());
		recoveryStarted(61);
		restart();
		// A count set to 3 survives a restart; one more period (61 s) before the next run adds one
		// life.
		Assert.Equal(4, lives().getLifeCount());
	}

	[Fact]
	public void aLifeLostAfterARefillRecoversAFullPeriodLater() {
		PlayerPrefs.SetInt("GlobalLifeCount", 4);
		recoveryStarted(50);
		LifeCounter lc = lives();
		lc.setLifeCount(5);
		lc.setLifeCount(4);
		// Refilling to 5 and then losing one is expected to restart the period. So close to 60 s
		// remain, not the 10 s left from the 50 s already passed.
		Assert.InRange(lc.getTimeToRecoveryInSecond(), 59, 60);
	}

	/// <summary>
	/// Builds a level grid with slice points at x −20, 0 and 20 and two columns at x −1 and 1. Prev
	/// and Next sit below, and the Level button prefab is registered as a resource.
	/// </summary>
	Levels levels() {
		IconLayout il = null;
		Engine.Build(delegate {
			Scenes.common();
			new GameObject("Mover").AddComponent<SmothMover>();
			SoundPlayerScript sp = new GameObject("Sound").AddComponent<SoundPlayerScript>();
			sp.gameObject.AddComponent<AudioSource>();
			sp.sounds = new[] { new AudioClip() };
			il = new GameObject("Layout").AddComponent<IconLayout>();
			il.gameObject.AddComponent<Levels>();
			il.sound = sp;
			ButtonScript b = Scenes.button("Level", null, 0, 0, 0, null);
			b.gameObject.AddComponent<SpriteRenderer>();
			b.icons = Scenes.sprites("state", 2);
			Scenes.text("TitleText", b.transform);
			Resources.Add("Level", b.gameObject);
			il.prefabs = new[] { b };
			il.xCoordinates = new float[] { -1, 1 };
			il.sliceCoordinates = new Transform[3];
			for (int i = 0; i < 3; i++) il.sliceCoordinates[i] = Scenes.obj("S", null, i * 20 - 20, 0).transform;
			il.prevGroupButton = Scenes.button("Prev", null, -3, -3, 0, null);
			il.nextGroupButton = Scenes.button("Next", null, 3, -3, 0, null);
		});
		Engine.RunFrame();
		return il.GetComponent<Levels>();
	}

	static string titles() {
		string t = "";
		foreach (Text text in GameObject.FindObjectsOfType<Text>()) t += text.text;
		return t;
	}

	[Fact]
	public void levelGridSlidesToAGroupAndAClickStartsALevel() {
		Levels data = levels();
		// The grid is expected to open on group 1, the middle one.
		Assert.Equal("L3L4", titles());
		click("Prev");
		frames(40);
		Assert.Equal("L1L2", titles());
		// Level 2 has state 2 % 2 = 0, so the state0 sprite is expected.
		Assert.Equal("state0", data.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
		Assert.NotNull(find<AudioSource>("Sound").lastOneShot);
		// The tap at x=1 hits the second column, level 2, which is open.
		click(new Vector3(1, 0, 0));
		Assert.Equal(2, data.started);
	}

	[Fact]
	public void lockedLevelsAndEndButtonsAreInactivePagingWrapsIconsGoInRowsOrColumns() {
		Levels data = levels();
		IconLayout il = data.GetComponent<IconLayout>();
		click(new Vector3(1, 0, 0));
		// In group 1 the second column is level 4, which is locked, so nothing starts.
		Assert.Equal(-1, data.started);
		click("Prev");
		frames(40);
		// A second Prev at the first group is expected to do nothing, as the button is inactive
		// there.
		click("Prev");
		frames(40);
		Assert.Equal("L1L2", titles());
		// Called directly, prevGroup wraps from the first group to the last, and nextGroup wraps
		// back again.
		il.prevGroup();
		frames(40);
		Assert.Equal("L5", titles());
		il.nextGroup();
		frames(40);
		Assert.Equal("L1L2", titles());

		GameObject go = new GameObject("G");
		go.AddComponent<Icons>();
		IconLayout2 grid = go.AddComponent<IconLayout2>();
		grid.rowsCount = 2;
		grid.columnsCount = 3;
		grid.xDistance = 1;
		grid.yDistance = 2;
		frames(1);
		Assert.Equal(new Vector3(1, 2, 0), go.transform.GetChild(3).localPosition);
		grid.isVertical = true;
		grid.refresh();
		Assert.Equal(new Vector3(0, 2, 0), go.transform.GetChild(7).localPosition);
	}

	TestButtonListener helps() {
		TestButtonListener tbl = null;
		Engine.Build(delegate {
			GameObject go = new GameObject("Help");
			go.AddComponent<Animator>();
			UserHelp uh = go.AddComponent<UserHelp>();
			uh.animationVariableName = "help";
			uh.onStatus = new[] { "status1", "status1", "status2" };
			uh.startEvent = new[] { "start", "event1", "start" };
			uh.finishCondition = new[] { "event0", "event2", "!event3" };
			uh.animationVariableValue = new[] { 1, 2, 3 };
			uh.repeat = new[] { false, true, false };
			tbl = go.AddComponent<TestButtonListener>();
			tbl.userHelp = uh;
		});
		return tbl;
	}

	/// <summary>
	/// Clicks once per tag, in order, with a Rec carrying that tag. Returns the animator's help
	/// integer, which is 0 when no help is shown.
	/// </summary>
	static int press(TestButtonListener tbl, params int[] tags) {
		foreach (int t in tags) tbl.ButtonClick(new Rec { tag = t });
		return tbl.GetComponent<Animator>().GetInteger("help");
	}

	[Fact]
	public void helpsStartAndFinishOnEventsAndOneThatDoesNotRepeatRetires() {
		TestButtonListener tbl = helps();
		Assert.Equal(1, press(tbl, 4));
		Assert.Equal(1, press(tbl, 1));
		Assert.Equal(0, press(tbl, 0));
		Assert.Equal(2, press(tbl, 1));
		Assert.Equal(0, press(tbl, 2));
		// The first help does not repeat, so it is not shown again, while the second returns after
		// it has finished.
		Assert.Equal(0, press(tbl, 4));
		Assert.Equal(2, press(tbl, 1));
	}

	[Fact]
	public void userHelpStopsOnAnotherStatusAndRetiresANegatedHelp() {
		TestButtonListener tbl = helps();
		Assert.Equal(1, press(tbl, 4));
		Assert.Equal(3, press(tbl, 5));
		Assert.Equal(1, press(tbl, 4));
		tbl.userHelp.setStatus("status2");
		// After the status changes to status2, the tags 3 and then 5 leave no help shown.
		Assert.Equal(0, press(tbl, 3, 5));
	}

	static Localization localization(int lang) {
		PlayerPrefs.SetInt("lang", lang);
		Localization l = new GameObject("L").AddComponent<Localization>();
		// The lang pref picks the asset by index: 0 is the first, with CRLF line ends, and 1 is
		// the second, which starts with a # line.
		l.localizedTextAssets = new[] { new TextAsset("[hi]Hello\r\n[bye]Goodbye"), new TextAsset("# ru\n[hi]Privet\n") };
		Engine.RunFrame();
		return l;
	}

	[Fact]
	public void keysAreLookedUpInTheChosenLanguage() {
		Assert.Equal("Privet", localization(1).getLocalizedString("[hi]Hi"));
	}

	[Fact]
	public void localizationFallsBackToTheTextForAMissingKeyOrNoLanguage() {
		Assert.Equal("Goodbye", localization(0).getLocalizedString("[bye]Bye"));
		// The second asset has no bye key, so the text after the key is returned.
		Assert.Equal("See you", localization(1).getLocalizedString("[bye]See you"));
		// With lang −1 no asset is used and the fallback is returned; below, a text with no [key]
		// prefix comes back as it is.
		Assert.Equal("Hi", localization(-1).getLocalizedString("[hi]Hi"));
		Assert.Equal("plain", localization(1).getLocalizedString("plain"));
	}

	SimpleTimer timer(Rec rec) {
		new GameObject("GameState").AddComponent<GameState>().registerListener(rec);
		SimpleTimer st = new GameObject("Timer").AddComponent<SimpleTimer>();
		st.text = Scenes.text("Text", null);
		st.timerListener = rec;
		return st;
	}

	[Fact]
	public void timerTicksEachSecondWritingMinutesAndSeconds() {
		Rec rec = new Rec();
		SimpleTimer st = timer(rec);
		// After setTime(62) and one frame the timer is expected at 61 seconds, written as 01:01.
		st.setTime(62);
		frames(1);
		Assert.Equal("01:01", st.text.text);
		Assert.Equal(new[] { "tick61" }, rec.got);
	}

	[Fact]
	public void timerIsSilentWhilePausedAndStateListenersHearBeforeAndAfter() {
		Rec rec = new Rec();
		SimpleTimer st = timer(rec);
		st.setTime(3);
		GameState.instance.setState(GameState.STATE_PAUSED);
		// A second change to the same paused state is expected to reach no listener.
		GameState.instance.setState(GameState.STATE_PAUSED);
		frames(200);
		GameState.instance.setState(GameState.STATE_ACTIVE);
		frames(200);
		// Each pair shows the new state and the state at the time of the call, so before runs
		// while the old state is still set. No tick is heard while paused. 200 active frames,
		// about 3.3 s at 1/60 s, count 3 down to 0 and end the timer.
		Assert.Equal(new[] { "before1/0", "after1/1", "before0/1", "after0/0", "tick2", "tick1", "tick0", "over" }, rec.got);
		Assert.Equal("00:00", st.text.text);
	}

	[Fact]
	public void kernelTellsOnlyTheListenersOfTheEventsType() {
		Kernel k = new GameObject("K").AddComponent<Kernel>();
		Rec started = new Rec(), over = new Rec();
		k.registerListener(AbstractGameKernel.GAME_STARTED, started);
		k.registerListener(AbstractGameKernel.GAME_OVER, over);
		// Only listeners registered for GAME_OVER receive this event.
		k.notify(new GameEvent { eventType = AbstractGameKernel.GAME_OVER });
		Assert.Empty(started.got);
		Assert.Single(over.got);
	}

	[Fact]
	public void persistentValuesStoreWriterDictionaryAndLoader() {
		new PersistensInt("p", 7, false).IntValue = 8;
		new PersistensInt("q", 7, true).IntValue = 9;
		new IntPersistensVariable("r", 3).IntValue = 4;
		restart();
		// p was made with false and is back to its default 7 after the restart; q, made with true,
		// keeps 9 even with default 0.
		Assert.Equal(7, new PersistensInt("p", 7, true).IntValue);
		Assert.Equal(9, new PersistensInt("q", 0, true).IntValue);
		Assert.Equal(4, new IntPersistensVariable("r", 0).IntValue);

		MultiDictioanary<IntVector2, int> md = new MultiDictioanary<IntVector2, int>();
		md.Add(new IntVector2(1, 2), 3);
		md.Add(new IntVector2(1, 2), 4);
		// Two values under equal keys stay together, so IntVector2 keys are expected to compare by
		// value.
		Assert.Equal(new[] { 3, 4 }, md.getValues(new IntVector2(1, 2)));

		ValueWriter vw = Scenes.text("V", null).gameObject.AddComponent<ValueWriter>();
		vw.varName = "kitVar";
		vw.defaultValue = "-";
		new GameObject("RL").AddComponent<ResourceLoader>();
		frames(1);
		Assert.Equal("-", vw.text.text);
		VarStore.setVar("kitVar", 5);
		// setVar updates the text at once, with no frame in between.
		Assert.Equal("5", vw.text.text);
		// The loaded sprite is a copy, named with (Clone).
		Assert.Equal("day0(Clone)", ResourceLoader.getInstance().loadSprite("Backgrounds/day").name);
	}

	[Fact]
	public void arrayUtilsParseAndMathUtilsPicksByWeight() {
		// Rows split on ; and items on , with spaces trimmed, giving {{1,2},{3}}. Row 1 has no
		// index 1, so the default −1 is returned.
		int[][] a = ArrayUtils.stringTo2dInt(" 1, 2;3 ", ";", ",");
		Assert.Equal("{1,2,\n3,\n}\n", ArrayUtils.print2DIntArray(a));
		Assert.Equal(-1, ArrayUtils.getValueWithoutException2dInT(a, 1, 1, -1));
		Assert.Equal(new[] { 4, -5 }, ArrayUtils.stringToIntArray("4,-5"));
		UnityEngine.Random.InitState(3);
		int[] picks = new int[3];
		// InitState makes the run repeatable. Weight 0 is never picked, and weight 3 of 4 is
		// expected about 750 times in 1000.
		for (int i = 0; i < 1000; i++) picks[MathUtils.getFixedRandomValue(new[] { 1, 0, 3 })]++;
		Assert.Equal(0, picks[1]);
		Assert.InRange(picks[2], 700, 800);
		UnRepeatableRandom r = new UnRepeatableRandom();
		int changes = 0;
		// The left operand is read before newValueRange runs, so each step compares the old value
		// with the new one; at least 30 of 40 must differ.
		for (int i = 0; i < 40; i++) if (r.value != r.newValueRange(0, 2)) changes++;
		Assert.InRange(changes, 30, 40);
	}

	[Fact]
	public void smallSceneScriptsEchoLogDropAndTurn() {
		Scenes.common();
		new GameObject("Echo").AddComponent<EchoScript>().message = "echo";
		Scenes.obj("Car", new GameObject("Space").AddComponent<spaceScript>().transform, 1, 0);
		new GameObject("Planet").AddComponent<atmosphere>();
		new GameObject("VC").AddComponent<VirtualControl>();
		new GameObject("Turn").AddComponent<test>();
		// One touch moving 1000 pixels to the right, fed to the scripts for two frames.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(1000, 0), deltaPosition = new Vector2(1000, 0) } };
		frames(2);
		find<spaceScript>("Space").dropCar();
		GameObject.Find("Planet").SendMessage("OnTriggerEnter2D", null);
		Assert.Contains("echo", log);
		Assert.Contains(log, m => m.StartsWith("1="));
		Assert.Contains("OnTriggerEnter2D", log);
		Assert.Null(GameObject.Find("Car").transform.parent);
		// The touch is expected to turn the Turn object slightly about y.
		Assert.InRange(find<Transform>("Turn").rotation.y, 0.0174f, 0.0175f);
	}
}
