/*
 * Sets a configured integer Animator parameter to a fixed value on launchAnimation; Awake throws
 * MissingComponentException when no Animator exists.
 */
using UnityEngine;

public class LaunchableAnimationController : MonoBehaviour
{
	public string attributeName;
	public int attributeValue;

    void Awake () {
		if (GetComponent<Animator>() == null) {
			throw new MissingComponentException("LaunchableAnimationController can use only in object with Animtor");
		}
	}

	public void launchAnimation () {
		GetComponent<Animator>().SetInteger(attributeName, attributeValue);
	}
}
