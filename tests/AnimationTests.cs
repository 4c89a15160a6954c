/*
 * Drives the animation, movement and collider components frame by frame and checks sprites,
 * positions, animator integers and collider shapes. Scenes.animation and Scenes.sprites build
 * sprite sequences named by prefix and index. figure builds a colored 2x2 figure whose collider
 * manager is created through reflection.
 */
using System;
using UnityEngine;
using Xunit;

public class AnimationTests : EngineTest {
	[Fact]
	public void animationsSetSpritesPositionsAndAnimatorValuesAndMove() {
		GameObject go = new GameObject("A");
		Animator an = go.AddComponent<Animator>();
		RendererAnimation ra = Scenes.animation(go, Scenes.sprites("s", 3));
		ra.moveTo = new[] { Vector3.zero, Vector3.one };
		ra.startAnimation(1);
		ra.playNextAnimation();
		// Starting at index 1 and stepping forward once shows the third sprite, s2.
		Assert.Equal("s2", go.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(Vector3.one, go.transform.position);
		ra.useStandartAnimator = true;
		ra.varName = "v";
		ra.values = new[] { 5 };
		ra.startAnimation(0);
		Assert.Equal(5, an.GetInteger("v"));
		BivaluedAnimationController bac = go.AddComponent<BivaluedAnimationController>();
		bac.attributeName = "v";
		bac.attributeValueTrue = 9;
		LaunchableAnimationController lac = go.AddComponent<LaunchableAnimationController>();
		lac.attributeName = "v";
		lac.attributeValue = 9;
		lac.launchAnimation();
		Assert.True(bac.isAnimationTrue());
		bac.launchAnotherAnimation();
		Assert.Equal(0, an.GetInteger("v"));
		PostLoadRendererAnimation pl = new GameObject("P").AddComponent<PostLoadRendererAnimation>();
		pl.setAnimations(new[] { "Backgrounds/day", "Backgrounds/night" }, 1);
		pl.playNextAnimation();
		Assert.Equal("day0", pl.getCurrentSprite().name);

		RollingAnimator roll = go.AddComponent<RollingAnimator>();
		roll.textField = Scenes.text("R", null);
		roll.currValue = 10;
		roll.rollValueTo = 40;
		bool done = false;
		// At the default 1/60 s per frame, 15 frames are 0.25 s, half of the 0.5 s move to x=4, so
		// x is expected near 2; after 31 frames the move is over, x is 4 and the callback has set
		// done.
		new GameObject("M").AddComponent<SmothMover>().add(go.transform, Vector3.zero, new Vector3(4, 0, 0), 0.5f, delegate { done = true; });
		TestAnimation ta = new GameObject("T").AddComponent<TestAnimation>();
		ta.x2 = 0.035f;
		frames(15);
		Assert.Equal("25", roll.textField.text);
		Assert.InRange(go.transform.position.x, 1.8f, 2.2f);
		Assert.Equal(0.03f, ta.transform.position.x, 4);
		frames(16);
		Assert.Equal("40", roll.textField.text);
		Assert.True(done);
		Assert.Equal(4, go.transform.position.x);
	}

	[Fact]
	public void animationWrapsBothWaysAndControllersRefuseAnObjectWithoutAnimator() {
		RendererAnimation ra = Scenes.animation(new GameObject("A"), Scenes.sprites("s", 3));
		ra.startAnimation(0);
		ra.playPrevAnimation();
		// Stepping back from index 0 wraps to the last sprite, and stepping forward from there
		// wraps to 0.
		Assert.Equal("s2", ra.getCurrentSprite().name);
		ra.playNextAnimation();
		Assert.Equal(0, ra.getCurrentAnimation());
		ra = Scenes.animation(new GameObject("F"), Scenes.sprites("f", 3));
		// Without startAnimation, stepping back also lands on the last sprite.
		ra.playPrevAnimation();
		Assert.Equal("f2", ra.getCurrentSprite().name);
		PostLoadRendererAnimation pl = new GameObject("P").AddComponent<PostLoadRendererAnimation>();
		pl.setAnimations(new[] { "Backgrounds/day", "Backgrounds/night" });
		pl.playPrevAnimation();
		Assert.Equal("night0", pl.getCurrentSprite().name);
		new GameObject("B").AddComponent<BivaluedAnimationController>();
		new GameObject("L").AddComponent<LaunchableAnimationController>();
		// Each controller added to an object with no Animator is expected to log one
		// MissingComponentException error.
		Assert.Equal(2, errors.FindAll(e => e.StartsWith("MissingComponentException")).Count);
	}

	[Fact]
	public void bezierColliderFollowsItsCurves() {
		CubicBezierCollider b = new GameObject("B").AddComponent<CubicBezierCollider>();
		b.positions = new[] { new Vector3(0, 0), new Vector3(1, 3), new Vector3(2, 3), new Vector3(3, 0), new Vector3(4, -3), new Vector3(5, -3), new Vector3(6, 0) };
		b.steps = 2;
		frames(1);
		// With steps 2, each cubic segment is sampled at t=0, 0.5 and 1. For the first segment,
		// t=0.5 gives ((0+3·1+3·2+3)/8, (0+3·3+3·3+0)/8) = (1.5, 2.25). The shared point (3,0)
		// appears once, so there are five points.
		Assert.Equal(new[] { new Vector2(0, 0), new Vector2(1.5f, 2.25f), new Vector2(3, 0), new Vector2(4.5f, -2.25f), new Vector2(6, 0) }, b.GetComponent<EdgeCollider2D>().points);
	}

	// A 2x2 figure at scale 2, squares colored 0..3; boxes for colors 1 and 3 at half size.
	static ColliderManager figure() {
		GameObject go = new GameObject("F");
		go.transform.localScale = new Vector3(2, 2, 1);
		// Square i sits at column i%2 and row i/2, so colors 1 and 3 are at (1,0) and (1,1), the
		// offsets the box test expects.
		for (int i = 0; i < 4; i++) Scenes.obj("sq", go.transform, i % 2, i / 2).AddComponent<Animator>().SetInteger("color", i);
		// DetailedColliderManager is found by name and its fields are set by reflection, so a
		// rename shows up only as a null type or field at run time.
		Type t = typeof(Figure).Assembly.GetType("DetailedColliderManager");
		go.AddComponent<Figure>();
		Component cm = go.AddComponent(t);
		t.GetField("activeVariables").SetValue(cm, new[] { 1, 3 });
		t.GetField("multiplySizeTo").SetValue(cm, 0.5f);
		return (ColliderManager)cm;
	}

	[Fact]
	public void aMovableFigureGetsABoxPerActiveSquare() {
		ColliderManager cm = figure();
		cm.updateCollider();
		BoxCollider2D[] boxes = cm.GetComponents<BoxCollider2D>();
		Assert.Equal(2, boxes.Length);
		Assert.Equal(new Vector2(0.5f, 0.5f), boxes[0].size);
		Assert.Equal(new Vector2(1, 0), boxes[0].offset);
		Assert.Equal(new Vector2(1, 1), boxes[1].offset);
	}

	[Fact]
	public void aFixedFigureIsLeftWithNoColliders() {
		ColliderManager cm = figure();
		cm.updateCollider();
		cm.GetComponent<Figure>().movable = false;
		cm.updateCollider();
		frames(1);
		Assert.Empty(cm.GetComponents<BoxCollider2D>());
	}
}
