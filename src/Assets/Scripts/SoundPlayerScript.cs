/*
 * Plays indexed clips through this object's AudioSource and ignores indices at or past the list
 * length.
 */
using UnityEngine;

public class SoundPlayerScript : MonoBehaviour {

    public AudioClip[] sounds;
   
    public void playSound(int soundInd)
    {
        if (soundInd < sounds.Length)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(sounds[soundInd]);
        }
    }
    /// <summary>
    /// Looks up the object named SoundPlayer on every call.
    /// </summary>
    public static SoundPlayerScript getInstance()
    {
      return  GameObject.Find("SoundPlayer").GetComponent<SoundPlayerScript>();
    }
}
