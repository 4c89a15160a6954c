// The game's scenes and resources, built in code with the stand-in engine as Unity would load them: only the objects
// and field values that the scripts look up or reference. Art is blank placeholder sprites and clips.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Layer index given to road surfaces; the wheels' groundLayer is the mask 1 &lt;&lt; 8 = 256,
	/// and Physics2D.OverlapCircle only matches colliders whose layer bit is in the mask.
	/// </summary>
	public const int GROUND_LAYER = 8;

	/// <summary>
	/// Registers each scene under its name and build index, with Game and Tutorial built by one
	/// method and told apart by the flag their delegates pass; Main runs this before loading the
	/// first scene.
	/// </summary>
	public static void register() {
		SceneManager.AddScene("MainMenu", 0, mainMenu);
		SceneManager.AddScene("Garage", 1, garage);
		SceneManager.AddScene("Game", 2, delegate { game(false); });
		SceneManager.AddScene("Tutorial", 3, delegate { game(true); });
		SceneManager.AddScene("LoadingScene", 4, loadingScene);
		Engine.Build(resources);
		// MelroLio sends to the local analytics server stand-in unless a run has set another server.
		if (!PlayerPrefs.HasKey("MelroLioServerUrl")) PlayerPrefs.SetString("MelroLioServerUrl", "http://127.0.0.1:8085/dataLogger");
	}

	public static GameObject obj(string name, Transform parent, float x, float y) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// The Text sits at the parent's origin and its string starts empty until a caller or script
	/// sets it.
	/// </summary>
	public static Text text(string name, Transform parent) {
		return obj(name, parent, 0, 0).AddComponent<Text>();
	}

	/// <summary>
	/// Blank sprites named by suffixing the index: sprites("wheel", 5) gives wheel0 to wheel4, the
	/// names the host prints for a SpriteRenderer's sprite.
	/// </summary>
	public static Sprite[] sprites(string name, int count) {
		Sprite[] list = new Sprite[count];
		for (int i = 0; i < count; i++) {
			list[i] = new Sprite();
			list[i].name = name + i;
		}
		return list;
	}

	public static RendererAnimation animation(GameObject go, Sprite[] animations) {
		RendererAnimation ra = go.AddComponent<RendererAnimation>();
		ra.animations = animations;
		return ra;
	}

	// A button one unit square, clicked through the ClickManager.
	public static T button<T>(string name, Transform parent, float x, float y, int tag, iButtonListener listener) where T : ButtonScript {
		GameObject go = obj(name, parent, x, y);
		DefaultMouseListener ml = go.AddComponent<DefaultMouseListener>();
		// Corners at -0.5 and 0.5 on both axes centre the one-unit square on the object's
		// position.
		ml.leftDownPoint = new Vector2(-0.5f, -0.5f);
		ml.rightUpPoint = new Vector2(0.5f, 0.5f);
		T b = go.AddComponent<T>();
		// A listener shared by several buttons gets each one's tag back through getTag; the
		// garage's buttons use 1 to 19, each once.
		b.buttonTag = tag;
		b.listener = listener;
		return b;
	}

	public static ButtonScript button(string name, Transform parent, float x, float y, int tag, iButtonListener listener) {
		return button<ButtonScript>(name, parent, x, y, tag, listener);
	}

	// Every scene: a main camera, a GameState and a ClickManager.
	public static Transform common() {
		GameObject cam = obj("Main Camera", null, 0, 0);
		// At z -10 while scene objects sit at z 0; with orthographicSize 5 the view spans y -5 to
		// 5, so WorldToScreenPoint maps world (0, 2) to 0.7 of the screen height and screen z 10.
		cam.transform.position = new Vector3(0, 0, -10);
		// Camera.main finds an enabled camera by this tag, and Program.tap converts its points
		// through Camera.main.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		obj("GameState", null, 0, 0).AddComponent<GameState>();
		obj("ClickManager", null, 0, 0).AddComponent<ClickManager>();
		// Returned so game can parent its HUD objects to the camera.
		return cam.transform;
	}

	/// <summary>
	/// A root-level button with tag 0 and no listener, holding the target scene name in levelName.
	/// </summary>
	static ButtonLevelWithSceneLoader levelButton(string name, float x, float y, string level) {
		ButtonLevelWithSceneLoader b = button<ButtonLevelWithSceneLoader>(name, null, x, y, 0, null);
		b.levelName = level;
		return b;
	}

	static void mainMenu() {
		common();
		obj("SoomlaInit", null, 0, 0).AddComponent<SoomlaInitScript>();
		obj("MainMenu", null, 0, 0).AddComponent<MainMenuButtonListener>();
		text("BestTime", null).gameObject.AddComponent<ValueWriter>().varName = "best_time";
		text("Coins", null).gameObject.AddComponent<ValueWriter>().varName = "coins_count";
		// Stacked 2 units apart at y 2, 0 and -2, so their one-unit click squares leave a gap of
		// 1.
		levelButton("Play", 0, 2, "Game");
		levelButton("Garage", 0, 0, "Garage");
		levelButton("Tutorial", 0, -2, "Tutorial");

		TutorialDialogController tutorial = obj("TutorialDialog", null, 0, 0).AddComponent<TutorialDialogController>();
		tutorial.dialog = obj("Dialog", tutorial.transform, 0, 0);
		// Hidden from the start; the offer text and Cancel button below are still added as its
		// children.
		tutorial.dialog.SetActive(false);
		text("TutorialOffer", tutorial.dialog.transform).text = "Play the tutorial first?";
		tutorial.cancelButton = button("Cancel", tutorial.dialog.transform, 3, -3, 0, null);

		ButtonScript sound = button("SoundButton", null, 6, 3, 0, null);
		// ButtonScript.setIcon writes to this SpriteRenderer; with the two icons sound0 and
		// sound1, setIcon(0) and setIcon(1) pick one and any higher number is ignored.
		sound.gameObject.AddComponent<SpriteRenderer>();
		sound.icons = sprites("sound", 2);
		SoundButtonListener soundListener = sound.gameObject.AddComponent<SoundButtonListener>();
		soundListener.persistensName = "sound";
		// The listener is a component created after the button, so it is wired here instead of
		// being passed to button().
		sound.listener = soundListener;

		GameObject music = obj("Music", null, 0, 0);
		music.AddComponent<AudioSource>().clip = new AudioClip();
		SoundSourceController ssc = music.AddComponent<SoundSourceController>();
		// Same persistensName, sound, as the sound button's listener.
		ssc.persistensName = "sound";

		obj("MelroLio", null, 0, 0).AddComponent<MelroLio>().applicationName = Application.productName;
		GameObject ga = obj("GoogleAnalytics", null, 0, 0);
		ga.AddComponent<GADefault>().googleAnalytics = ga.AddComponent<GoogleAnalyticsV4>();
	}

	static void loadingScene() {
		common();
		LoadingScene loading = obj("Loading", null, 0, 0).AddComponent<LoadingScene>();
		loading.loadingText = text("LoadingText", null);
		loading.loadingTextTip = text("LoadingTip", null);
		loading.loadingIndicator = animation(obj("Indicator", null, 0, -2), sprites("indicator", 8));
	}

	static void game(bool tutorial) {
		Transform cam = common();
		// The road object starts at x -6; the tutorial puts it at y -11, 12 units below the normal
		// y 1.
		GameObject road = obj("Road", null, -6, tutorial ? -11 : 1);
		RoadGenerator roads = road.AddComponent<RoadGenerator>();
		roads.tutorialRoad = "tutorial";
		roads.roadPrefabs = new string[] { "flat", "start", "reset", "hill" };
		// Entries 0 to 7 are 0,2; from 8 on even entries are 3,0,2 and odd ones 3,3,2, so entry 9
		// gives 3,3,2. Every number stays within 0 to 3, the indexes of roadPrefabs.
		roads.idArrays = new string[29];
		for (int i = 0; i < roads.idArrays.Length; i++) {
			roads.idArrays[i] = i < 8 ? "0,2" : i % 2 == 0 ? "3,0,2" : "3,3,2";
		}

		GameLogic gl = obj("GameLogic", null, 0, 0).AddComponent<GameLogic>();
		gl.isTutorial = tutorial;
		gl.roadGenerator = roads;
		gl.backgroundRenderer = obj("Background", null, 0, 0).AddComponent<SpriteRenderer>();
		// These names, those of backgroundMusic and the dialog names below match the Backgrounds/,
		// Music/ and Dialogs/ resources added in resources().
		gl.backgroundImage = new string[] { "day", "night" };
		gl.backgroundMusic = new string[] { "drive", "space" };
		gl.gameOverDialogName = "GameOver";
		gl.pauseDialogName = "Pause";
		gl.bgMusicAs = obj("Music", null, 0, 0).AddComponent<AudioSource>();
		// This controller's sources are filled in further down, once the body's coin and oil
		// sources exist.
		SoundSourceController sound = gl.bgMusicAs.gameObject.AddComponent<SoundSourceController>();
		sound.persistensName = "sound";

		GameObject body = obj("Body", null, 0, 0);
		animation(body, sprites("color", 5));
		BodyScript bs = body.AddComponent<BodyScript>();
		// Two WheelJoint2D components, as many as the wheels built below.
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<WheelJoint2D>();
		body.AddComponent<WheelJoint2D>();
		bs.audioSoursesCoin = body.AddComponent<AudioSource>();
		bs.audioSourseOil = body.AddComponent<AudioSource>();
		sound.sources = new AudioSource[] { bs.audioSoursesCoin, bs.audioSourseOil };
		bs.gl = gl;
		bs.coinText = text("Coins", cam);
		// Coins, Fuel and CountDown hang from the camera transform; Fuel sits at (-6, 4) from it.
		bs.oilImage = obj("Fuel", cam, -6, 4).AddComponent<Image>();
		bs.countDownAnimator = animation(obj("CountDown", cam, 0, 2), sprites("countdown", 6));
		WhellGround[] grounds = new WhellGround[2];
		string[] wheels = { "BackWheel", "FrontWheel" };
		for (int i = 0; i < 2; i++) {
			// Index 0 is BackWheel at x -1 and 1 is FrontWheel at x 1, both 1 below the body; the
			// DebugListener takes grounds[0] as back and grounds[1] as front.
			GameObject wheel = obj(wheels[i], body.transform, i == 0 ? -1 : 1, -1);
			animation(wheel, sprites("wheel", 5));
			wheel.AddComponent<CircleCollider2D>();
			wheel.AddComponent<WhellScript>().roadGenerator = roads;
			grounds[i] = wheel.AddComponent<WhellGround>();
			// 0.5 below the wheel centre, the bottom of a CircleCollider2D of the default radius
			// 0.5.
			grounds[i].GroundHit = obj("GroundHit", wheel.transform, 0, -0.5f).transform;
			grounds[i].groundLayer = 1 << GROUND_LAYER;
			grounds[i].bodyScript = bs;
			grounds[i].wheelId = i;
		}
		animation(obj("Tribal", body.transform, 0, 0), sprites("tribal", 6));
		// Top sits 0.7 above the body and gets the default one-unit BoxCollider2D.
		GameObject top = obj("Top", body.transform, 0, 0.7f);
		top.AddComponent<BoxCollider2D>();
		top.AddComponent<CarTopScript>().gl = gl;

		gl.carConfigurator = obj("CarConfigurator", null, 0, 0).AddComponent<CarConfigurator>();
		gl.carConfigurator.carBody = body.transform;

		Text timerText = text("Timer", cam);
		gl.timer = timerText.gameObject.AddComponent<Timer>();
		gl.timer.gl = gl;
		gl.timer.notificationAnimator = obj("BestTime", cam, 0, 3).AddComponent<Animator>();

		main m = obj("Main", null, 0, 0).AddComponent<main>();
		m.arrow = obj("Arrow", cam, 5, -3).transform;
		m.car = body.transform;
		m.body = body.transform;
		m.camera = cam;
		m.gameLogic = gl;

		button("PauseButton", cam, 7, 4, 11, gl);

		RateController rate = obj("Rate", null, 0, 0).AddComponent<RateController>();
		rate.showRateCount = 5;
		rate.gameURLAndroid = "market://details?id=" + Application.identifier;
		rate.rateDialog = obj("RateDialog", cam, 0, 0);
		rate.rateButton = button("RateButton", rate.rateDialog.transform, -1, -1, 0, null);
		rate.cancelButton = button("RateCancel", rate.rateDialog.transform, 1, -1, 1, null);
		// Hidden only after its two buttons, tags 0 and 1 without a listener, are placed in it.
		rate.rateDialog.SetActive(false);

		DebugListener debug = obj("Debug", null, 0, 0).AddComponent<DebugListener>();
		debug.back = grounds[0];
		debug.front = grounds[1];
		debug.main = m;
		debug.body = body.transform;
		// One DebugListener serves both debug buttons, told apart by tags 1 and 2.
		button("DebugGravity", cam, -7, -4, 1, debug);
		button("DebugMotor", cam, -5, -4, 2, debug);
		obj("Toast", null, 0, 0).AddComponent<Toast>();

		if (tutorial) {
			TutorialController tc = obj("TutorialController", cam, 0, 0).AddComponent<TutorialController>();
			// Disabled from the start, so Physics2D.OverlapCircle skips it until something enables
			// it.
			tc.gameObject.AddComponent<BoxCollider2D>().enabled = false;
			tc.tutorialAnimator = tc.gameObject.AddComponent<Animator>();
			tc.message = text("TutorialMessage", cam);
			tc.finishTutorialDialog = obj("FinishTutorial", null, 0, 0);
			button<ButtonLevelWithSceneLoader>("MainMenuButton", tc.finishTutorialDialog.transform, 0, -1, 0, null).levelName = "MainMenu";
			tc.finishTutorialDialog.SetActive(false);
			bs.tutorialController = tc;
		}
	}

	static void garage() {
		common();
		levelButton("MainMenuButton", -7, 4, "MainMenu");
		GarageController gc = obj("Garage", null, 0, 0).AddComponent<GarageController>();
		gc.car = obj("Car", null, 0, 0).transform;
		string[] parts = { "WheelBack", "WheelFront", "CarBody", "Tribal" };
		string[] art = { "wheel", "wheel", "color", "tribal" };
		int[] counts = { 5, 5, 5, 6 };
		for (int i = 0; i < parts.Length; i++) {
			// The car's parts get the frame counts of the selectors below: wheel 5, color 5,
			// tribal 6.
			animation(obj(parts[i], gc.car, 0, 0), sprites(art[i], counts[i]));
		}
		gc.wheel = animation(obj("WheelSelector", null, -4, -2), sprites("wheel", 5));
		gc.color = animation(obj("ColorSelector", null, 0, -2), sprites("color", 5));
		gc.tribal = animation(obj("TribalSelector", null, 4, -2), sprites("tribal", 6));
		for (int i = 0; i < 3; i++) {
			// Prev and Next for selector i sit 1 unit either side of it with tags 2i+1 and 2i+2:
			// for the color selector at x 0, Prev1 is at x -1 with tag 3.
			button("Prev" + i, null, i * 4 - 5, -2, i * 2 + 1, gc);
			button("Next" + i, null, i * 4 - 3, -2, i * 2 + 2, gc);
		}
		// Buy buttons sit 1 below their selectors with tags 7, 8 and 9.
		gc.wheelBuyButton = button("WheelBuy", null, -4, -3, 7, gc).gameObject;
		gc.colorBuyButton = button("ColorBuy", null, 0, -3, 8, gc).gameObject;
		gc.tribalBuyButton = button("TribalBuy", null, 4, -3, 9, gc).gameObject;
		gc.wheelCustCostText = text("WheelCustCost", null);
		gc.colorCustCostText = text("ColorCustCost", null);
		gc.tribalCustCostText = text("TribalCustCost", null);
		gc.currentInjectorLevelText = text("InjectorLevel", null);
		gc.currentWheelLevelText = text("WheelLevel", null);
		gc.currentSuspensionLevelText = text("SuspensionLevel", null);
		gc.currentTankSizeLevelText = text("TankSizeLevel", null);
		gc.currentInjectionCostText = text("InjectorCost", null);
		gc.currentWheelCostText = text("WheelCost", null);
		gc.currentSuspensionCostText = text("SuspensionCost", null);
		gc.currentTankSizeCostText = text("TankSizeCost", null);
		gc.buttonPositions = new float[] { -6, -2, 2, 6 };
		for (int i = 0; i < 4; i++) {
			// Upgrade buttons stand at the x values of gc.buttonPositions, -6, -2, 2 and 6, at y 2
			// with tags 10 to 13, so the controller holds the positions the buttons use.
			button("Upgrade" + i, null, gc.buttonPositions[i], 2, 10 + i, gc);
		}

		BuyDialog buy = obj("BuyDialog", null, 0, 0).AddComponent<BuyDialog>();
		buy.title = text("BuyTitle", buy.transform);
		buy.message = text("BuyMessage", buy.transform);
		buy.cost = text("BuyCost", buy.transform);
		button("BuyOk", buy.transform, -1, -1, 14, gc);
		button("BuyCancel", buy.transform, 1, -1, 15, gc);
		// BuyDialog is hidden with SetActive; the two dialogs below stay active but sit at y 10
		// and y -10, outside the camera's view from -5 to 5.
		buy.gameObject.SetActive(false);
		gc.buyDialog = buy.transform;

		GameObject custom = obj("BuyCustomizationDialog", null, 0, 10);
		bivalued(custom);
		BuyCustomizationDialog bcd = custom.AddComponent<BuyCustomizationDialog>();
		bcd.title = text("CustomTitle", custom.transform);
		bcd.message = text("CustomMessage", custom.transform);
		bcd.cost = text("CustomCost", custom.transform);
		bcd.imageRenderer = obj("CustomImage", custom.transform, 0, 1).AddComponent<SpriteRenderer>();
		button("CustomOk", custom.transform, -1, -1, 16, gc);
		button("CustomCancel", custom.transform, 1, -1, 17, gc);
		gc.buyCustomizationDialog = custom.transform;

		GameObject coins = obj("BuyCoinsDialog", null, 0, -10);
		bivalued(coins);
		button("CoinsClose", coins.transform, 0, -1, 19, gc);
		// BuyCoins, tag 18, is at the root, while CoinsClose, tag 19, belongs to the coins dialog.
		button("BuyCoins", null, 7, 4, 18, gc);
		gc.buyCoinsDialog = coins.transform;

		text("Coins", null).gameObject.AddComponent<ValueWriter>().varName = "coins_count";
	}

	static void bivalued(GameObject go) {
		// The Animator goes on the same object before the controller, which gets the parameter
		// name show with 1 for true and 0 for false.
		go.AddComponent<Animator>();
		BivaluedAnimationController bac = go.AddComponent<BivaluedAnimationController>();
		bac.attributeName = "show";
		bac.attributeValueTrue = 1;
		bac.attributeValueFalse = 0;
	}

	// A road block: its surface "road" (a Bezier edge on the ground layer), the point "out" where the next one starts,
	// a hidden fuel can and coins.
	static GameObject roadBlock(string name, float bump, int coins) {
		GameObject block = new GameObject(name);
		GameObject surface = obj("road", block.transform, 0, 0);
		surface.layer = GROUND_LAYER;
		surface.AddComponent<Tagable>();
		// The curve runs from (0, 0) to (10, 0) with both middle control points at height bump: 0
		// gives a flat edge and the hill's 2 a rise.
		surface.AddComponent<CubicBezierCollider>().positions = new Vector3[] {
			new Vector3(0, 0, 0), new Vector3(3, bump, 0), new Vector3(7, bump, 0), new Vector3(10, 0, 0) };
		obj("out", block.transform, 10, 0);
		// Fuel at (5, 1) with tag -1, inactive; the tutorial block turns it on.
		pickup("fuel", block.transform, 5, 1, -1).SetActive(false);
		for (int i = 0; i < coins; i++) {
			// Coins one unit apart from x 3 at height 1, tag -6: the hill's three land at x 3, 4
			// and 5.
			pickup("coin", block.transform, 3 + i, 1, -6);
		}
		return block;
	}

	static GameObject pickup(string name, Transform parent, float x, float y, int type) {
		GameObject go = obj(name, parent, x, y);
		go.AddComponent<Tagable>().objectTag = type;
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		return go;
	}

	static void resources() {
		Resources.Add("Roads/flat", roadBlock("flat", 0, 2));
		Resources.Add("Roads/start", roadBlock("start", 0, 0));
		Resources.Add("Roads/reset", roadBlock("reset", 0, 1));
		Resources.Add("Roads/hill", roadBlock("hill", 2, 3));

		GameObject tutorial = roadBlock("tutorial", 0, 0);
		tutorial.transform.Find("fuel").gameObject.SetActive(true);
		// Above 999999: the wheels lay no road on the tutorial's own surface.
		tutorial.transform.Find("road").GetComponent<Tagable>().objectTag = 1000000;
		// One coin at x 7, since the tutorial block is built with none.
		pickup("coin", tutorial.transform, 7, 1, -6);
		GameObject flags = obj("flags", tutorial.transform, 0, 0);
		for (int i = 0; i < 6; i++) {
			// Five flags at x 8, 12, 16, 20 and 24 and a sixth at x -8, all tag -500 and hidden.
			pickup("flag", flags.transform, i < 5 ? 8 + i * 4 : -8, 1, -500).SetActive(false);
		}
		Resources.Add("Roads/tutorial", tutorial);

		GameObject gameOver = new GameObject("GameOver");
		animation(obj("Reason", gameOver.transform, 0, 0), sprites("reason", 3));
		button<ButtonLevelWithSceneLoader>("MainMenuButton", gameOver.transform, 0, -2, 0, null).levelName = "MainMenu";
		gameOver.SetActive(false);
		Resources.Add("Dialogs/GameOver", gameOver);

		GameObject pause = new GameObject("Pause");
		button("ButtonCont", pause.transform, -1, 0, 12, null);
		button<ButtonLevelWithSceneLoader>("ButtonRestart", pause.transform, 1, 0, 0, null);
		pause.SetActive(false);
		Resources.Add("Dialogs/Pause", pause);

		foreach (string name in new string[] { "day", "night" }) {
			// The sprite itself is named day0 or night0, as the host prints it, while the key uses
			// the bare name.
			Resources.Add("Backgrounds/" + name, sprites(name, 1)[0]);
		}
		foreach (string name in new string[] { "drive", "space" }) {
			AudioClip clip = new AudioClip();
			clip.name = name;
			Resources.Add("Music/" + name, clip);
		}
	}
}
