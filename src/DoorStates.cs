/*
 * Opens and closes a pair of bus doors by turning them 90 degrees in opposite directions about
 * their local Z axes over two seconds. The boarding flag makes an open while open, or a close
 * while closed, do nothing. The optional callback runs when the left door's tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class DoorStates : MonoBehaviour
{	public Transform rightDoor;
	public Transform leftDoor;

	internal bool boarding;
	internal Quaternion rightFinalPos;
	internal Quaternion rightInitPos;
	internal Quaternion leftFinalPos;
	internal Quaternion leftInitPos;
	Tween rotation;
	
	void Start()
	{
		rightFinalPos = Quaternion.Euler(-90, 90, 0);
		leftFinalPos  = Quaternion.Euler(-90, -90, 0);
		rightInitPos  = Quaternion.Euler(-90,  0, 0);
		leftInitPos   = Quaternion.Euler(-90,  0, 0);
	}

	public void OpenDoors(System.Action onFinished = null)
	{
		if (!boarding)       
		{
			rightDoor.DORotate(new Vector3(0, 0, 90), 2, RotateMode.LocalAxisAdd);
			leftDoor.DORotate(new Vector3(0, 0,  -90), 2, RotateMode.LocalAxisAdd).OnComplete(() =>   
            {
                if (onFinished != null)
                {
                    onFinished();
                }
            });
			// The flag flips at once rather than on completion, so a close requested during the
			// opening starts right away.
			boarding = true;
		}
	}

	public void CloseDoors(System.Action onFinished = null)
	{
		if (boarding)
		{ 
			rightDoor.DORotate(new Vector3(0, 0, -90), 2, RotateMode.LocalAxisAdd);
			leftDoor.DORotate(new Vector3(0, 0, 90), 2, RotateMode.LocalAxisAdd).OnComplete(() =>	
		    {
				if (onFinished != null)
				{
					onFinished();
				}
			});
			boarding = false;
		}
    }
}
