/*
 * Drives one integer Animator parameter between two configured values, set from a bool or toggled
 * from its current value. Awake throws when no Animator is attached.
 */
using UnityEngine;

public class BivaluedAnimationController : MonoBehaviour {

	public string attributeName;
	public int attributeValueTrue;
	public int attributeValueFalse;

	void Awake() {
		if (GetComponent<Animator>() == null) {
			throw new MissingComponentException("LaunchableAnimationController can use only in object with Animtor");
		}
	}
	
	public void launchAnimation (bool val) {
		if (val) {
			GetComponent<Animator>().SetInteger(attributeName, attributeValueTrue);
		} else {
			GetComponent<Animator>().SetInteger(attributeName, attributeValueFalse);
		}
	}

	public void launchAnotherAnimation () {
		// Any value other than attributeValueTrue, including the parameter's initial value, counts
		// as false, so toggling then sets true.
		if (GetComponent<Animator>().GetInteger(attributeName) == attributeValueTrue) {
			launchAnimation (false);
		} else {
			launchAnimation (true);
		}
	}

	public bool isAnimationTrue () {
		return GetComponent<Animator>().GetInteger(attributeName) == attributeValueTrue;
	}

}
