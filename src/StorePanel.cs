/*
 * Fills a store table once local data has loaded: slot 0 is a free rewarded-video reward and the
 * other slots are diamond packs. Update keeps slot 0's icon and label in step with video
 * availability and a cooldown. Clicks go either to the ad manager or to the store manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class StorePanel : MonoBehaviour
{
    public UIDynamicTable buttonsDiamondsTable;
    public GameObject removeAdsLabel;
    const int BATCH_SIZE = 3;
    const int DELAY_TIME = 600;
    int videoAdIndex;
    int startAdsTime;
    readonly DateTime epochStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private void Start()
    {
        CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(initialize);
    }
    private void initialize()
    {
        // One extra slot holds the video reward, so slot i shows pack i - 1.
        buttonsDiamondsTable.number = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondPacks.Length + 1;
        buttonsDiamondsTable.refresh();
        for (int i = 0; i < buttonsDiamondsTable.elementsList.Count; i++)
        {
            if (i == 0)
            {
                buttonsDiamondsTable.elementsList[0].GetComponent<ItemButtonStore>().setButton(CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.videoAdsRewardDiamonds + "x", "FREE", 0);
            }
            else
            {
                UM_InAppProduct product = UM_InAppPurchaseManager.Instance.GetProductById(CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondsPacksName(i - 1));
                if (product != null)
                    print("Item " + CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondsPacksName(i - 1) + " price: " + product.LocalizedPrice + " / " + product.ActualPrice + " / " + product.CurrencyCode);
                // Falls back to the configured default price with a dollar sign when the product
                // is missing or has no localized price.
                string priceText = (product == null) || string.IsNullOrEmpty(product.LocalizedPrice) ? CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondPacks[i - 1].defaultPrice + " $" : product.LocalizedPrice;
                buttonsDiamondsTable.elementsList[i].GetComponent<ItemButtonStore>().setButton(CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondPacks[i - 1].value + "x", priceText, i);
            }
            // Copies the loop variable so each listener keeps its own slot index instead of the
            // last value of i.
            int index = i;
            buttonsDiamondsTable.elementsList[i].GetComponent<Button>().onClick.AddListener(() => { clickDiamondButton(index); });
        }
    }

    void Update()
    {
        // Icon index 1 means a video is ready and no cooldown is running.
        buttonsDiamondsTable.elementsList[0].GetComponent<ItemButtonStore>().icon.index = PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo") && startAdsTime < getTime ? 1 : 0;
        if (startAdsTime >= getTime)
        {
            // Shows the remaining cooldown as mm:ss. For example, 125 seconds left shows WAIT FOR:
            // 02:05.
            TimeSpan ts = TimeSpan.FromSeconds(startAdsTime - getTime);
            buttonsDiamondsTable.elementsList[0].GetComponent<ItemButtonStore>().localPriceLabel.text = "WAIT FOR: " + string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
        }
        else
        {
            buttonsDiamondsTable.elementsList[0].GetComponent<ItemButtonStore>().localPriceLabel.text = "FREE";
        }

        if (DataManager.Instance.persistentObject.analyticsUserType)
            removeAdsLabel.SetActive(false);
    }

    public void clickDiamondButton(int index)
    {
        if (index == 0)
        {
            if (PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo") && startAdsTime < getTime)
            {
                PersistentLocalSingleton<GlobalAdManager>.Instance.showVideoAds(() => {
                    print("Receive reward!");
                    DataManager.Instance.persistentObject.diamonds += CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.videoAdsRewardDiamonds;
                }, "rewardedVideo");
                // The counter rises when a video is requested, not when its reward arrives. After
                // BATCH_SIZE (3) videos the button locks for DELAY_TIME (600) seconds.
                // startAdsTime starts at 0, so no cooldown applies before the first batch.
                if (++videoAdIndex >= BATCH_SIZE)
                {
                    startAdsTime = getTime + DELAY_TIME;
                    videoAdIndex = 0;
                }
            }
        }
        else
        {
            // The slot index is shifted back by one to get the pack index.
            PersistentLocalSingleton<StoreManager>.Instance.buyDiamondPack(index - 1, CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondPacks[index - 1].value);
        }
    }

    int getTime
    {
        get
        {
            // Whole seconds since the Unix epoch in UTC, truncated to int.
            return (int)(DateTime.UtcNow - epochStart).TotalSeconds;
        }
    }

    public void resetTransactions()
    {
        SA_Singleton<UM_InAppPurchaseManager>.Instance.RestorePurchases();
    }
}
