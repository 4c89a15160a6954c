// Stand-in for the Soomla Store billing SDK: the types and members the game uses. Balances are kept through PlayerPrefs;
// it sells nothing: billing answers unpaid and no market purchase grants anything.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla {
	public static class SoomlaUtils {
		public static void LogError(string tag, string message) { Debug.LogError(tag + ": " + message); }
	}
}

namespace Soomla.Store {
	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualGood[] GetGoods();
		VirtualCategory[] GetCategories();
	}

	public abstract class PurchaseType { }
	public class PurchaseWithMarket : PurchaseType {
		public string productId;
		public double price;
		public PurchaseWithMarket(string productId, double price) { this.productId = productId; this.price = price; }
	}

	public abstract class VirtualItem {
		public string Name, Description, ItemId;
		protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}
	public class VirtualCategory { }
	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}
	public abstract class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) { PurchaseType = purchaseType; }
	}
	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId; }
	}
	public abstract class VirtualGood : PurchasableVirtualItem {
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}
	public class LifetimeVG : VirtualGood {
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}
	public abstract class EquippableVG : LifetimeVG {
		protected EquippableVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}
	public abstract class UpgradeVG : VirtualGood {
		protected UpgradeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketRefund = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<EquippableVG> OnGoodEquipped = delegate { };
		public static Action<EquippableVG> OnGoodUnEquipped = delegate { };
		public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade = delegate { };
		public static Action OnBillingSupported = delegate { };
		public static Action OnBillingNotSupported = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action OnRestoreTransactionsStarted = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<int> OnUnexpectedStoreError = delegate { };
		public static Action OnIabServiceStarted = delegate { };
		public static Action OnIabServiceStopped = delegate { };
	}

	public static class SoomlaStore {
		internal static IStoreAssets assets;
		public static void Initialize(IStoreAssets storeAssets) {
			assets = storeAssets;
			StoreEvents.OnSoomlaStoreInitialized();
		}
		/// <summary>
		/// Raises OnIabServiceStarted at once with no billing connection behind it; Soomla starts
		/// the in-app billing service in the background.
		/// </summary>
		public static void StartIabServiceInBg() { StoreEvents.OnIabServiceStarted(); }
		public static void StopIabServiceInBg() { StoreEvents.OnIabServiceStopped(); }
	}

	public static class StoreInventory {
		public static int GetItemBalance(string itemId) { return PlayerPrefs.GetInt("soomla.balance." + itemId, 0); }
		public static void GiveItem(string itemId, int amount) { setBalance(itemId, GetItemBalance(itemId) + amount, amount); }
		public static void TakeItem(string itemId, int amount) { setBalance(itemId, Math.Max(0, GetItemBalance(itemId) - amount), -amount); }

		/// <summary>
		/// Only currencies get a balance event here; Soomla also raises OnGoodBalanceChanged when a
		/// virtual good's balance changes, which this stub never does.
		/// </summary>
		static void setBalance(string itemId, int balance, int amountAdded) {
			PlayerPrefs.SetInt("soomla.balance." + itemId, balance);
			if (SoomlaStore.assets == null) return;
			foreach (VirtualCurrency currency in SoomlaStore.assets.GetCurrencies()) {
				if (currency.ItemId == itemId) StoreEvents.OnCurrencyBalanceChanged(currency, balance, amountAdded);
			}
		}
	}
}
