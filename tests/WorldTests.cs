/*
 * Plays career and arcade levels and checks the world systems around the bus: station focus and
 * leaver pay, traffic-light rewards, traffic cars that yield, fall and reset, city zone buildings,
 * camera modes, the minimap, and weather. The helpers look objects up by name in Host.AllObjects,
 * which also returns objects that are switched off, as the Focused checks rely on. Most steps
 * drive the bus with timed press and release commands, so where it ends up depends on those
 * timings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    static GameObject Obj(string name) { return Host.AllObjects.First(o => o.name == name); }
    static Vector3 At(string name) { return Obj(name).transform.position; }
    /// <summary>
    /// Two positions count as equal when they are less than 0.01 units apart.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }
    static int Diamonds => DataManager.Instance.persistentObject.diamonds;
    /// <summary>
    /// A station's focus marker is the object named after the station with "Focus" added.
    /// </summary>
    static bool Focused(string station) { return Obj(station + "Focus").activeSelf; }
    /// <summary>
    /// Counts direct children of Minimap that carry a MapBlip, one per station plus one for the
    /// player: level 1 gives 3 and level 2 gives 4.
    /// </summary>
    static int Blips() { return Host.AllObjects.Count(o => o.transform.parent == Obj("Minimap").transform && o.GetComponent<MapBlip>() != null); }
    /// <summary>
    /// Board, wait 11 seconds for boarding, close the doors, then wait 3 seconds before the next
    /// step.
    /// </summary>
    static readonly string[] BoardAndClose = { "click Board", "wait 11", "click Board", "wait 3" };

    [Fact]
    public void ArcadeFocusesEveryStationPaysFiftyALeaverAndEndsAfter180s()
    {
        Play.Start();
        // Arcade mode is switched on in the save before the Arcade button is clicked.
        DataManager.Instance.persistentObject.arcadeMode = true;
        Play.Do("click Arcade", "click Urban", "wait 1", "click Play", "wait 1", "click OK");
        Assert.All(new[] { 1, 2, 3, 4 }, k => Assert.True(Focused("ArcadeStation" + k)));
        Play.RollToStation();
        Play.Do(BoardAndClose);
        Assert.Contains(Diamonds, new[] { 350, 400 });   // 7 or 8 leavers at 50
        // Serving station 2 removes its focus, while stations 1 and 3 stay focused.
        Assert.False(Focused("ArcadeStation2"));
        Assert.True(Focused("ArcadeStation1") && Focused("ArcadeStation3"));
        string time = Play.Text("Time");
        // Time is read before a 5-second pause and again after it.
        Play.Do("key Escape", "wait 5", "key Escape");
        Assert.Equal(time, Play.Text("Time"));   // the clock stops while paused
        var light = Obj("TrafficLight").GetComponent<TrafficSystemTrafficLight>();
        // The light is forced red with a 100-second red time, so it is still red when the bus is
        // placed at (0, 40) facing 0 and driven through it.
        light.m_status = TrafficSystemTrafficLight.Status.RED;
        light.redTime = 100;
        Play.PlaceBus(0, 40, 0);
        Play.Do("press Throttle", "wait 2", "release Throttle");
        Assert.Equal("-25 Passed on Red", Play.Text("StatusReward"));
        // After 180 more seconds the arcade round ends, and the result shows the diamond total at
        // that moment.
        Play.Do("wait 180");
        Assert.Equal("You won " + Diamonds + " coins", Play.Text("ArcadeResult"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void TrafficStopsAtRedGoesOnGreenAndTheBusEarnsOnGreenOnce()
    {
        Play.Start();
        Play.EnterCareerLevel();
        Play.Do("press Throttle", "wait 5", "release Throttle", "press Brake", "wait 2", "release Brake");   // stands in the light
        // Crossing on green pays 25 once: the total goes from 0 to 25.
        Assert.Equal("+25 Passed on Green", Play.Text("StatusReward"));
        Assert.Equal(25, Diamonds);
        var light = Obj("TrafficLight").GetComponent<TrafficSystemTrafficLight>();
        Vector3 held = At("TrafficCar3");   // runs until it stops
        // Polls every 0.5 s for at most 80 steps (40 s). Arguments are evaluated left to right, so
        // Near compares the old held value with the new position, and held is updated afterwards.
        for (int i = 0; i < 80; i++) { Play.Do("wait 0.5"); if (Near(held, held = At("TrafficCar3"))) break; }
        Assert.Equal(TrafficSystemTrafficLight.Status.RED, light.m_status);
        // The bus still stands in the light when the light changes to red, yet the total stays at
        // 25.
        Assert.Equal(25, Diamonds);   // the bus standing in the light is not charged at the change
        // The car must stop with z between 40 and 60 (50 ± 10).
        Assert.Equal(50f, held.z, 10f);
        while (light.m_status != TrafficSystemTrafficLight.Status.GREEN) Play.Do("wait 0.5");
        Play.Do("wait 1");
        Assert.NotEqual(held, At("TrafficCar3"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void TrafficCarStopsForTheBusResumesAndAHitCarFallsAndReturns()
    {
        Play.Start();
        Play.EnterCareerLevel();
        var bus = Obj("Bus1").transform;
        var car = Obj("TrafficCar1");
        // The bus is placed at (8, 0, 0) in front of TrafficCar1. The car must stop and stay put
        // for a further second.
        bus.position = new Vector3(8, 0, 0);
        Play.Do("wait 3");
        Vector3 stopped = car.transform.position;
        Play.Do("wait 1");
        Assert.True(Near(stopped, car.transform.position));
        // Once the bus moves away, the car must carry on to a greater z.
        bus.position = Vector3.zero;
        Play.Do("wait 1");
        Assert.True(car.transform.position.z > stopped.z);

        // Putting the bus on the car makes the car's body non-kinematic with gravity on, so it
        // falls.
        bus.position = car.transform.position;
        Play.Do("wait 0.1");
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(car.GetComponent<Rigidbody>().useGravity);
        Play.Do("wait 4");
        // Four seconds later the car must be at (8, 0, −20).
        Assert.True(Near(new Vector3(8, 0, -20), car.transform.position));
        Play.Do("click Pause", "click Restart", "wait 1");
        // Restarting the level gives the car back a kinematic body, active and ahead of z = −20.
        Assert.True(car.activeSelf && car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(car.transform.position.z > -20);
    }

    [Fact]
    public void CityZoneCollidersAreOnOnlyWhileThePlayerIsInsideAndResetAtLevelStart()
    {
        Play.Start();
        Play.EnterCareerLevel();
        var building = Obj("Building1");
        Assert.False(building.activeSelf);   // reset at level start (after the tutorial)
        Play.Do("press Brake", "wait 13", "release Brake");   // reverses out of the zone
        Assert.False(building.activeSelf);
        Play.Do("press Throttle", "wait 5", "release Throttle");   // back in
        Assert.True(building.activeSelf);
        // Restarting the level switches the building's colliders off again.
        Play.Do("click Pause", "click Restart", "wait 1");
        Assert.False(building.activeSelf);
    }

    [Fact]
    public void CamerasCycleTurnAndBoardAndTheMapKeepsOneBlipPerStationAndPlayer()
    {
        Play.Start();
        Play.EnterCareerLevel();
        var cam = Play.Find<EVP.VehicleCameraController>("MainCamera");
        // ChangeCamera cycles from the driver view to the front view and then to smooth follow.
        Play.Do("click ChangeCamera");
        Assert.True(Near(At("DriverView"), cam.transform.position));
        Play.Do("click ChangeCamera");
        Assert.True(Near(At("FrontView"), cam.transform.position));
        Play.Do("click ChangeCamera");
        Assert.Equal(EVP.VehicleCameraController.Mode.SmoothFollow, cam.mode);
        float yaw = Obj("CameraTarget").transform.eulerAngles.y;
        // Dragging 100 pixels across the camera area must turn the camera target's yaw by more
        // than 5 degrees.
        Play.Do("drag CameraArea 100 0", "wait 0.5");
        Assert.True(Obj("CameraTarget").transform.eulerAngles.y > yaw + 5);
        Assert.Equal(3, Blips());
        Play.RollToStation();
        // The parking arrow hides while the bus stands at a station and shows again once the doors
        // have closed.
        Assert.False(Obj("ParkingArrow(Clone)").activeSelf);
        Play.Do("click Board", "wait 0.5");
        // While the passengers board, the camera is expected to sit at BoardingView.
        Assert.True(Near(At("BoardingView"), cam.transform.position));
        Play.Do("wait 11", "click Board", "wait 3");
        Assert.True(Obj("ParkingArrow(Clone)").activeSelf);
        // The station blip's height is ten times the distance along z to 30; with the bus at z =
        // 20, the blip's y is (30 − 20) × 10 = 100, within 1.
        Assert.Equal((30 - At("Bus1").z) * 10, Host.AllObjects.First(o => o.name == "StationBlip(Clone)").transform.localPosition.y, 1);
        Play.Do("click Pause", "click Restart", "wait 1");
        // Restarting the level restores one blip for each of the two stations plus one for the
        // player.
        Assert.Equal(3, Blips());
        Play.RollToStation();
        Play.Do(BoardAndClose);
        Play.RollToStation();
        Play.Do(BoardAndClose);
        // Serving both stations finishes level 1, and Next leads into level 2.
        Play.Do("click Next", "wait 2", "click Play", "wait 1");
        Assert.Equal(4, Blips());   // level 2: three stations and the player
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void WeatherButtonsSetSkyFogAndTexturesAndRainShowsOnTheBus()
    {
        Play.Start();
        Play.EnterCareerLevel();
        var w = WeatherManager.Instance;
        // Fog is switched on from the start but with density 0, so it cannot be seen until the Fog
        // button is pressed.
        Assert.True(RenderSettings.fog);
        Assert.Equal(0f, RenderSettings.fogDensity);
        Assert.Equal("SunnyEnvironment", w.environment.GetTexture("_MainTex").name);
        // Night swaps the skybox, the fog colour and the lightmaps of both the environment and the
        // assets.
        Play.Do("click Pause", "click Night");
        Assert.Equal("NightSky", RenderSettings.skybox.name);
        Assert.Equal(w.nightFog, RenderSettings.fogColor);
        Assert.Equal("NightLightmap", w.environment.GetTexture("_LightMap").name);
        Assert.Equal("NightAssetsLightmap", w.assets.GetTexture("_LightMap").name);
        Play.Do("click Winter");
        Assert.Equal("FolliageWinter", w.folliage.GetTexture("_MainTex").name);
        Play.Do("click Fog");
        Assert.Equal(0.03f, RenderSettings.fogDensity);
        // Day and Spring restore the sunny ambient colour and textures and also clear the fog
        // density set by Fog.
        Play.Do("click Day", "click Spring");
        Assert.Equal(w.sunnyColor, RenderSettings.ambientSkyColor);
        Assert.Equal("SunnyAssetsLightmap", w.assets.GetTexture("_LightMap").name);
        Assert.Equal("SunnyAssets", w.assets.GetTexture("_MainTex").name);
        Assert.Equal(0f, RenderSettings.fogDensity);
        // Rainy is chosen in a career level, and the rain must still show in an arcade level
        // entered afterwards.
        Play.Do("click Rainy", "click Menu", "wait 2");
        DataManager.Instance.persistentObject.arcadeMode = true;
        Play.Do("click Arcade", "click Downtown", "wait 1", "click Play", "wait 1");
        Assert.True(Obj("Rain").activeInHierarchy);
    }
}
