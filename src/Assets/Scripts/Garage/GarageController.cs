/*
 * Garage screen where the player previews and buys cosmetics (wheels, color, tribal) and raises
 * four performance levels, all saved in PlayerPrefs and paid for in store coins. ButtonClick
 * dispatches on the tag: 1–6 step the previews, 7–9 open the cosmetic confirmation, 10–13 open the
 * upgrade confirmation, 14–17 confirm or cancel those dialogs, and 18–19 open or close the coin
 * dialog. Preview state lives in the three RendererAnimation controls, and owned choices live in
 * wheelCust, colorCust and tribalCust, reloaded by updateCarCustomization. requestMoney checks the
 * balance before any purchase dialog opens.
 */
using UnityEngine;

public class GarageController : MonoBehaviour, iButtonListener {

	public Transform car;
	public RendererAnimation wheel;
	public RendererAnimation color;
	public RendererAnimation tribal;

	public GameObject wheelBuyButton;
	public GameObject colorBuyButton;
	public GameObject tribalBuyButton;

	public UnityEngine.UI.Text wheelCustCostText;
	public UnityEngine.UI.Text colorCustCostText;
	public UnityEngine.UI.Text tribalCustCostText;

	/// <summary>
	/// Owned cosmetic indices, loaded from PlayerPrefs; tags 7–9 temporarily overwrite them with
	/// the previewed index until updateCarCustomization reloads them.
	/// </summary>
	private int wheelCust;
	private int colorCust;
	private int tribalCust;


    /// <summary>
    /// Coin cost per cosmetic index; index 0 costs nothing, so requestMoney always passes for it.
    /// </summary>
    private int[] wheelCustCost = {0, 40, 50, 60, 70};
    private int[] colorCustCost = {0, 50, 50, 50, 50};
    private int[] tribalCustCost = {0, 45, 45, 45, 50, 55};

	public string wheelCustPersistName = "wheelCust";
	public string colorCustPersistName = "colorCust";
	public string tribalCustPersistName = "tribalCust";

	public Transform buyDialog;

	/// <summary>
	/// x positions for the upgrade dialog, in the order injector, wheels, suspension, tank size.
	/// </summary>
	public float[] buttonPositions;

	public UnityEngine.UI.Text currentInjectorLevelText;
	public UnityEngine.UI.Text currentWheelLevelText;
	public UnityEngine.UI.Text currentSuspensionLevelText;
	public UnityEngine.UI.Text currentTankSizeLevelText;

	public UnityEngine.UI.Text currentInjectionCostText;
	public UnityEngine.UI.Text currentWheelCostText;
	public UnityEngine.UI.Text currentSuspensionCostText;
	public UnityEngine.UI.Text currentTankSizeCostText;

	/// <summary>
	/// Levels are 0-based; the labels show level + 1.
	/// </summary>
	private int currentInjectorLevel;
	private int currentWheelLevel;
	private int currentSuspensionLevel;
	private int currentTankSizeLevel;
	
	public string currentInjectorLevelPersistName = "currentInjectorLevel";
	public string currentWheelLevelPersistName = "currentWheelLevel";
	public string currentSuspensionLevelPersistName = "currentSuspensionLevel";
	public string currentTankSizeLevelPersistName = "currentTankSizeLevel";
	
	
	/// <summary>
	/// Cost to reach level index i; index 0 is never charged because the requested level is always
	/// current + 1, e.g. from level 0 the next upgrade costs 200.
	/// </summary>
	private int[] injectorLevelCost = { 100, 200, 220, 250, 280, 320, 350, 400, 450, 500};
	
	private int[] wheelLevelCost = {    100, 200, 220, 250, 280, 320, 350, 400, 450, 500};
	
	private int[] suspensionLevelCost = {   100, 200, 220, 250, 280, 320, 350, 400, 450, 500};
	
	private int[] tankLevelCost = { 100, 200, 220, 250, 280, 320, 350, 400, 450, 500};



    public Transform buyCustomizationDialog;
    public Transform buyCoinsDialog;



    void Start () {
		updateCarLevels ();
		updateCarCustomization();
	}

