using UnityEngine;
using Soomla.Store;

/// <summary>
/// Store catalogue passed to SoomlaStore.Initialize. Packs point at their currency by item id, so
/// COINS_ID must stay equal to COIN_CURRENCY's item id.
/// </summary>
public class DataIAP : IStoreAssets {

	/// <summary>
	/// Used both as the virtual item id and as the market product id of the No Ads good.
	/// </summary>
	public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";

    /** Virtual Currencies **/
    public const string COINS_ID = "coin_currency_ID";
	

    /** Virtual Currency Packs **/
    public const string PACK_1 = "coins_pack_1";
    /// <summary>
    /// Each pack id is also its market product id in PurchaseWithMarket, so it must match the
    /// product set up in the market.
    /// </summary>
    public const string PACK_2 = "coins_pack_2";
    public const string PACK_3 = "coins_pack_3";
    public const string PACK_4 = "coins_pack_4";

    /** Virtual Currencies **/

    public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
        "Coin",                               // name
        "Coin currency",                           // description
        COINS_ID                                    // item id
    );

    /** Virtual Currency Packs **/

    public static VirtualCurrencyPack PACK_1_OBJECT = new VirtualCurrencyPack(
        "250 Coins",                                  // name
        "250 coins currency units",                                     // description
        PACK_1,                              // item id
        250,                                      // number of currency units in the pack
        COINS_ID,                                    // the currency associated with this pack
        new PurchaseWithMarket(PACK_1, 0.99)
    );

    /// <summary>
    /// Coins per unit of price rise with pack size: 250/0.99 is about 253, 550/1.99 about 276,
    /// 1500/3.99 about 376, 4000/5.99 about 668.
    /// </summary>
    public static VirtualCurrencyPack PACK_2_OBJECT = new VirtualCurrencyPack(
        "550 Coins",                                  // name
        "550 coins currency units",                                     // description
        PACK_2,                              // item id
        550,                                      // number of currency units in the pack
        COINS_ID,                                    // the currency associated with this pack
        new PurchaseWithMarket(PACK_2, 1.99)
    );

    public static VirtualCurrencyPack PACK_3_OBJECT = new VirtualCurrencyPack(
        "1500 Coins",                                  // name
        "1500 coins currency units",                                     // description
        PACK_3,                              // item id
        1500,                                      // number of currency units in the pack
        COINS_ID,                                    // the currency associated with this pack
        new PurchaseWithMarket(PACK_3, 3.99)
    );

    public static VirtualCurrencyPack PACK_4_OBJECT = new VirtualCurrencyPack(
        "4000 Coins",                                  // name
        "4000 coins currency units",                                     // description
        PACK_4,                              // item id
        4000,                                      // number of currency units in the pack
        COINS_ID,                                    // the currency associated with this pack
        new PurchaseWithMarket(PACK_4, 5.99)
    );

    /** Virtual Goods **/

    public static VirtualGood NO_ADS_LTVG = new LifetimeVG(
        "No Ads",                      // name
        "No More Ads!",                 // description
        NO_ADS_LIFETIME_PRODUCT_ID,                          // item id
        new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 0.99)
    );

	/// <summary>
	/// Version number of this catalogue as reported to the store.
	/// </summary>
	public int GetVersion() {
        return 2;
    }

    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[]{COIN_CURRENCY};
    }
	
	/// <summary>
	/// Only the packs listed here reach the store, so a newly declared pack object must also be
	/// added to this array.
	/// </summary>
	public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[]{
            PACK_1_OBJECT, 
            PACK_2_OBJECT,
            PACK_3_OBJECT,
            PACK_4_OBJECT,
        };
    }
	
	public VirtualGood[] GetGoods() {
        return new VirtualGood[]{NO_ADS_LTVG };
    }
	
	/// <summary>
	/// No categories. An empty array is returned rather than null.
	/// </summary>
	public VirtualCategory[] GetCategories() {
        return new VirtualCategory[]{};
    }
	
}
