/*
 * Drives the game through Play's typed commands and then inspects the scene objects that result.
 * It covers three areas: the CarSetup menu that builds, tunes, rigs and deletes a set of cars; the
 * garage's car and colour choice as it carries into a level; and several small UI and level parts.
 * Each test begins with Play.Start, which resets the host and gives a fresh save folder, so no
 * test leans on another's state. Each test ends by requiring that no exception was recorded.
 */
using System.Linq;
using EVP;
using UnityEngine;
using Xunit;

public class PartsTests
{
    /// <summary>
    /// Looks names up in Host.AllObjects, which is how this test reaches PoliceCar1 after switching
    /// it off; First throws when no object has the name, which fails the test at that point.
    /// </summary>
    static GameObject Any(string name) { return Host.AllObjects.First(o => o.name == name); }

    [Fact]
    public void CarSetupMenuMakesTunesRigsAndDeletesTheCars()
    {
        Play.Start();
        // The later checks read, in turn, the children instantiated under CarSetup, their tuned
        // values and their rigged wheel colliders, so the menu steps are given in that order.
        Play.Do("menu CarSetup GetResources", "menu CarSetup InstantiateCars", "menu CarSetup SetCars", "menu CarSetup RiggAllCars");
        var setup = Play.Find<SetAllCars>("CarSetup");
        var cars = setup.GetComponentsInChildren<VehicleController>();
        Assert.Equal(new[] { "Car_0", "Car_1", "Car_2", "Car_3" }, cars.Select(c => c.name));
        // Forward top speed grows by 5 per car index: Car_0 gets 20 and Car_3 gets 20 + 3 × 5 =
        // 35.
        Assert.Equal(new[] { 20f, 25f, 30f, 35f }, cars.Select(c => c.maxSpeedForward));
        // Fields from Car_1 and Car_3 are packed into one array so that a single comparison covers
        // drive force, brake force, reverse speed and ground grip.
        Assert.Equal(new[] { 3750f, 3750f, 5f, 1.1f }, new[] { cars[1].maxDriveForce, cars[1].maxBrakeForce, cars[1].maxSpeedReverse, cars[3].defaultGroundGrip });
        var wheels = cars[2].GetComponentsInChildren<WheelCollider>();
        Assert.Equal(4, wheels.Length);
        // Assert.Equal compares the sequences element by element, so rigging must fill RiggCar's
        // list and the controller's wheelColliders with the same four colliders in the same order.
        Assert.Equal(wheels, cars[2].GetComponent<RiggCar>().collidersList);
        Assert.Equal(wheels, cars[2].wheelColliders);

        Play.Do("menu CarSetup DeleteAllCars");
        // Deleting has to leave CarSetup empty; otherwise the truck speeds below would be read
        // alongside leftover cars.
        Assert.Equal(0, setup.transform.childCount);
        setup.carType = SetAllCars.CarType.Truck;
        Play.Do("menu CarSetup InstantiateCars", "menu CarSetup SetCars");
        // Trucks get half of each car's value: 20 / 2 = 10 up to 35 / 2 = 17.5.
        Assert.Equal(new[] { 10f, 12.5f, 15f, 17.5f }, setup.GetComponentsInChildren<VehicleController>().Select(c => c.maxSpeedForward));
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void ChosenCarAndColourAreShownInTheGame()
    {
        Play.Start();
        DataManager.Instance.persistentObject.diamonds = 2000;
        // The 2000 diamonds set above pay for BuyColor. CarRight and ColorRight move to the second
        // bus and its second colour, which the garage body then wears.
        Play.Do("click UnlockEverything", "click Career", "click Level_0", "wait 1", "click CarRight", "click ColorRight", "click BuyColor");
        Assert.Equal("Bus2Color2", Any("GarageCar2Body").GetComponent<Renderer>().sharedMaterial.name);
        Play.Do("click Play", "wait 1", "click OK");

        var buses = Play.Find<PlayerCar>("PlayerCars").cars;
        // Of the five buses in the level, only index 1, the one chosen in the garage, is active.
        Assert.Equal(new[] { false, true, false, false, false }, buses.Select(b => b.activeSelf));
        Assert.Equal("Bus2Color2", buses[1].GetComponent<UpgradeLevel>().carMesh[0].sharedMaterial.name);
        Assert.Equal("Skin2", Play.Find<CarSkinContainer>("BusSkins").GetComponentsInChildren<CarSkinElement>().Single().name);
        Assert.Equal("Bus2Color2", Play.Find<Renderer>("Skin2Body").sharedMaterial.name);
        // The chosen bus starts the level with its first backfire switched off.
        Assert.False(buses[1].GetComponent<BackfiresContainer>().backfires[0].activeSelf);
        // The bus is tilted on all three axes. After a short wait its Shadow child must keep only
        // the yaw, within 0.01 degrees of (0, 30, 0).
        buses[1].transform.rotation = Quaternion.Euler(10, 30, 5);
        Play.Do("wait 0.1");
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 30, 0), buses[1].transform.Find("Shadow").rotation) < 0.01f);

        var passenger = Any("Level1Station1Passenger1").GetComponent<SkinnedMeshRenderer>();
        Assert.StartsWith("Passenger", passenger.sharedMesh.name);
        Assert.StartsWith("PassengerColor", passenger.sharedMaterial.name);
        Assert.True(Play.Find<ParticleSystem>("Sparks").enableEmission);

        // PoliceCar1 is switched off by hand. Leaving to the menu and entering the level again
        // must bring it back active.
        Any("PoliceCar1").SetActive(false);
        Play.Do("key Escape", "click Menu", "wait 2", "click Career", "click Level_0", "wait 1", "click Play", "wait 1");
        Assert.True(Any("PoliceCar1").activeSelf);
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void SmallUiPartsAct()
    {
        Play.Start();
        // Cancelling a diamond pack's purchase must not raise the PurchaseFailed panel.
        Play.Do("click MoreGames", "click Store", "click StoreItem_1", "wait 1", "click Cancel");
        // MoreGames is expected to leave an OpenURL line in the log.
        Assert.True(Play.Logged("OpenURL: https://example.com/more-games"));
        Assert.Null(Host.Find("PurchaseFailed"));

        Play.Do("click Close", "click Back", "click Career", "click Level_0", "wait 1", "click ChangeCar");
        // Single requires exactly one active showroom car; one ChangeCar click moves the showroom
        // from the first car to ShowroomCar2.
        Assert.Equal("ShowroomCar2", Play.Find<NextCar>("Showroom").cars.Single(c => c.activeSelf).name);
        Play.Do("click ChangeCar", "click ChangeCar");
        // Two more clicks bring the showroom round to ShowroomCar1.
        Assert.Equal("ShowroomCar1", Play.Find<NextCar>("Showroom").cars.Single(c => c.activeSelf).name);
        Play.Do("click Go to City", "wait 3");
        // Do returns what its last command printed, and "show" prints the current screen.
        Assert.Contains("screen: TitleScreen", Play.Do("show"));

        Play.EnterCareerLevel();
        // The parking timer stays empty until the bus reaches a station.
        Assert.Equal("", Play.Text("ParkingTimer"));
        Play.RollToStation();
        Assert.Equal("Board", Play.Text("BoardLabel"));
        Assert.NotNull(Host.Find("Happy"));
        // Eleven seconds covers boarding, after which the same button reads Close Doors.
        Play.Do("click Board", "wait 11");
        Assert.Equal("Close Doors", Play.Text("BoardLabel"));
        // The doors close and the bus drives off and brakes. The passengers' icon is expected to
        // change from Happy to Neutral.
        Play.Do("click Board", "wait 3", "press Throttle", "wait 6", "release Throttle", "press Brake", "wait 1.5", "release Brake");   // past the light
        Assert.NotNull(Host.Find("Neutral"));
        Assert.Null(Host.Find("Happy"));
        Assert.Equal(0, Host.ExceptionCount);
    }
}
