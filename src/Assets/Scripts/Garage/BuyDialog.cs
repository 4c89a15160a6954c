/*
 * Confirmation dialog for an upgrade level. showBuyDialog fills the hidden fields; doBuy charges
 * for the requested level and saves it as the new level under persistentName.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyDialog : MonoBehaviour {

	public Text title;
	public Text message;
	public Text cost;
    [HideInInspector]
    public string titleText;
    [HideInInspector]
    public string messageText;
    [HideInInspector]
    public string persistentName;
    [HideInInspector]
    public int[] costArray;
    [HideInInspector]
    public int desiredLevel;
    [HideInInspector]
    public int itemCost;

	void Start () {
		showValues();
	}

	public void showValues ()
	{
		title.text = titleText;
		message.text = messageText;
		cost.text = itemCost.ToString();
	}

    public void doBuy(){
        
        // Charges costArray[desiredLevel] rather than itemCost; showBuyDialog sets both from the
        // same entry.
        Soomla.Store.StoreInventory.TakeItem("coin_currency_ID", costArray[desiredLevel]);
        PlayerPrefs.SetInt(persistentName, desiredLevel);
    }
    
}
