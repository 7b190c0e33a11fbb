/*
 * Buys a diamond pack through the in-app purchase manager, looking up the product id by the pack's
 * index. On success it adds diamonds to the save data.
 */
using UnityEngine;

public class StoreManager : PersistentLocalSingleton<StoreManager>
{
    public void buyDiamondPack(int index, int value)
    {
        string productId = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.storeSettings.diamondsPacksName(index);
        UM_InAppPurchaseManager.Instance.Purchase(productId, paid =>
        {
            if (paid)
            {
                // The amount added is the value argument, not the pack's own value field.
                DataManager.Instance.persistentObject.diamonds += value;
                DataManager.Instance.onPurchase();
            }
            // This runs whether or not payment succeeded, so the UI always ends its transaction.
            UserInterface.Instance.completeTransaction(paid);
        });
    }
}
