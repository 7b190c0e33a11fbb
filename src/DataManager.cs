/*
 * Holds the session's pack, level and game mode, and wraps reads and writes of the saved progress
 * in persistentObject. Levels are addressed as pack and level pairs that flatten to one index,
 * pack × 8 + level, which is used for unlockLevels and levelsCompleted. Completing a level also
 * unlocks the next flat index. setNextLevel and setLastLevel move the current position, and
 * setNextLevel then tells LevelContainer to activate the new level.
 */
using UnityEngine;

public class DataManager : BaseDataManager
{
	public const int globalMaxPacks=4;
	public const int levelsPerPack=8;
	public const int globalTotalLevels= 32;
	public GameType currentGameType;
	internal bool isMenuActive=false;
	internal bool isMoreGamesActive;
	internal int defaultScreen=-1;
	/// <summary>
	/// Direct cast of the shared base instance, so a base instance of another type would throw
	/// here.
	/// </summary>
	public static DataManager Instance { get { return (DataManager)_instance; } }

	internal int currentPack;
	internal int currentLevel;

	internal int maxPacks = globalMaxPacks;
	internal int[] weather = new int[2] {0,1};

	public PersistentObjectData persistentObject { get {return base.persistentObject as PersistentObjectData;} }

	/// <summary>
	/// Counts true entries across the whole levelsCompleted array, not just the active packs.
	/// </summary>
	internal int NumberOfCompletedLevels{
		get{
			int num = 0;
			for (int i = 0; i < persistentObject.levelsCompleted.Length; i++) {
				if (persistentObject.levelsCompleted[i]) {
					num++;
					}
			}
			return num;
			}
	}
	public int totalLevels{
		get{
			// With maxPacks at its default of 4, this gives 4 × 8 = 32, matching
			// globalTotalLevels.
			return maxPacks * levelsPerPack;
		}
	}
	public int allLevels{
		get{
			return 21;
		}
	}
	public int currentLevelNormal{
		get{
			// Flattens the current position: pack 2, level 3 gives 3 + 8 × 2 = 19.
			return currentLevel + levelsPerPack * currentPack;
		}
	}
	public void unlockLockedCar(){
		if (persistentObject.lockedCars > 0) {
			persistentObject.lockedCars --;
			}
	}
	public void resetProgress(){
				persistentObject.resetProgress ();
	}
	public void levelComplete (){
		// Unlocks the following flat index, so finishing pack 0 level 7 (index 7) unlocks pack 1
		// level 0 (index 8); the array must have room for index + 1.
		persistentObject.unlockLevels[currentLevelNormal+1] = true;
		persistentObject.levelsCompleted[currentLevelNormal] = true;
	}
	public void levelComplete(int level){
		persistentObject.unlockLevels[level+1] = true;
		persistentObject.levelsCompleted[level] = true;
	}
	public void setNextLevel(){
		// Levels run from 0 to 7 in each pack. After level 7 the pack advances, and after the last
		// pack it wraps, so pack 3 level 7 goes to pack 0 level 0.
		if (currentLevel < 7) {
			currentLevel++;//next level
		} else {//next pack
			if (currentPack < globalMaxPacks-1)
				currentPack++;
			else
				currentPack = 0;
			currentLevel = 0;
		}
		// Applies the position to the scene only after both fields have been updated.
		LevelContainer.Instance.setActiveLevel(currentLevelNormal);
	}
	public void SetArcade(){
		currentGameType=GameType.Arcade;
	}
	public void SetCareer(){
		currentGameType=GameType.Career;
	}

	public int returnNextLevel(){
		return currentLevel;
	}
	public bool isPackActive(int pack){
		return pack < maxPacks;
	}
	public bool isLevelCompleted(int pack, int level){
		return persistentObject.levelsCompleted [level + (pack * levelsPerPack)];

	}
	public bool isLevelActive(int pack, int level){
		// The first level of each of packs 0 to 3 is always playable; any other level needs its
		// unlockLevels flag.
		return (pack==0 && level==0)||(pack==1 && level==0)||(pack==2 && level==0)||(pack==3 && level==0)
			|| persistentObject.unlockLevels [level + (pack * levelsPerPack)];

	}

	public void buyNewCar(int index){
		persistentObject.boughtCars [index] = true;
	}
	public void buyNewColor(int carIndex, int colorIndex){
		persistentObject.carColor [carIndex,colorIndex] = true;
	}
	public void gameFinished(){
		persistentObject.gameFinished = true;
	}
	public void setLastLevel(){
		// Every pack below maxPacks is active, so only pack maxPacks - 1 is searched. The inner
		// loop takes its highest playable level, which falls back to level 0 for packs 0 to 3.
		for (int k = maxPacks - 1; k >= 0; k--) {
			if (isPackActive(k)) {
				for (int j = 7; j >= 0; j--) {
					if(isLevelActive(k,j)){
						currentPack = k;
						currentLevel=j;
						break;
					}
				}
				break;
			}
		}
	}

public void AwardMoney(bool type, int amount){
		// true adds amount to diamonds and false subtracts it; amount itself is not checked.
		if (type)
			persistentObject.diamonds += amount;
		else
			persistentObject.diamonds -= amount;
}

	public void onPurchase(){
		// The flag makes the Spender event go out only on the first purchase while it is still
		// false; later purchases send nothing.
		if (!persistentObject.analyticsUserType) {
			persistentObject.analyticsUserType = true;
			PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("Spender",new System.Collections.Generic.Dictionary<string, object>()
			{
				{"Spender",1},
			});
		}
	}

public int getLevelNormal(int i){
		// Same flattening as currentLevelNormal.
		return currentPack * levelsPerPack + i;
		}

	public bool isLastLevel {
		get{
			// True only at level 7 of pack maxPacks - 1, which is pack 3 by default.
			return (currentLevel==7 && currentPack == maxPacks-1);
		}
	}

	public void unlockLevel(int pack, int level){
		persistentObject.unlockLevels [pack*levelsPerPack + level] = true;
	}
	/// <summary>
	/// Unlike levelComplete(int), this overload marks completion only and unlocks nothing.
	/// </summary>
	public void levelComplete(int pack, int level){
		persistentObject.levelsCompleted [pack*levelsPerPack + level] = true;
	}
	public void unlockAllLevels(){
		// Unlocks indices 0 to totalLevels - 1, which is 0 to 31 by default.
		for (int i = 0; i < totalLevels; i++) {
			persistentObject.unlockLevels [i] = true;
		}

	}

public void UnlockArcade(){
		persistentObject.arcadeMode = true;
	}
}
