/*
 * Tutorial panel that, on start, chooses which more-games object to show from the WebManager
 * cobrand, and hides itself when exited.
 */
using UnityEngine;

/// <summary>
/// The fog, zensaVia and y8 cobrands swap the first more-games object for the optional second one.
/// </summary>
public class TutorialPanel : MonoBehaviour
{
    public GameObject moreGamesObject;
    public GameObject moreGamesObject2;

    void Start()
    {
        if(CustomUnitySingletonPersistent<WebManager>.Instance.cobrand == WebManager.Cobrands.fog
           || CustomUnitySingletonPersistent<WebManager>.Instance.cobrand == WebManager.Cobrands.zensaVia
           || CustomUnitySingletonPersistent<WebManager>.Instance.cobrand == WebManager.Cobrands.y8)
        {
            moreGamesObject.SetActive(false);
            // moreGamesObject2 may be unassigned, so it is null-checked in both branches, while
            // moreGamesObject is used without a check.
            if(moreGamesObject2 != null)
            {
                moreGamesObject2.SetActive(true);
            }
        }
        else
        {
            if (moreGamesObject2 != null)
            {
                moreGamesObject2.SetActive(false);
            }
        }
    }

    public void clickExit()
    {
        // Only deactivates the panel; it is not destroyed.
        gameObject.SetActive(false);

    }

}
