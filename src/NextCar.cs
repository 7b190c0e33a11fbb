using UnityEngine;

/// <summary>
/// Cycles through car previews one at a time, wrapping from the last to the first.
/// </summary>
public class NextCar : MonoBehaviour
{
    public GameObject[] cars;	

	void OnGUI ()
    {

        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 70, 200, 50), "ChangeCar"))
        {
            SelectNext();
        }

        if (GUI.Button(new Rect(100, 70, 200, 50), "Go to City"))
        {
            clickStart();
        }
        

    }

    private int i;

    /// <summary>
    /// Hides every car, then shows car 0; an empty array throws at that line.
    /// </summary>
    void Start()
    {
        i = 0;
        
        while (i <= cars.Length - 1)
        {
            cars[i].gameObject.SetActive(false);
            i++;

        }
        cars[0].gameObject.SetActive(true);

        i = 0;
    }

    void Update()
    {
    }

    void SelectNext()
    {
		cars[i].gameObject.SetActive(false);

		if (i == cars.Length-1) {

			i = 0;
		
		} else {
			i++;
		}

		cars[i].gameObject.SetActive(true);
    }

    public void clickStart()
    {
        // Loads the "MafiaCity" scene through the transition manager.
        CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene("MafiaCity");
    }

}