	public void ButtonClick(iTagable tagable){
		int type = tagable.getTag();

		if (type == 1) {
			// One wheel preview drives both the back and front wheel on the displayed car.
			wheel.playPrevAnimation();
			updateCarDetail("WheelBack", wheel, wheelCustCostText, wheelCustCost);
			updateCarDetail("WheelFront", wheel, wheelCustCostText, wheelCustCost);
		}
		if (type == 2) {
			wheel.playNextAnimation();
			updateCarDetail("WheelBack", wheel, wheelCustCostText, wheelCustCost);
			updateCarDetail("WheelFront", wheel, wheelCustCostText, wheelCustCost);
		}
		if (type == 3) {
			color.playPrevAnimation();
			updateCarDetail("CarBody", color, colorCustCostText, colorCustCost);
			
		}
		if (type == 4) {
			color.playNextAnimation();
			updateCarDetail("CarBody", color, colorCustCostText, colorCustCost);
		}
		if (type == 5) {
			tribal.playPrevAnimation();
			updateCarDetail("Tribal", tribal , tribalCustCostText, tribalCustCost);
		}
		if (type == 6) {
			tribal.playNextAnimation();
			updateCarDetail("Tribal", tribal, tribalCustCostText, tribalCustCost);
		}
		if (type == 7) {
			// The previewed index is stored before the balance check, and it is the id saved if
			// the purchase is confirmed.
			wheelCust = wheel.getCurrentAnimation ();
            if(!requestMoney(wheelCustCost[wheelCust]))return;			
			buyCustomization("Wheels", "Are you sure ?", wheelCustCost[wheelCust], wheel.getCurrentSprite(), wheelCustPersistName, wheelCust);
		}
		if (type == 8) {

			colorCust = color.getCurrentAnimation ();
            if(!requestMoney(colorCustCost[colorCust]))return;   			
			buyCustomization("Color", "Are you sure ?", colorCustCost[colorCust], color.getCurrentSprite(), colorCustPersistName, colorCust);
		}
		if (type == 9) {
			tribalCust = tribal.getCurrentAnimation ();
            if(!requestMoney(tribalCustCost[tribalCust]))return;			
			buyCustomization("Tribal", "Are you sure ?", tribalCustCost[tribalCust], tribal.getCurrentSprite(), tribalCustPersistName, tribalCust);
		}
		
		if (type == 10) {
			// Requests the next level; showBuyDialog does nothing once that would be level 10.
			showBuyDialog(buttonPositions[0], "Injector", "improve your engine efficiency", currentInjectorLevelPersistName, injectorLevelCost, currentInjectorLevel + 1);
		}
		if (type == 11) {
			showBuyDialog(buttonPositions[1], "Wheels", "improve your wheels", currentWheelLevelPersistName, wheelLevelCost, currentWheelLevel + 1);
		}
		if (type == 12) {
			showBuyDialog(buttonPositions[2], "Suspension", "improve your suspension", currentSuspensionLevelPersistName, suspensionLevelCost, currentSuspensionLevel + 1);
		}
		if (type == 13) {
			showBuyDialog(buttonPositions[3], "Tank Size", "improve your tank size", currentTankSizeLevelPersistName, tankLevelCost, currentTankSizeLevel + 1);
		}

		if (type == 14) {
            // Re-reads the levels after saving so the labels and costs move on to the next
            // upgrade.
            buyDialog.GetComponent<BuyDialog>().doBuy();
            buyDialog.gameObject.SetActive(false);
			updateCarLevels();			
		}
		
		if (type == 15) {
			buyDialog.gameObject.SetActive(false);
		}
		if (type == 16) {
            buyCustomizationDialog.GetComponent<BuyCustomizationDialog>().doBuy();
            // Puts the dialog in the same false state that cancel uses; the reload that follows
            // restores the saved choice, which now matches the preview, so its buy button hides.
            buyCustomizationDialog.GetComponent<BivaluedAnimationController>().launchAnimation(false);
			checkBuyButtons();
			updateCarCustomization();	
		}
		
		if (type == 17) {
            buyCustomizationDialog.GetComponent<BivaluedAnimationController>().launchAnimation(false);
			updateCarCustomization();
		}

        if (type == 18) {
            buyCoinsDialog.GetComponent<BivaluedAnimationController>().launchAnimation(true);
            updateCarCustomization();
            checkBuyButtons();
        }
        if (type == 19) {
            buyCoinsDialog.GetComponent<BivaluedAnimationController>().launchAnimation(false);
            updateCarCustomization();
            checkBuyButtons();
        }
    }

	/// <summary>
	/// Reloads the saved choices and snaps every preview back to the owned item.
	/// </summary>
	void updateCarCustomization(){
		wheelCust = PlayerPrefs.GetInt (wheelCustPersistName, 0);
		colorCust = PlayerPrefs.GetInt (colorCustPersistName, 0);
		tribalCust = PlayerPrefs.GetInt (tribalCustPersistName, 0);

		wheel.startAnimation (wheelCust);
		color.startAnimation (colorCust);
		tribal.startAnimation (tribalCust);
		updateCarDetail("WheelBack", wheel, wheelCustCostText, wheelCustCost);
		updateCarDetail("WheelFront", wheel, wheelCustCostText, wheelCustCost);
		updateCarDetail("CarBody", color, colorCustCostText, colorCustCost);
		updateCarDetail("Tribal", tribal , tribalCustCostText, tribalCustCost);
	}

	void updateCarDetail(string childName, RendererAnimation ra, UnityEngine.UI.Text text, int[] costArray){
		// Copies the preview index to the matching part of the displayed car, shows that index's
		// cost and refreshes the buy buttons.
		car.FindChild (childName).GetComponent<RendererAnimation> ().startAnimation (ra.getCurrentAnimation ());
		text.text = costArray[ra.getCurrentAnimation()].ToString();
		checkBuyButtons();
	}

