/*
 * Switches a SpriteRenderer between frames named by resource paths, loading each sprite with
 * Resources.Load at the moment it is shown and optionally moving to the matching moveTo position.
 * currentAnimation is -1 until a frame is chosen, and the renderer is fetched lazily on first use.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class PostLoadRendererAnimation : MonoBehaviour{
	public string[] animations;
	public Vector3[] moveTo;
	private SpriteRenderer renderer;
	
	public int currentAnimation = -1;
	public void startAnimation(int n) {
		if (renderer == null) {
			renderer = GetComponent<SpriteRenderer>();
		}
		currentAnimation = n;
		// A null name keeps the current sprite; a moveTo array shorter than n leaves the position
		// unchanged.
		if (animations.Length > n && animations[n] != null) {
			renderer.sprite = loadSprite (animations[n]);
		}
		if (moveTo.Length > n) {
			transform.position = moveTo[n];	
		}
	}
	
	public void setAnimations (string[] animations) {
		this.animations = animations;
	}
	
	public void setAnimations (string[] animations, int currentAnimation) {
		this.animations = animations;
		// -1 only replaces the list without showing a frame.
		if (currentAnimation == -1) {
			return;
		}
		startAnimation (currentAnimation);
	}

	public int getCurrentAnimation () {
		return currentAnimation;
	}
	
	public void playNextAnimation () {
		stepAnimation(true);
	}
	
	public void playPrevAnimation () {
		stepAnimation(false);
	}

	public Sprite getCurrentSprite () {
		// Returns null until a start or step has fetched the renderer.
		return renderer == null ? null : this.renderer.sprite;
	}

	private void stepAnimation(bool forward) {
		if (renderer == null) {
			renderer = GetComponent<SpriteRenderer>();
		}
		if (forward) {
			currentAnimation ++;
		} else {
			currentAnimation --;
		}
		// Wraps both ways: with 3 frames, forward from 2 gives 0, and backward from -1 gives -2,
		// then 2.
		if (forward && currentAnimation == animations.Length) {
			currentAnimation = 0;
			
		}
		if (!forward && currentAnimation < 0) {
			currentAnimation = animations.Length - 1;
		}
		
		if (animations[currentAnimation] != null) {
			renderer.sprite = loadSprite(animations[currentAnimation]);
		}
		
		if (moveTo.Length > currentAnimation) {
			transform.position = moveTo[currentAnimation];	
		}
	}

	private Sprite loadSprite (string spriteName) {		
		return Resources.Load (spriteName, typeof(Sprite)) as Sprite;
	}
}
