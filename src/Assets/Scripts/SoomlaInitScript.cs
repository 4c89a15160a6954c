/*
 * Keeps this object across scene loads, then in Start creates the event handler and initializes
 * the store with DataIAP. It publishes the coin balance to VarStore and starts the billing
 * service, which OnDestroy stops.
 */
using UnityEngine;

public class SoomlaInitScript : MonoBehaviour {
 
    void Awake () {
        DontDestroyOnLoad(transform.gameObject);
    }

	void Start () {
		// Created before Initialize, so its subscriptions are in place when the store raises
		// initialization events.
		new InAppEventHandler();
        Soomla.Store.SoomlaStore.Initialize(new DataIAP());
        VarStore.setVar("coins_count", Soomla.Store.StoreInventory.GetItemBalance(DataIAP.COINS_ID));
        Soomla.Store.SoomlaStore.StartIabServiceInBg();
	}
	
	void OnDestroy () {
        Soomla.Store.SoomlaStore.StopIabServiceInBg();
	}
}
