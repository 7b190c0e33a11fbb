/*
 * Drives the title, career and arcade menus and the garage through scripted clicks and keys. It
 * checks panel and screen names in the "show" output, label texts and the saved
 * PersistentObjectData. Tests set up state by writing straight into the save (diamonds, unlock
 * flags, arcade mode) or by calling DataManager and Garage methods, then let the menus react.
 * Levels are flat indexes, eight per map across four maps, and several checks rest on that
 * numbering. The first test also relaunches from the data string Play.Start returned, to see what
 * a second launch does.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// A direct reference to the save object; writing its fields sets up progress or money without
    /// playing for it.
    /// </summary>
    static PersistentObjectData Saved => DataManager.Instance.persistentObject;
    static bool Shown(string name) => Host.Find(name) != null;

    [Fact]
    public void TitleOpensCareerBuysArcadeAndEscapesToTheExitPanel()
    {
        // The returned save data is kept for the relaunch at the end of the test.
        string data = Play.Start();
        Assert.Contains("panels: CareerLevelSelect", Play.Do("click Career", "wait 1", "show"));
        Assert.Equal(GameType.Career, DataManager.Instance.currentGameType);
        // With too few diamonds, Arcade opens the store instead of unlocking.
        Assert.Contains("panels: StorePanel", Play.Do("click Back", "wait 1", "click Arcade", "wait 1", "show"));
        Play.Do("click Back", "wait 1");
        Saved.diamonds = 5000;
        // With 5000 diamonds the same click unlocks arcade and spends all of them: 5000 - 5000 =
        // 0.
        Play.Do("click Arcade", "wait 1");
        Assert.True(Saved.arcadeMode);
        Assert.Equal(0, Saved.diamonds);
        Assert.False(Shown("ArcadeLocked"));
        Assert.Contains("panels: ArcadeLevelSelect", Play.Do("click Arcade", "wait 1", "show"));
        Assert.Equal(GameType.Arcade, DataManager.Instance.currentGameType);
        // Escape on the title opens the exit panel, a second Escape returns to the menu, and a
        // third reopens the panel so Yes can quit.
        Assert.Contains("panels: ExitPanel", Play.Do("click Back", "wait 1", "key Escape", "wait 1", "show"));
        Assert.Contains("panels: MenuPanel", Play.Do("key Escape", "wait 1", "show"));
        // No house ad is logged on the first launch; relaunching from the saved data logs one.
        Assert.False(Play.Logged("House ad"));
        Play.Do("key Escape", "wait 1", "click Yes");
        Assert.True(Host.HasQuit);
        Play.Start(data);
        Assert.True(Play.Logged("House ad"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void CareerSelectWrapsMapsMarksLevelsAndUnlocksByVideo()
    {
        Play.Start();
        // Marks level 0 complete directly, which opens level 1 without playing.
        DataManager.Instance.levelComplete(0);
        // PreviousMap from the first map wraps to the fourth, and NextMap wraps back again.
        Play.Do("click Career", "wait 1", "click PreviousMap");
        Assert.True(Shown("Map4") && !Shown("Map1"));
        Play.Do("click NextMap");
        Assert.True(Shown("Map1") && !Shown("Map4"));
        var first = Play.Find<LevelButton>("Level_0");
        Assert.True(first.completed.activeSelf && !first.locked.activeSelf);
        // The label is 1-based: level index 0 shows "1".
        Assert.Equal("1", first.levelIndex.text);
        var third = Play.Find<LevelButton>("Level_2");
        Assert.True(third.locked.activeSelf && third.unlockButton.activeSelf);
        // Clicking Level_3 does not unlock it, while Level_2, which shows the unlock button, is
        // unlocked by its click.
        Play.Do("click Level_3");
        Assert.False(Saved.unlockLevels[3]);
        Play.Do("click Level_2");
        Assert.True(Saved.unlockLevels[2] && !third.locked.activeSelf);
        // Once unlocked, a further click opens the garage with that level as the current one.
        Assert.Contains("screen: GarageScreen", Play.Do("click Level_2", "wait 1", "show"));
        Assert.Equal(2, DataManager.Instance.currentLevelNormal);
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void ArcadeMapsOpenTheGarageOnLevelZeroOfTheirPack()
    {
        Play.Start();
        Saved.arcadeMode = true;
        string[] maps = { "Downtown", "Urban", "Country", "Industrial" };
        for (int pack = 0; pack < 4; pack++)
        {
            Play.Do("click Arcade", "wait 1", "click " + maps[pack], "wait 1");
            Assert.Contains("screen: GarageScreen", Play.Do("show"));
            // Each arcade pack starts eight levels after the one before: at 0, 8, 16 and 24.
            Assert.Equal(pack * 8, DataManager.Instance.currentLevelNormal);
            Play.Do("key Escape", "wait 1");
        }
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void GarageBuysACarAndColourAndDrivesThem()
    {
        Play.Start();
        Saved.diamonds = 4000;
        // Two CarRight clicks from car 0 reach car index 2, the 40-seat bus.
        Play.Do("click Career", "click Level_0", "wait 1", "click CarRight", "click CarRight");
        Assert.Equal("40", Play.Text("Capacity"));
        Play.Do("click BuyCar", "click ColorRight", "click BuyColor", "wait 1");
        // Car 2 is priced 2000 in the price list checked in GaragePricesFreeFirstsStoreAndEnds, so
        // its second colour took the other 2000 of the 4000.
        Assert.Equal(0, Saved.diamonds);
        Assert.True(Saved.boughtCars[2] && Saved.carColor[2, 1]);
        float turn = Host.Find("GarageCar3").transform.eulerAngles.y;
        // Half a second later the garage car has turned, so it spins on display.
        Play.Do("wait 0.5");
        Assert.NotEqual(turn, Host.Find("GarageCar3").transform.eulerAngles.y);
        Assert.True(Host.Find("SpeedBar").transform.localScale.x > 0.1f);
        Assert.Contains("screen: GameScreen", Play.Do("click Play", "wait 1", "show"));
        Assert.True(Shown("Bus3") && !Shown("Bus1"));
        // Names are 1-based: car index 2 with colour index 1 gives Bus3 and material Bus3Color2.
        Assert.Equal("Bus3Color2", Host.Find("Bus3").GetComponent<UpgradeLevel>().carMesh[0].sharedMaterial.name);
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void DataManagerFlattensUnlocksAndWrapsLevels()
    {
        Play.Start();
        var dm = DataManager.Instance;
        // isLevelActive takes a map and a slot; slot 0 of every map is open from the start, but
        // slot 3 of map 2 is not.
        Assert.True(dm.isLevelActive(1, 0) && dm.isLevelActive(2, 0) && dm.isLevelActive(3, 0));
        Assert.False(dm.isLevelActive(2, 3));
        Saved.unlockLevels[19] = true;
        // Two NextMap clicks reach map 2, whose Level_3 is flat level 2 * 8 + 3 = 19.
        Play.Do("click Career", "wait 1", "click NextMap", "click NextMap", "click Level_3", "wait 1");
        Assert.Equal(19, dm.currentLevelNormal);
        dm.levelComplete();
        // Completing 19 unlocks 20, which is map 2, slot 4.
        Assert.True(Saved.levelsCompleted[19] && Saved.unlockLevels[20] && dm.isLevelActive(2, 4));
        Saved.unlockLevels[31] = true;
        // PreviousMap wraps to the last map, whose Level_7 is 3 * 8 + 7 = 31, the final level.
        Play.Do("click Back", "wait 1", "click Career", "wait 1", "click PreviousMap", "click Level_7", "wait 1");
        Assert.Equal(31, dm.currentLevelNormal);
        Play.Do("click Play", "wait 1");
        dm.setNextLevel();
        // Past the last level, setNextLevel wraps around to 0.
        Assert.Equal(0, dm.currentLevelNormal);
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void SevenCompletedLevelsUnlockArcade()
    {
        Play.Start();
        for (int i = 0; i < 6; i++) DataManager.Instance.levelComplete(i);
        Play.Do("click Career", "wait 1", "click Back", "wait 1");
        // Six completions leave one more to go, and arcade stays locked.
        Assert.Equal("Complete 1 levels to Unlock", Play.Text("ArcadeStatus"));
        Assert.False(Saved.arcadeMode);
        DataManager.Instance.levelComplete(6);
        Play.Do("click Career", "wait 1", "click Back", "wait 1");
        // The seventh completion unlocks arcade without payment once the menu is shown again.
        Assert.True(Saved.arcadeMode);
        Assert.False(Shown("ArcadeLocked"));
        Assert.Contains("panels: ArcadeLevelSelect", Play.Do("click Arcade", "wait 1", "show"));
    }

    [Fact]
    public void GaragePricesFreeFirstsStoreAndEnds()
    {
        Play.Start();
        Play.Do("click Career", "click Level_0", "wait 1");
        // Car 0 is owned with its first colour, so only Play shows and there is no car to the
        // left.
        Assert.True(Shown("Play") && !Shown("BuyCar") && !Shown("BuyColor") && !Shown("CarLeft"));
        Garage.Instance.cycleCars(false);
        // Cycling left at car 0 stays at 0 rather than wrapping around.
        Assert.Equal(0, Garage.Instance.carIndex);
        Play.Do("click ColorRight");
        Assert.Equal("Buy for: 500", Play.Text("ColorPriceInfo"));
        // An unaffordable 500 colour price sends the buy click to the store.
        Assert.Contains("panels: StorePanel", Play.Do("click BuyColor", "wait 1", "show"));
        Play.Do("click Back", "wait 1");
        // These are the car prices for indexes 1 to 4; none of these cars is owned, so Play stays
        // hidden.
        string[] prices = { "1000", "2000", "3000", "5000" };
        for (int i = 0; i < 4; i++)
        {
            Play.Do("click CarRight");
            Assert.Equal(prices[i], Play.Text("CarPrice"));
            Assert.False(Shown("Play"));
        }
        // Car 4 is the last one: CarRight is hidden, and cycling right stays at 4.
        Assert.False(Shown("CarRight"));
        Garage.Instance.cycleCars(true);
        Assert.Equal(4, Garage.Instance.carIndex);
        Garage.Instance.colorCycle(false);
        // Stepping the colour left on car 4 shows a 5000 colour price.
        Assert.Equal("Buy for: 5000", Play.Text("ColorPriceInfo"));
        Assert.Contains("panels: StorePanel", Play.Do("click BuyCar", "wait 1", "show"));
        // Without the money, the click only opens the store, and car 4 stays unbought.
        Assert.False(Saved.boughtCars[4]);
    }
}