    /// <summary>
    /// Fills the dialog and calls showValues directly, because the dialog's Start only runs once
    /// and would not pick up later values.
    /// </summary>
    private void buyCustomization(string title, string message, int cost, Sprite image, string perstitensName, int value){
        buyCustomizationDialog.GetComponent<BuyCustomizationDialog>().cTitle = title;
        buyCustomizationDialog.GetComponent<BuyCustomizationDialog>().cMessage = message;
        buyCustomizationDialog.GetComponent<BuyCustomizationDialog>().cCost = cost+"";
        buyCustomizationDialog.GetComponent<BuyCustomizationDialog>().image = image;
        buyCustomizationDialog.GetComponent<BuyCustomizationDialog>().persistentName = perstitensName;
        buyCustomizationDialog.GetComponent<BuyCustomizationDialog>().itemId = value;
        buyCustomizationDialog.GetComponent<BuyCustomizationDialog>().showValues();            
        buyCustomizationDialog.GetComponent<BivaluedAnimationController>().launchAnimation(true);            
    }

    private void checkBuyButtons(){
    	// A buy button is shown only when the preview differs from the owned item, e.g. owned 2
    	// with preview 3 shows it.
    	wheelBuyButton.SetActive (wheel.getCurrentAnimation () != wheelCust);
		colorBuyButton.SetActive (color.getCurrentAnimation () != colorCust);
		tribalBuyButton.SetActive (tribal.getCurrentAnimation () != tribalCust);
    }

    private void showBuyDialog(float xPos, string title, string message, string persistentName, int[] costArray, int desiredLevel){
        // Already at the top level, e.g. level 9 asks for 10, which is past the ten-entry table,
        // so no dialog opens and the label reads FULL.
        if (desiredLevel >= costArray.Length)
		{
			return;
		}
        if(!requestMoney(costArray[desiredLevel]))return;
        
		// Moves the dialog sideways to the column of the chosen upgrade, keeping its y and z.
		buyDialog.position = new Vector3 (xPos, buyDialog.position.y, buyDialog.position.z);
		buyDialog.GetComponent<BuyDialog>().titleText = title;
		buyDialog.GetComponent<BuyDialog>().messageText = message;
        buyDialog.GetComponent<BuyDialog>().persistentName = persistentName;
        buyDialog.GetComponent<BuyDialog>().costArray = costArray;
        buyDialog.GetComponent<BuyDialog>().desiredLevel = desiredLevel;
        buyDialog.GetComponent<BuyDialog>().itemCost = costArray[desiredLevel];
        
		buyDialog.GetComponent<BuyDialog>().showValues ();
		
        
		// The dialog's first activation also runs its Start, which calls showValues again with the
		// same values.
		buyDialog.gameObject.SetActive (true);
    }
    
    
    private void updateCarLevels(){
        currentInjectorLevel = PlayerPrefs.GetInt(currentInjectorLevelPersistName, 0);
		currentWheelLevel = PlayerPrefs.GetInt(currentWheelLevelPersistName, 0);
		currentSuspensionLevel = PlayerPrefs.GetInt(currentSuspensionLevelPersistName, 0);
		currentTankSizeLevel = PlayerPrefs.GetInt(currentTankSizeLevelPersistName, 0);
		// Shows the price of the next level, which is the current level + 1.
		showLevelsCost (currentInjectionCostText, injectorLevelCost, currentInjectorLevel + 1);
		showLevelsCost (currentWheelCostText, wheelLevelCost, currentWheelLevel + 1);
		showLevelsCost (currentSuspensionCostText, suspensionLevelCost, currentSuspensionLevel + 1);
		showLevelsCost (currentTankSizeCostText, tankLevelCost, currentTankSizeLevel + 1);
		currentInjectorLevelText.text = (currentInjectorLevel + 1).ToString ();
		currentWheelLevelText.text = (currentWheelLevel + 1).ToString ();
		currentSuspensionLevelText.text = (currentSuspensionLevel + 1).ToString ();
		currentTankSizeLevelText.text = (currentTankSizeLevel + 1).ToString ();
        
    }
    private void showLevelsCost(UnityEngine.UI.Text text , int[] costArray, int displayedLevelId){
        // e.g. current level 9 gives displayedLevelId 10, which is past the table, so FULL is
        // shown.
        if (displayedLevelId < costArray.Length) {
			text.text = costArray [displayedLevelId].ToString ();
		} else {
			text.text = "FULL";
		}
    }
    
    private bool requestMoney(int amount){
        // Only checks the balance without spending anything; when the balance is short it opens
        // the coin dialog and returns false so the caller stops.
        if( Soomla.Store.StoreInventory.GetItemBalance("coin_currency_ID") >= amount)    return true;
        buyCoinsDialog.GetComponent<BivaluedAnimationController>().launchAnimation(true);
        return false;
    }


}
