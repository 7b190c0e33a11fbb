/*
 * Serializable save data for car ownership, paint, steering settings and level progress, extending
 * PersistentObjectBaseData. The constructor sizes every array: 30 car slots, a 10 × 5 color grid
 * in which only color 0 of each car starts owned, and 80 level flags. resetProgress rebuilds
 * progress and ownership but keeps the steering settings, currentColor, lockedCars, arcadeMode and
 * gameFinished.
 */
using UnityEngine;

[System.Serializable]
public class PersistentObjectData : PersistentObjectBaseData
{
	public bool[] boughtCars;
	public int lockedCars;
	public int currentCar;
	public bool arcadeMode;
	public bool[,] carColor;
	public int[] currentColor;
	public bool gameFinished;

	public int steerPosition;
	public float steerSensitivity ;
	public int steerType;

	public bool[] unlockLevels;
	public bool[] levelsCompleted;
	public bool showCompleteTutorial;

	public PersistentObjectData()
	{
		boughtCars = new bool[30];
			carColor = new bool[10,5]{{true,false,false,false,false},
									  {true,false,false,false,false},			
									  {true,false,false,false,false},
									  {true,false,false,false,false},
									  {true,false,false,false,false},
									  {true,false,false,false,false},
									  {true,false,false,false,false},
									  {true,false,false,false,false},
									  {true,false,false,false,false},
									  {true,false,false,false,false}							
									 };
		currentColor = new int[10];
		steerSensitivity=0.5f;
		unlockLevels = new bool[8*10];
		levelsCompleted = new bool[8*10];
	}
	public void resetProgress(){
		// After a reset the level arrays hold 33 flags, which covers the 32 default levels plus
		// index 32 that levelComplete writes after level 31.
		unlockLevels = new bool[33];
		levelsCompleted = new bool[33];
			boughtCars=new bool[30];
		carColor = new bool[10,5]{{true,false,false,false,false},
			{true,false,false,false,false},			
			{true,false,false,false,false},
			{true,false,false,false,false},
			{true,false,false,false,false},
			{true,false,false,false,false},
			{true,false,false,false,false},
			{true,false,false,false,false},
			{true,false,false,false,false},
			{true,false,false,false,false}							
		};
		currentCar=0;
		showCompleteTutorial = false;
	}
}
