/*
 * Loads the Game scene with garage levels and customizations preset in PlayerPrefs, then checks
 * the laid road, the car's parts and that the race ends when the fuel runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameSceneTests : EngineTest {
	[Fact]
	public void raceStartLaysTheRoadAndConfiguresTheCarFromTheGarage() {
		PlayerPrefs.SetInt("currentWheelLevel", 3);
		PlayerPrefs.SetInt("currentInjectorLevel", 2);
		PlayerPrefs.SetInt("currentSuspensionLevel", 1);
		PlayerPrefs.SetInt("currentTankSizeLevel", 9);
		PlayerPrefs.SetInt("colorCust", 2);
		PlayerPrefs.SetInt("wheelCust", 1);
		PlayerPrefs.SetInt("tribalCust", 4);
		load("Game");

		Transform road = GameObject.Find("Road").transform;
		Assert.Equal(11, road.childCount);
		for (int i = 1; i < road.childCount; i++) {
			// Each road piece must start exactly where the previous piece's out child is.
			Assert.Equal(road.GetChild(i - 1).Find("out").position, road.GetChild(i).position);
		}
		Transform body = GameObject.Find("Body").transform;
		BodyScript bs = body.GetComponent<BodyScript>();
		Assert.Equal(0.7f, body.Find("FrontWheel").GetComponent<CircleCollider2D>().sharedMaterial.friction);
		Assert.Equal(0.016f, bs.fuelSpend);
		Assert.Equal(60f, bs.maxTankSize);
		Assert.Equal(3.4f, body.GetComponents<WheelJoint2D>()[1].suspension.frequency);
		Assert.Equal("color2", body.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("wheel1", body.Find("BackWheel").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("tribal4", body.Find("Tribal").GetComponent<SpriteRenderer>().sprite.name);
		Assert.NotNull(find<SpriteRenderer>("Background").sprite);
		Assert.NotNull(find<AudioSource>("Music").clip);
		Assert.Empty(errors);
	}

	[Fact]
	public void raceEndsWhenTheFuelRunsOut() {
		Time.deltaTime = 1f / 30;
		load("Game");
		BodyScript bs = find<BodyScript>("Body");
		// At 1/30 s per frame, 1200 frames are 40 seconds of race; the car is expected to still be
		// on its wheels and the game not yet over.
		frames(1200);
		Assert.False(bs.wheelFly[0] || bs.wheelFly[1]);
		Assert.Null(GameObject.Find("GameOver(Clone)"));
		frames(100);
		Assert.True(bs.fuel < 0);
		Assert.Equal("reason0", find<SpriteRenderer>("Reason").sprite.name);
		Text timer = find<Text>("Timer");
		string time = timer.text;
		// 60 more frames, two seconds, must leave the timer text unchanged once the race has
		// ended.
		frames(60);
		Assert.Equal(time, timer.text);
		Assert.False(find<GameLogic>("GameLogic").gameActive);
		Assert.Empty(errors);
	}
}
