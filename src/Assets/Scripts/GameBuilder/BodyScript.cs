/*
 * Tracks the car's fuel, coin pickups and time in the air during a run, and ends the run through
 * the shared GameLogic when fuel runs out or both wheels stay off the ground too long. Trigger
 * contacts with tagged objects refill fuel or add coins, which are shown on the oil gauge and coin
 * label. Update drains fuel every frame and runs an airborne countdown whose whole seconds drive a
 * countdown animation. Coins collected this round go into the store balance when the object is
 * destroyed, except in the tutorial. CarConfigurator writes maxTankSize, fuel and fuelSpend.
 */
using UnityEngine;
using UnityEngine.UI;



public class BodyScript : MonoBehaviour {

	public AudioSource audioSoursesCoin;
	public AudioSource audioSourseOil;
    public float maxTankSize;
    public float fuel;
    public float fuelSpend;
    /// <summary>
    /// This class never sets these flags; Update treats both entries being true as the car being
    /// fully airborne.
    /// </summary>
    public bool[] wheelFly = new bool[2];
    
    private int roundCollectCoins;
    private int textDisplayCoints;
    /// <summary>
    /// The countdown starts at warning plus die, 8 seconds, but digits are only animated once the
    /// rounded-up value is 5 or less, so the first 3 airborne seconds pass with nothing shown.
    /// </summary>
    private int flyTimeOutWarning = 3;
    private int flyTimeOutDie = 5;
    public Text coinText;
    public Image oilImage;
    
    public GameLogic gl;

    public RendererAnimation countDownAnimator;

	public TutorialController tutorialController;
    private float countDown;

    // Use this for initialization
    void Start () {
		// The label starts from the stored balance so it shows a running total, while
		// roundCollectCoins counts only this round's coins for OnDestroy.
		textDisplayCoints = Soomla.Store.StoreInventory.GetItemBalance ("coin_currency_ID");
        countDown = flyTimeOutWarning + flyTimeOutDie;

        
        fuel = maxTankSize;
        Rigidbody2D r2d = GetComponent<Rigidbody2D>();
        // Puts the center of mass 1.3 units below the body's origin in local space.
        r2d.centerOfMass = new Vector2(0, -1.3f);
	}
	
	void OnTriggerEnter2D(Collider2D other) {

        Tagable tagable = other.transform.GetComponent<Tagable>();
        if (tagable != null)
        {
            if (!gl.gameActive)
            {
                return;
            }
            // Tags of zero or above are ignored here, since CarTopScript treats them as obstacles.
            // Tags -1..-5 are fuel, -6..-11 are coins and -500 is a tutorial flag; any other
            // negative tag falls through to Destroy with no other effect.
            int type = tagable.objectTag;
            if (type >= 0)
            {
                return;
            }
            if (type <= -1 && type >= -5)
            {
                if (gl.isTutorial) 
				{
					if(tutorialController != null)tutorialController.itemCollected(4);
				}
				playOil();
                // Each pickup adds a fixed 25 and is capped at the tank size, e.g. 40 + 25 = 65 on
                // a 50 tank becomes 50.
                fuel+=25;
                if(fuel>maxTankSize)fuel = maxTankSize;
                oilImage.fillAmount = fuel/maxTankSize;               
            }
            else if (type <= -6 && type >= -11)
            {
				if (gl.isTutorial) 
				{
					if(tutorialController != null)tutorialController.itemCollected(3);
				}
				playCoin();
                roundCollectCoins+=1;
                textDisplayCoints+=1;
                coinText.text = textDisplayCoints.ToString();
            }
            else if (gl.isTutorial && tutorialController != null && type == -500)
            {
				tutorialController.flagCollected(other.gameObject);
                // Returns before Destroy so the flag object stays in place for tutorialController
                // to handle.
                return;
            }
            Destroy(other.gameObject);
        }
	}
    void Update() {
		if (!gl.gameActive)
		{
			return;
		}
		if (gl.isTutorial)
			return;
		
		// The gauge is drawn before this frame's drain, so it shows the previous frame's fuel.
		oilImage.fillAmount = fuel / maxTankSize;
		//fuelSpend is the spend of one frame at 60 frames a second
		fuel -= fuelSpend * 60 * Time.deltaTime;
		if (fuel < 0)
		{
			// gameOver clears gameActive, so the early return above stops later frames from
			// calling die again.
			die(0);
		}
        if (wheelFly[0] && wheelFly[1])
        {
            if (countDown >= 0)
            {
                float prev = countDown;
                countDown -= Time.deltaTime;
                // A digit is shown only when the countdown crosses a whole second, e.g. 5.02 to
                // 4.98 gives prev 5 and cint 4, so iCountDown 5 is animated once.
                int cint =(int) countDown;
                if ( (int)prev != cint)
                {
                    int iCountDown = cint + 1;
                    if (iCountDown <= flyTimeOutDie)
                    {
                        countDownAnimator.transform.rotation = Camera.main.transform.rotation;

                        countDownAnimator.startAnimation(iCountDown);
                    }
                }
                if (countDown < 0)
                {
                    // Resets the animator to index 0, the same index used when a wheel touches
                    // down, before ending the run with reason 1.
                    countDownAnimator.startAnimation(0);
                    die(1);
                }
            }
            
            
        }else{
            // Any wheel touching the ground restores the full 8-second allowance.
            countDown = this.flyTimeOutWarning + this.flyTimeOutDie;
            countDownAnimator.startAnimation(0);
            
        }
	}

    void die(int reason)
    {
        gl.gameOver(reason);
        // Resetting here keeps a stale countdown from carrying into a later run.
        countDown = this.flyTimeOutWarning + this.flyTimeOutDie;
    }

	void playCoin(){
		// Stopping before Play restarts the clip when pickups come in quick succession.
		audioSoursesCoin.Stop (); 
		audioSoursesCoin.Play (); 
	}
	
	void playOil(){
		audioSourseOil.Stop ();
		audioSourseOil.Play ();
	}

    void OnDestroy()
    {
        
        if (!gl.isTutorial)
        {        
            // The round's coins are only banked here, so a run counts only once this object is
            // destroyed.
            Soomla.Store.StoreInventory.GiveItem("coin_currency_ID", roundCollectCoins);
            
            
        }
    }
}
