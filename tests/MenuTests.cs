/*
 * Drives the menu scenes, the rate dialog, the loading screen and the sound toggle through the
 * EngineTest helpers, and checks what they show or store. Each test seeds PlayerPrefs or the
 * Soomla store, loads a scene, clicks named objects or runs frames, then asserts on texts, sprite
 * names, the loaded level, logged URLs and the errors list. build makes a bare object with one
 * component, so single behaviours can be driven outside a loaded scene.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest {
	internal static string text(string name) { return find<Text>(name).text; }
	internal static int coins() { return StoreInventory.GetItemBalance(DataIAP.COINS_ID); }
	/// <summary>
	/// Creates the object inside Engine.Build's delegate and adds a T to it; go stays null until
	/// that delegate runs, so the returned object depends on Engine.Build invoking it before
	/// returning.
	/// </summary>
	static GameObject build<T>(string name) where T : Component {
		GameObject go = null;
		Engine.Build(delegate { go = Scenes.obj(name, null, 0, 0); go.AddComponent<T>(); });
		return go;
	}

	[Fact]
	public void menuShowsBestTimeAndCoins() {
		PlayerPrefs.SetString("best_time", "01:23");
		StoreInventory.GiveItem(DataIAP.COINS_ID, 70);
		load("MainMenu");
		Assert.Equal("01:23", text("BestTime"));
		Assert.Equal("70", text("Coins"));
		Assert.Empty(errors);
	}

	[Fact]
	public void tutorialOfferOnTheFirstRunOnly() {
		// No tutorial flag is seeded, so this load counts as the first run; after Cancel, a
		// restart and a reload must no longer show the offer.
		load("MainMenu");
		Assert.NotNull(GameObject.Find("TutorialOffer"));
		click("Cancel");
		Assert.Null(GameObject.Find("TutorialOffer"));
		restart();
		load("MainMenu");
		Assert.Null(GameObject.Find("TutorialOffer"));
	}

	[Fact]
	public void rateDialogOpensTheStorePage() {
		// A stored count of 4 makes this load the fifth start, which is when the dialog is
		// expected.
		PlayerPrefs.SetInt("levelStartCount", 4);
		load("Game");
		click("RateButton");
		Assert.Contains("OpenURL: market://details?id=" + Application.identifier, log);
		Assert.Null(GameObject.Find("RateDialog"));
		// For the second pass on iOS, isRated and the count are reset so the dialog shows again.
		// gameURLiOS is overridden after the load so the opened URL can be compared exactly.
		Application.platform = RuntimePlatform.IPhonePlayer;
		PlayerPrefs.SetInt("isRated", 0);
		PlayerPrefs.SetInt("levelStartCount", 4);
		load("Game");
		find<RateController>("Rate").gameURLiOS = "itms-apps://app";
		click("RateButton");
		Assert.Equal("itms-apps://app", Application.openedURL);
		Assert.Empty(errors);
	}

	[Fact]
	public void rateDialogComesEveryFifthStartUntilRated() {
		// Each round does four loads without the dialog, then a fifth that shows it. Round 0
		// cancels, so no URL is opened; round 1 rates and opens one; in round 2 the fifth load
		// shows nothing because the game is now rated.
		for (int round = 0; round < 3; round++) {
			for (int i = 1; i < 5; i++) {
				load("Game");
				Assert.Null(GameObject.Find("RateDialog"));
			}
			load("Game");
			if (round == 2) {
				Assert.Null(GameObject.Find("RateDialog"));
				break;
			}
			click(round == 0 ? "RateCancel" : "RateButton");
			Assert.Null(GameObject.Find("RateDialog"));
			Assert.Equal(round, log.FindAll(m => m.StartsWith("OpenURL")).Count);
		}
	}

	[Fact]
	public void scenesLoadThroughTheLoadingScreen() {
		load("MainMenu");
		click("Garage");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Text loading = find<Text>("LoadingText"), tip = find<Text>("LoadingTip");
		SpriteRenderer indicator = find<SpriteRenderer>("Indicator");
		// One frame of 0.1 seconds is enough for the loading screen to fill in its texts, show the
		// first indicator sprite and finish loading Garage.
		Time.deltaTime = 0.1f;
		Engine.RunFrame();
		Assert.Equal("Loading...", loading.text);
		Assert.Equal("Detecting gravitation", tip.text);
		Assert.Equal("indicator0", indicator.sprite.name);
		Assert.Equal("Garage", Application.loadedLevelName);

		// Each of the other three loaders is then driven alone: the menu button, an auto loader
		// given a scene name, and an exit door entered by a collider. Each one switches scene
		// after one frame.
		build<buttonBehaviour>("Buttons").GetComponent<buttonBehaviour>().startMainMenu();
		Engine.RunFrame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		build<AutoLevelLoader>("Auto").GetComponent<AutoLevelLoader>().sceneName = "Garage";
		Engine.RunFrame();
		Assert.Equal("Garage", Application.loadedLevelName);
		GameObject door = build<exitDoor>("Door");
		door.SendMessage("OnTriggerEnter2D", Scenes.obj("Body", null, 0, 0).AddComponent<BoxCollider2D>());
		Engine.RunFrame();
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void soundButtonTurnsSoundOff() {
		load("MainMenu");
		AudioSource music = find<AudioSource>("Music");
		Assert.True(music.enabled);
		click("SoundButton");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal("sound0", find<SpriteRenderer>("SoundButton").sprite.name);
		Assert.False(music.enabled);

		// With the sound already off, SoundPlayerScript still plays the clip chosen by index as a
		// one-shot on the object's AudioSource.
		GameObject player = build<AudioSource>("SoundPlayer");
		AudioClip[] clips = { new AudioClip(), new AudioClip() };
		player.AddComponent<SoundPlayerScript>().sounds = clips;
		SoundPlayerScript.getInstance().playSound(1);
		Assert.Same(clips[1], player.GetComponent<AudioSource>().lastOneShot);
	}

	[Fact]
	public void soundSettingSurvivesSceneLoadsWithOneMenuMusic() {
		load("MainMenu");
		click("SoundButton");
		click("Garage");
		// Garage keeps no AudioSource. After coming back, exactly one menu music source exists and
		// it is still disabled, so both the off setting and a single music object survive the two
		// loads.
		frames(1);
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.Empty(Object.FindObjectsOfType<AudioSource>());
		click("MainMenuButton");
		frames(2);
		Assert.Equal("sound0", find<SpriteRenderer>("SoundButton").sprite.name);
		AudioSource music = Assert.Single(Object.FindObjectsOfType<AudioSource>());
		Assert.False(music.enabled);
		click("SoundButton");
		Assert.True(music.enabled);
	}

	[Fact]
	public void balanceChangesUpdateTheCoinsText() {
		load("MainMenu");
		Assert.Contains("SOOMLA INITIALIZED", log);
		StoreInventory.GiveItem(DataIAP.COINS_ID, 30);
		Assert.Equal("30", text("Coins"));
		StoreInventory.TakeItem(DataIAP.COINS_ID, 10);
		Assert.Equal("20", text("Coins"));
		// After moving to Garage, the Coins text found there still shows 20 and keeps following
		// later balance changes.
		click("Garage");
		frames(2);
		Assert.Equal("20", text("Coins"));
		StoreInventory.GiveItem(DataIAP.COINS_ID, 5);
		Assert.Equal("25", text("Coins"));
	}
}
