/*
 * Subclass on the main camera serves objects looked up by name.
 */
using UnityEngine;

public abstract class AbstractIOCContainer : MonoBehaviour
{
	public static AbstractIOCContainer getContainer() {
		return Camera.main.GetComponent<AbstractIOCContainer>();
	}

	public abstract T getObject<T> (string name);
}
