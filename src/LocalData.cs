/*
 * The serializable shape of the shipped settings: an id, car skin prices in diamonds, and store
 * settings with diamond packs and a video ad reward. Field names have to match the JSON keys that
 * JsonUtility maps onto them.
 */
using UnityEngine;

[System.Serializable]
public class LocalData
{
    public string appleId;
    public ItemsSettings localItemsSettings;
    public StoreSettings storeSettings;

    [System.Serializable]
    public class ItemsSettings
    {
        public CarSkinPrice[] carSkinsPrices;
    }

    [System.Serializable]
    public class CarSkinPrice
    {
        public int priceDiamonds;
    }

    [System.Serializable]
    public class StoreSettings
    {
        public DiamondPack[] diamondPacks;
        public int videoAdsRewardDiamonds;

        /// <summary>
        /// The store product id of pack i.
        /// </summary>
        public string diamondsPacksName(int i)
        {
            // An i outside 0 to Length-1 throws IndexOutOfRangeException.
            return diamondPacks[i].productId;
        }
    }

    [System.Serializable]
    public class DiamondPack
    {
        public string productId;
        public int value;
        public string defaultPrice;
    }
}
