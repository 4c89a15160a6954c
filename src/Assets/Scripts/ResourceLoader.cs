/*
 * Holds a scene-wide loader that fetches assets from Resources paths and returns new copies of
 * them.
 */
using UnityEngine;

public class ResourceLoader : MonoBehaviour {

    static ResourceLoader instance;

	// Use this for initialization
	void Start () {
        instance = this;	
	}
	public static ResourceLoader getInstance()
    {
        return instance;
    }

    public Transform loadRoadPrefab(string prefabName)
    {
        // Instantiate copies the loaded asset, so each call returns a separate object.
        GameObject prefab = Instantiate(Resources.Load(prefabName, typeof(GameObject))) as GameObject;
        return prefab.transform;
    }
    public AudioClip loadAudioClip(string audioClipName)
    {
        return Instantiate(Resources.Load(audioClipName, typeof(AudioClip))) as AudioClip;
    }
    public Sprite loadSprite(string spriteName)
    {
        return Instantiate(Resources.Load(spriteName, typeof(Sprite))) as Sprite;
    }
}
