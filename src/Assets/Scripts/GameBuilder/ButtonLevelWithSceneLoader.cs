/*
 * Restarts a level by putting its name in LoadingScene.sceneName and then loading the scene named
 * loadingSceneName.
 */
using UnityEngine;

public class ButtonLevelWithSceneLoader : ButtonScript {

	public string levelName; // for restart
	public string loadingSceneName = "LoadingScene";

	public override void OnClick(){
		
		LoadingScene.sceneName = levelName;
		Application.LoadLevel(loadingSceneName);
	}

	
}
