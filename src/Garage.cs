/*
 * Runs the car selection garage screen. The chosen car index and per-car colors live in
 * DataManager's persistent object. Every action (cycling cars or colors, buying a car or a color)
 * changes that state and then calls UpdateGarage to rebuild the view and animate the stat bars
 * from the matching VehicleController. Purchases spend diamonds, or open the store panel when the
 * balance is too low.
 */
using DG.Tweening;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Garage : CustomUnitySingleton<Garage>
{
    public GameObject menuPanel;
    public GameObject garageObject;
    public GameObject panel;

    [Header("Buy")]
    public GameObject buyButton;
    public Text buyLabel;
    public GameObject buyColorButton;
    public Text buyColorLabel;
    public GameObject playButton;

    [Header("Color buttons")]
    public GameObject leftColorButton;
    public GameObject rightColorButton;

    [Header("Navigation buttons")]
    public GameObject leftButton;
    public GameObject rightButton;

    [Header("Cars")]
    public GameObject[] carsArray;
    public GameObject[] performanceArray;

    [Header("FillBars")]
    public Image speedFill;
    public Image nosFill;
    public Image handlingFill;
    public Text busCapacity;

    public Text colorPriceText;
    Tween cameraTween;
    Tween lightTween;

    /// <summary>
    /// Color price table indexed [carIndex, colorIndex], with column 0 free in every row. For
    /// example, car 2 with color 1 costs 2000. Rows must cover every car index up to maxCars, and
    /// columns every color index CarProperties can reach.
    /// </summary>
    int[,] colorPrices = new int[,]
    {
        {0, 500, 500, 500, 500 },
        {0, 1000, 1000, 1000, 1000 },
        {0, 2000, 2000, 2000, 2000 },
        {0, 3000, 3000, 3000, 3000 },
        {0, 5000, 5000, 5000, 5000 },
        {0, 6000, 6000, 6000, 6000 },
        {0, 7500, 7500, 7500, 7500 },
        {0, 10000, 10000, 10000, 10000 },
        {0, 35000, 35000, 35000, 35000 }
    };

    internal int carColorPrice
    {
        get
        {
            return colorPrices[carIndex, colorIndex];
        }
    }
    internal int colorIndex
    {
        get
        {
            return carProperties.index;
        }
    }

    internal bool isColorFree
    {
        get
        {
            return DataManager.Instance.persistentObject.carColor[carIndex, colorIndex];
        }
    }

    internal int currentColor
    {
        get
        {
            return DataManager.Instance.persistentObject.currentColor[carIndex];
        }
        set
        {
            DataManager.Instance.persistentObject.currentColor[carIndex] = value;
        }
    }
    internal CarProperties carProperties
    {
        get
        {
            return carsArray[carIndex].GetComponent<CarProperties>();
        }
    }
    /// <summary>
    /// A car is playable when it is the first car, already bought, or the platform is not mobile,
    /// and in every case only if its index is at most defaultCars. For example, with maxCars 8 and
    /// lockedCars 3, defaultCars is 5, so a bought car 6 still counts as not free.
    /// </summary>
    bool isCarFree
    {
        get
        {
            return (carIndex == 0 || DataManager.Instance.persistentObject.boughtCars[carIndex] || !GameManager.isMobilePlatform) && carIndex <= defaultCars;
        }
    }
    /// <summary>
    /// Buyable only on mobile, for an unbought car other than index 0. The upper limit here is
    /// maxCars rather than defaultCars.
    /// </summary>
    bool isCarBuyable
    {
        get
        {
            return carIndex != 0 && !DataManager.Instance.persistentObject.boughtCars[carIndex] && GameManager.isMobilePlatform && carIndex <= maxCars;
        }
    }
    int lockedCars
    {
        get
        {
            return DataManager.Instance.persistentObject.lockedCars;
        }
    }
    public int carIndex
    {
        get
        {
            return DataManager.Instance.persistentObject.currentCar;
        }
        set
        {
            DataManager.Instance.persistentObject.currentCar = value;
        }
    }
    int carPrice
    {
        get
        {
            return CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.localItemsSettings.carSkinsPrices[carIndex].priceDiamonds;
        }
    }

    public int maxCars;
    public int defaultCars;

    /// <summary>
    /// Wires each button at start. The first Button found among the children has its listeners
    /// cleared before the others get theirs.
    /// </summary>
    protected override void Start() 
    {
        GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        playButton.GetComponent<Button>().onClick.AddListener(clickNext);
        buyButton.GetComponent<Button>().onClick.AddListener(clickBuy);
        buyColorButton.GetComponent<Button>().onClick.AddListener(clickBuyColor);
        leftButton.GetComponent<Button>().onClick.AddListener(delegate { cycleCars(false); });
        rightButton.GetComponent<Button>().onClick.AddListener(delegate { cycleCars(true); });
        leftColorButton.GetComponent<Button>().onClick.AddListener(delegate { colorCycle(false); });
        rightColorButton.GetComponent<Button>().onClick.AddListener(delegate { colorCycle(true); });
    }

    private void OnEnable()
    {
        UserInterface.Instance.setPanelEnabled();
        UserInterface.Instance.setBasePanel(menuPanel);
        UserInterface.Instance.audioListener.enabled = true;
        menuPanel.setVisible(true);
        garageObject.SetActive(true);
        // maxCars must be set before UpdateGarage, because defaultCars and the right-button state are
        // derived from it.
        maxCars = carsArray.Length - 1;
        carIndex = 0;
        UpdateGarage();
    }

    void OnDisable()
    {
        if(garageObject != null)
            garageObject.SetActive(false);
    }

    private void clickNext()
    {
        if (isCarFree && panel != null)
        {
            UserInterface.Instance.changeScreen(ScreenName.Game, null, () => { });
        }
    }

    public void cycleCars(bool forward = true)
    {

        // Index stays within 0..maxCars. At either end the press leaves it unchanged but still
        // refreshes the view.
        if (forward)
        {
            if (carIndex < maxCars)
            {
                carIndex++;
            }
        }
        else if (carIndex > 0)
        {
            carIndex--;
        }
        UpdateGarage();
    }

    public void colorCycle(bool forward = true)
    {
        // The else pairs with the inner if, so both color moves are skipped when the car has no
        // CarProperties. UpdateGarage runs either way.
        if (carProperties)
            if (forward)
            {
                carProperties.NextColor();
            }
            else
            {
                carProperties.PreviousColor();
            }
        UpdateGarage();
    }

    /// <summary>
    /// Re-applies play button visibility every frame, so changes to isCarFree show without waiting
    /// for UpdateGarage.
    /// </summary>
    private void LateUpdate()
    {
        if(playButton != null)
            playButton.SetActive(isCarFree);
    }

    void SetCar()
    {
        carsArray.SetActive(true, carIndex);
        // An unowned color is previewed but not saved: the stored color falls back to 0, the free
        // column of colorPrices.
        if(isColorFree)
        {
            currentColor = colorIndex;
        }
        else
        {
            currentColor = 0;
        }
        // The price text is written even for owned colors, because SetButtons hides the buy-color
        // button in that case.
        colorPriceText.text = "Buy for: " + carColorPrice;
    }

    void SetButtons()
    {
        leftButton.SetActive(carIndex != 0);
        rightButton.SetActive(carIndex != maxCars);
        playButton.SetActive(isCarFree);
        buyButton.SetActive(isCarBuyable);
        buyLabel.text = carPrice.ToString();
        buyColorButton.SetActive(!isColorFree);
        leftColorButton.SetActive(isCarFree);
        rightColorButton.SetActive(isCarFree);

    }

    /// <summary>
    /// Order matters: SetButtons reads isCarFree, which depends on the defaultCars value computed
    /// just before it.
    /// </summary>
    void UpdateGarage()
    {
        SetCar();
        defaultCars = maxCars - lockedCars;
        SetButtons();
        FillBars();
    }

    void clickBuy()
    {
        // Diamonds are deducted before buyNewCar. A failing analytics call is only logged, so the
        // purchase stands either way.
        if (DataManager.Instance.persistentObject.diamonds >= carPrice)
        {
            DataManager.Instance.persistentObject.diamonds -= carPrice;
            DataManager.Instance.buyNewCar(carIndex);
            try
            {
                PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("BuyNewCar", new System.Collections.Generic.Dictionary<string, object> { { "Index", "_" + carIndex }, { "Value", carPrice } });
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
            UpdateGarage();
        }
        else
        {
            UserInterface.Instance.goToPanel(UserInterface.Instance.storePanel);
        }
    }

    void clickBuyColor()
    {
        if(DataManager.Instance.persistentObject.diamonds >= carColorPrice)
        {
            DataManager.Instance.persistentObject.diamonds -= carColorPrice;
            // Records ownership of the color currently shown, so the following SetCar keeps it as
            // currentColor.
            DataManager.Instance.buyNewColor(carIndex, colorIndex);
            UpdateGarage();
        }
        else
        {
            UserInterface.Instance.goToPanel(UserInterface.Instance.storePanel);
        }
    }

    internal VehicleController carPerformance
    {
        get
        {
            return performanceArray[carIndex].GetComponent<VehicleController>();
        }
    }

    /// <summary>
    /// Each bar is scaled on X over one second by a fixed divisor. For example, a maxSpeedForward
    /// of 80 gives a speed scale of 0.8, and a maxDriveForce of 50000 gives a handling scale of
    /// 0.5.
    /// </summary>
    public void FillBars()
    {
        float speed = carPerformance.maxSpeedForward; //Velocidade
        float speedNos = carPerformance.maxBrakeForce; //NOS 
        float handling = carPerformance.maxDriveForce; //Handling
        float traction = carPerformance.defaultGroundGrip; //Tração
        busCapacity.text = performanceArray[carIndex].GetComponent<BusControls>().capacity.ToString();
        speedFill.transform.DOScaleX(speed / 100f, 1);
        nosFill.transform.DOScaleX(speedNos / 100000f, 1);
        handlingFill.transform.DOScaleX(handling / 100000f, 1);
    }
}
