// Stand-in for the billing service: no store is reached; purchases answer unpaid unless a test says otherwise.
using System;
using UnityEngine;

public class UM_InAppProduct
{
    public string LocalizedPrice = "", CurrencyCode = "";
    public float ActualPrice;
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
    static bool paid;

    static UM_InAppPurchaseManager() { Host.Resetting += () => paid = false; }

    // Only tests call this: later purchases answer paid (until Host.Reset).
    public static void AnswerPaidForTests(bool answerPaid) { paid = answerPaid; }

    public UM_InAppProduct GetProductById(string id) { return null; }

    public void RestorePurchases() { Debug.Log("Store: restore purchases, nothing to restore"); }

    public void Purchase(string productId, Action<bool> onResult)
    {
        Debug.Log("Store: purchase " + productId + (paid ? " paid" : " not paid"));
        if (onResult != null) onResult(paid);
    }
}
