/*
 * Loads the scene named by the static sceneName asynchronously, so callers set
 * LoadingScene.sceneName before this scene starts. While loading, it pulses the loading text and
 * steps the indicator animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour {

	public RendererAnimation loadingIndicator;
	public static string sceneName;

	public Text loadingText;
	public Text loadingTextTip;

	float timeOut;
	float prevTime;

	// Use this for initialization
	void Start () {
		loadingText.text = "Loading...";
		
		loadingTextTip.text = "Detecting gravitation";
		
		StartCoroutine(LoadNewScene());
	}
	
	// Update is called once per frame
	void Update () {
		
		// Mathf.PingPong(Time.time, 1) sends the alpha from 0 to 1 and back every 2 seconds.
		loadingText.color = new Color(loadingText.color.r,loadingText.color.g,loadingText.color.b,Mathf.PingPong(Time.time,1));
		if(loadingIndicator != null) {
			timeOut = timeOut + Time.deltaTime;
			// Steps the indicator about every 0.07 seconds of game time, whatever the frame rate.
			if((timeOut - prevTime) > 0.07f) {
				loadingIndicator.playNextAnimation();
				prevTime = timeOut;
			}
		}
	}

	IEnumerator LoadNewScene() {
  		if(sceneName == null) {
  			yield return null;
		}
  		yield return new WaitForSeconds(0); 
  		
  		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		// Yields one frame at a time until the load reports done.
		while (!async.isDone) {
	  		yield return null;
        }
	}
	
}
