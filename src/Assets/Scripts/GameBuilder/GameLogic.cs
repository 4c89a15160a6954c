/*
 * Runs one play session. Start picks a random background sprite and music clip from Resources,
 * builds the road and car for either the tutorial or a normal game, and then marks the game
 * active. gameOver freezes play and shows the game-over dialog, using the reason index to choose
 * its animation; callers pass 0 for empty fuel, 1 for too long airborne and 2 for a hit on the
 * car's top. Pause (tag 11) and resume (tag 12) switch every Rigidbody2D, the timer and gameActive
 * together through setPhysic.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLogic : MonoBehaviour, iButtonListener {

	public bool isTutorial;
    public RoadGenerator roadGenerator;
    public CarConfigurator carConfigurator;
    
    public SpriteRenderer backgroundRenderer;
    
    public string[] backgroundImage;
    public string[] backgroundMusic;
    
    private GameObject pauseDialog;
    
    public string gameOverDialogName;
    public string pauseDialogName;
    
    public bool gameActive;
    
    public Timer timer;

	public AudioSource bgMusicAs;
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        backgroundRenderer.sprite = loadSprite("Backgrounds/"+backgroundImage[MathUtils.randomRange(0,backgroundImage.Length)]);

		bgMusicAs.clip = loadAudioClip("Music/"+backgroundMusic[MathUtils.randomRange(0,backgroundMusic.Length)]);

		if (isTutorial) {
			openTutorial();
		} else {
			startNewGame();
		}
        
        // Set only after the road and car exist; BodyScript and CarTopScript ignore events while
        // this is false.
        gameActive = true;
	}

	public void openTutorial()
	{
		roadGenerator.generateTutorialRoad();
		// configureCar must come before initializeCar, which reads the tank level that
		// configureCar loads.
		carConfigurator.configureCar();
		carConfigurator.initializeCar(new Vector3(-3.0f, -10.0f, 0));
	}

	public void startNewGame()
	{
		roadGenerator.generateRoads();
		carConfigurator.configureCar();
		carConfigurator.initializeCar(new Vector3(-3.0f, 3.0f, 0));
	}

    public void gameOver(int reason)
    {
        gameActive = false;
        timer.isPaused = true;
        GameObject gameOverDialog = loadDialogPrefab("Dialogs/"+gameOverDialogName);
        // Puts the dialog at the camera's x and y with z 5, and copies the camera's rotation so
        // the dialog lines up with the view.
        gameOverDialog.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,5);
        gameOverDialog.transform.rotation = Camera.main.transform.rotation;           
        gameOverDialog.SetActive(true);
        RendererAnimation reasonAnimation = gameOverDialog.GetComponentInChildren<RendererAnimation>();
        reasonAnimation.startAnimation(reason);                       
    }
    
    
    public void ButtonClick(iTagable tagable)
    {                       
        int type = tagable.getTag();
        if (type == 11)
        {
            // Stops a second pause dialog from stacking on top of one that is already open.
            if (pauseDialog != null)
            {
                return;
            }
            pauseDialog = loadDialogPrefab("Dialogs/"+pauseDialogName);


            pauseDialog.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y,5);
            pauseDialog.transform.rotation = Camera.main.transform.rotation;           
            // Routes the continue button's clicks back to this ButtonClick, and sets the restart
            // button to reload the current level.
            pauseDialog.transform.FindChild("ButtonCont").GetComponent<ButtonScript>().listener = this;
            pauseDialog.transform.FindChild("ButtonRestart").GetComponent<ButtonLevelWithSceneLoader>().levelName = Application.loadedLevelName;
            
            setPhysic(false);
            pauseDialog.gameObject.SetActive(true);
            
        }
        if (type == 12)
        {
            setPhysic(true);
            if (pauseDialog != null)
            {
                // Unity reports destroyed objects as null, so the guard above lets the next pause
                // create a new dialog.
                Destroy(pauseDialog);
            }
            
        }
        
        
    }
    private void setPhysic(bool active) {
        Rigidbody2D[] objects =(Rigidbody2D[]) FindObjectsOfType(typeof(Rigidbody2D));
        foreach (Rigidbody2D rigidbody2d in objects)
        {
            // Kinematic bodies ignore forces, which freezes the scene while paused.
            rigidbody2d.isKinematic = !active;
        }          
        timer.isPaused =  !active;
        // With gameActive false, BodyScript stops draining fuel and stops the airborne countdown
        // during a pause.
        gameActive = active;
    }
    
    
    private Sprite loadSprite(string spriteName){
        // Instantiate returns a copy of the loaded resource instead of the shared asset.
        return Instantiate(Resources.Load(spriteName,typeof(Sprite))) as Sprite; 
    }
    private GameObject loadDialogPrefab(string prefabName ){
        return Instantiate(Resources.Load(prefabName,typeof(GameObject))) as GameObject; 
    }
    
    private AudioClip loadAudioClip(string audioClipName){
        return Instantiate(Resources.Load(audioClipName,typeof(AudioClip))) as AudioClip;
    }
    
}
