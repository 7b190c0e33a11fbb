/*
 * Store item button that fills in its currency and local price labels and picks its icon from an
 * ImageArray by index.
 */
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class ItemButtonStore : BaseUIButtonScript
{
    public Text currencyLabel;
    public Text localPriceLabel;
    public ImageArray icon;

    public void setButton(string currency, string localPrice, int iconIndex)
    {
        // A null or empty string leaves that label's previous text in place, but the icon index is
        // set on every call.
        if (!string.IsNullOrEmpty(currency))
        {
            currencyLabel.text = currency;
        }

        if (!string.IsNullOrEmpty(localPrice))
        {
            localPriceLabel.text = localPrice;
        }

        icon.index = iconIndex;
    }
}
