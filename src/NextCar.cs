/*
 * Car picker that keeps one car from the cars array active and draws immediate-mode GUI buttons to
 * cycle to the next car or to load the MafiaCity scene through the TransitionManager.
 */
using UnityEngine;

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

    private int index;

    void Start()
    {
        index = 0;
        
        // Hides every car, then shows only the first, and resets index so it matches the shown
        // car.
        while (index <= cars.Length - 1)
        {
            cars[index].gameObject.SetActive(false);
            index++;

        }
        cars[0].gameObject.SetActive(true);

        index = 0;
    }

    void Update()
    {
    }

    void SelectNext()
    {
		cars[index].gameObject.SetActive(false);

		// Wraps from the last car back to the first, so cycling never leaves the array.
		if (index == cars.Length-1) {

			index = 0;
		
		} else {
			index++;
		}

		cars[index].gameObject.SetActive(true);
    }

    public void clickStart()
    {
        CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene("MafiaCity");
    }

}
