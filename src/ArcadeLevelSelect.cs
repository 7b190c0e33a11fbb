/*
 * Wires four pack buttons to indexes 0 to 3; a click stores the pack in the shared DataManager
 * and, when its first level is active, selects level 0 and opens the Garage screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcadeLevelSelect : MonoBehaviour
{
    public Button downTown;
    public Button urban;
    public Button country;
    public Button industrial;

    int currentPack 
    {
        get
        {
            return DataManager.Instance.currentPack;
        }
        set
        {
            DataManager.Instance.currentPack = value;
        }
    }


    void Start()
    {
        // Clears listeners only on the first Button found on this object or its children.
        GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        downTown.GetComponent<Button>().onClick.AddListener(() =>
        {
            clickLevel(0);
        });
        urban.GetComponent<Button>().onClick.AddListener(() =>
        {
            clickLevel(1);
        });
        country.GetComponent<Button>().onClick.AddListener(() =>
        {
            clickLevel(2);
        });
        industrial.GetComponent<Button>().onClick.AddListener(() =>
        {
            clickLevel(3);
        });
    }

    public void clickLevel(int pack)
    {
        // The pack is stored even when the check below fails and no screen change follows.
        currentPack = pack;
        if (DataManager.Instance.isLevelActive(pack, 0))
        {
            DataManager.Instance.currentLevel = 0;
            CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage, null, () =>
            {
            });  
        }
    }
}
