/*
 * Confirmation dialog for a cosmetic purchase. GarageController fills the hidden fields and calls
 * showValues; doBuy takes cCost coins and saves itemId under persistentName, the key that
 * CarConfigurator and GarageController read.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCustomizationDialog : MonoBehaviour {

	public Text title;
	public Text message;
	public Text cost;

	public SpriteRenderer imageRenderer;

	[HideInInspector]
	public string cTitle;
	
	[HideInInspector]
	public string cMessage;
	
	[HideInInspector]
	public string cCost;
    
    [HideInInspector]
    public Sprite image;
    
    [HideInInspector]
    public string persistentName;
    
    [HideInInspector]
    public int itemId;
	
	void Start () {
		showValues();
	}

	public void showValues ()
	{
		title.text = cTitle;
		message.text = cMessage;
		cost.text = cCost;
        imageRenderer.sprite = image;
	}
    public void doBuy()
    {
        // cCost is built from an int by GarageController, so parsing it back gives that same
        // number.
        Soomla.Store.StoreInventory.TakeItem("coin_currency_ID", int.Parse(cCost));
        PlayerPrefs.SetInt(persistentName, itemId);
    }
}
