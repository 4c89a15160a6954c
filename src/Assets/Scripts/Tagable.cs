/*
 * Holds one public integer tag on a game object.
 */
using UnityEngine;

public class Tagable : MonoBehaviour {
    public int objectTag;
}
