/*
 * Steps a SpriteRenderer through a Sprite array with optional per-frame positions, like the
 * path-based variant but without loading. With useStandartAnimator set, startAnimation instead
 * writes values[n] to the Animator integer varName, fetching the Animator if none is assigned.
 * Stepping always goes through the sprite array, whatever that flag says.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class RendererAnimation : MonoBehaviour{
	public Sprite[] animations;
	public Vector3[] moveTo;
	private SpriteRenderer renderer;
	
	[Header("Use standart animator")]
	public bool useStandartAnimator;
	public Animator animator;
	public string varName;
	public int[] values;
	
	public int currentAnimation = -1;
	
	public void startAnimation(int n) {
		currentAnimation = n;
		
		if (!useStandartAnimator) {
			if (renderer == null) {
				renderer = GetComponent<SpriteRenderer>();
			}
			if (animations.Length > n && animations[n] != null) {
				renderer.sprite = animations[n];	
			}
			if (moveTo.Length > n) {
				transform.position = moveTo[n];	
			}
		} else {
			if (animator == null) {
				animator = GetComponent<Animator>();
			}
			animator.SetInteger(varName, values[n]);
		}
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
		// Reads the array by index, not the renderer, so it reflects currentAnimation even in
		// animator mode.
		return currentAnimation < 0 ? null : this.animations [currentAnimation];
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
		// Wraps: with 3 sprites, forward from 2 gives 0; backward from 0 gives 2.
		if (forward && currentAnimation == animations.Length) {
			currentAnimation = 0;
			
		}
		if (!forward && currentAnimation < 0) {
			currentAnimation = animations.Length - 1;
		}
		
		if (animations[currentAnimation] != null) {
			renderer.sprite = animations[currentAnimation];
		}
		if (moveTo.Length > currentAnimation) {
			transform.position = moveTo[currentAnimation];	
		}
	}
}
