/*
 * Forwards store events to this class's handlers: the constructor subscribes one method to each
 * StoreEvents event it lists, and most of those methods are empty. Only three do anything.
 * Unexpected errors are logged with their code, and store initialization writes a debug line. Any
 * currency balance change re-reads the coin balance and publishes it to VarStore under
 * "coins_count". Creating a second instance attaches a second set of handlers, so each event would
 * then run them twice.
 */
using System.Collections.Generic;
using Soomla;
using Soomla.Store;
using UnityEngine;


public class InAppEventHandler
   {
    public InAppEventHandler()
	{
        // The static StoreEvents delegates hold references to this instance, so the caller does
        // not need to keep the object to go on receiving events.
        StoreEvents.OnMarketPurchase += onMarketPurchase;
        StoreEvents.OnMarketRefund += onMarketRefund;
        StoreEvents.OnItemPurchased += onItemPurchased;
        StoreEvents.OnGoodEquipped += onGoodEquipped;
        StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
        StoreEvents.OnGoodUpgrade += onGoodUpgrade;
        StoreEvents.OnBillingSupported += onBillingSupported;
        StoreEvents.OnBillingNotSupported += onBillingNotSupported;
        StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
        StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
        StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
        StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
        StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
        StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
        StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
        StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
        StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
        StoreEvents.OnIabServiceStarted += onIabServiceStarted;
        StoreEvents.OnIabServiceStopped += onIabServiceStopped;
    }

    public void onUnexpectedStoreError(int errorCode) {
        // Logs under the "ExampleEventHandler" tag, not the class name, so search the logs for
        // that tag.
        SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
    }

    public void onMarketPurchase(
            PurchasableVirtualItem pvi, string payload,
            Dictionary<string, string> extra) {
    }

    public void onMarketRefund(PurchasableVirtualItem pvi) {
    }

    public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
    }

    public void onGoodEquipped(EquippableVG good) {
    }

    public void onGoodUnequipped(EquippableVG good) {
    }

    public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {
    }

    public void onBillingSupported() {
    }

    public void onBillingNotSupported() {
    }

    public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
    }

    public void onItemPurchaseStarted(PurchasableVirtualItem pvi) {
    }

    public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
    }

    public void onCurrencyBalanceChanged(
            VirtualCurrency virtualCurrency,
            int balance, int amountAdded) {

        // Uses the StoreInventory balance for COINS_ID instead of the balance argument, so
        // "coins_count" follows the inventory. A change in any other currency also triggers this
        // re-read.
        VarStore.setVar("coins_count", Soomla.Store.StoreInventory.GetItemBalance(DataIAP.COINS_ID));
    }

    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded) {
    }

    public void onRestoreTransactionsStarted() {
    }

    public void onRestoreTransactionsFinished(bool success) {
    }

    public void onSoomlaStoreInitialized() {
            Debug.Log("SOOMLA INITIALIZED");   
    }

    public void onIabServiceStarted() {
    }

    public void onIabServiceStopped() {
    }
}
