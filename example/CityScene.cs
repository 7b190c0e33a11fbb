// Scene 1 "MafiaCity", the world half: garage room, levels and stations, player buses, traffic, weather, camera.
// Layout: pack p starts at StartPosition(p+1) = (30p, 0, 0) facing +Z; its 8 career levels chain along +Z
// (level l > 0 starts at the last station of level l-1, as LevelClass does), stations 40 m apart, the first at z = 30.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EVP;

public static partial class Scenes
{
    /// <summary>
    /// Count of buses, garage cars, skins and colour rows; every Arr(Cars, ...) below uses the same
    /// index i, so garageCars[i], buses[i] and skin i all share carColors[i].
    /// </summary>
    const int Cars = 5;
    /// <summary>
    /// prefabs is an inactive holder, so anything parented to it stays inactive. gameContainer and
    /// garageRoom are also switched off at build time; BuildGame hands both to GameHud.
    /// </summary>
    static GameObject prefabs, gameContainer, garageRoom;
    static GameObject[] garageCars, buses;
    static ProcessAllTraffic traffic;
    static WeatherManager weather;
    static VehicleCameraController camCtrl;
    static Transform camTarget;
    /// <summary>
    /// carColors[i] is bus i's row of five colour materials. The same array object is given to the
    /// garage car, the bus's UpgradeLevel and the skin.
    /// </summary>
    static Material[][] carColors;

    /// <summary>
    /// Order matters. carColors must exist before the garage room, buses and skins read it. prefabs
    /// must exist before BuildCarSetup and Blip use it. BuildUi runs last because it reads the
    /// static fields filled by the earlier steps: garageRoom, garageCars, buses, camCtrl,
    /// camTarget, traffic, weather and gameContainer.
    /// </summary>
    static void BuildCity()
    {
        // Panel() appends to this list, so clearing it first keeps a rebuilt scene from also
        // listing the previous build's panels.
        Panels.Clear();
        Obj("EventSystem", null, typeof(EventSystem));
        prefabs = Obj("Prefabs", null);   // prefab assets: inactive holder, instantiated at run time
        prefabs.SetActive(false);
        // Colour for bus i, shade j is (0.25j, 1 - 0.2j, 0.2i). For example, "Bus3Color5" (i = 2,
        // j = 4) gets (1, 0.2, 0.4, 1).
        carColors = Arr(Cars, i => Arr(5, j => Mat("Bus" + (i + 1) + "Color" + (j + 1), new Color(j * 0.25f, 1 - j * 0.2f, i * 0.2f, 1))));
        BuildWeather();
        BuildGarageRoom();
        var cam = Obj("CameraTarget", null);
        camTarget = cam.transform;
        camCtrl = Add<VehicleCameraController>("MainCamera", camTarget);
        // The camera is a child of the target, 5 m up and 10 m behind it.
        camCtrl.transform.localPosition = new Vector3(0, 5, -10);

        gameContainer = Obj("GameContainer", null);
        // Buses, levels, traffic, police, parking and effects are all parented under this object,
        // so all of them start inactive with it.
        gameContainer.SetActive(false);
        var gc = gameContainer.transform;
        BuildBuses(gc);
        BuildLevels(gc);
        BuildTraffic(gc);
        var env = Obj("Environment", null).AddComponent<EnvironmentManager>();
        // The city list holds exactly one zone.
        env.city = new[] { BuildCityZone(gc) };
        var off = Obj("Offroad", gc, new Vector3(17, 0, 200));
        off.tag = "OffroadCollider";
        // The trigger is 8 wide and 480 long, centred at (17, 0, 200), so it covers x 13..21 and z
        // -40..440.
        Box(off, Vector3.zero, new Vector3(8, 10, 480), true);
        var police = Obj("PoliceCars", gc, new Vector3(-40, 0, 0)).AddComponent<PoliceCarContainer>();
        // Two police cars, at local z 10 and 20 inside a container at x = -40.
        for (int i = 1; i <= 2; i++) Obj("PoliceCar" + i, police.transform, new Vector3(0, 0, i * 10)).AddComponent<PoliceCar>();
        // The arrow is parented to the inactive prefab holder, so the ParkingManager gets an
        // inactive template.
        var arrow = Obj("ParkingArrow", prefabs.transform, typeof(MeshRenderer));
        Add<ParkingManager>("ParkingManager", gc).arrowCarPrefab = arrow;
        var fx = Obj("CrashFX", gc, typeof(CFX_AutodestructWhenNoChildren), typeof(CFX_InspectorHelp));
        Obj("Sparks", fx.transform, typeof(ParticleSystem), typeof(CFX_ShurikenThreadFix));
        BuildCarSetup();
        BuildUi();
    }

    static void BuildWeather()
    {
        // Weather and Ground sit at the scene root, not under gameContainer, so they are active
        // from the start.
        weather = Obj("Weather", null).AddComponent<WeatherManager>();
        var ground = Obj("Ground", null);
        weather.environment = Mat("Environment", Color.white);
        weather.folliage = Mat("Folliage", Color.green);
        weather.assets = Mat("Assets", Color.gray);
        // Three ground tiles at z 0, 200 and 400, all using the shared environment material.
        weather.tiles = Arr(3, i => { var t = Obj("Tile" + (i + 1), ground.transform, new Vector3(0, 0, i * 200)); t.AddComponent<MeshRenderer>().sharedMaterial = weather.environment; return t; });
        weather.folliageNormal = Tex("FolliageNormal");
        weather.folliageWinter = Tex("FolliageWinter");
        // Index 0 is the night sky, index 1 the day sky.
        weather.skyboxes = new[] { Mat("NightSky", Color.black), Mat("DaySky", Color.cyan) };
        weather.winter = new Winter { baseWinterEnvironment = Tex("WinterEnvironment"), winterLightmap = Tex("WinterLightmap"), winterAssets = Tex("WinterAssets"), assetsLightmap = Tex("WinterAssetsLightmap") };
        weather.sunny = new Sunny { baseSunnyEnvironment = Tex("SunnyEnvironment"), sunnyLightmap = Tex("SunnyLightmap"), sunnyAssets = Tex("SunnyAssets"), assetsLightmap = Tex("SunnyAssetsLightmap") };
        weather.night = new Night { baseNightEnvironment = Tex("NightEnvironment"), nightLightmap = Tex("NightLightmap"), nightAssets = Tex("NightAssets"), assetsLightmap = Tex("NightAssetsLightmap") };
    }

    // The 3D garage with one preview car per bus (CarProperties colours), and a showroom with NextCar.
    static void BuildGarageRoom()
    {
        // The room sits far from the roads, at (1000, 0, 1000), and starts inactive.
        garageRoom = Obj("GarageRoom", null, new Vector3(1000, 0, 1000));
        garageRoom.SetActive(false);
        garageCars = Arr(Cars, i =>
        {
            var car = Obj("GarageCar" + (i + 1), garageRoom.transform);
            var body = Obj("GarageCar" + (i + 1) + "Body", car.transform, typeof(MeshRenderer));
            var p = car.AddComponent<CarProperties>();
            p.colorMaterial = carColors[i];
            // A single body renderer is the only mesh the colour material is applied to.
            p.carMesh = new Renderer[] { body.GetComponent<MeshRenderer>() };
            return car;
        });
        var show = Obj("Showroom", garageRoom.transform, new Vector3(20, 0, 0)).AddComponent<NextCar>();
        // Three showroom cars 5 m apart, at local x 0, 5 and 10 inside a showroom 20 m along the
        // room's x.
        show.cars = Arr(3, i => Obj("ShowroomCar" + (i + 1), show.transform, new Vector3(i * 5, 0, 0)));
    }

    // One player bus per garage car, all at the first start position; PlayerCar shows the chosen one.
    static void BuildBuses(Transform gc)
    {
        // The buses are children of this object at its origin. Because gc is at the world origin,
        // that is StartPosition1 = (0, 0, 0).
        var pc = Obj("PlayerCars", gc).AddComponent<PlayerCar>();
        buses = Arr(Cars, i =>
        {
            var bus = Obj("Bus" + (i + 1), pc.transform);
            // The "Player" tag is on the bus root itself.
            bus.tag = "Player";
            var rb = bus.AddComponent<Rigidbody>();
            rb.mass = 1000; rb.useGravity = false;
            // A solid body box from 0 to 3 m high and from -5 to 5 m along z.
            Box(bus, new Vector3(0, 1.5f, 0), new Vector3(2.5f, 3, 10), false);
            // Wheel w is on the left when w is even (x -1.1) and at the front when w < 2 (z 3.5).
            // So w = 0 is front-left and w = 3 is rear-right.
            var wheels = Arr(4, w => Obj("Wheel" + (w + 1), bus.transform, new Vector3(w % 2 == 0 ? -1.1f : 1.1f, 0.5f, w < 2 ? 3.5f : -3.5f)).AddComponent<WheelCollider>());
            var vc = bus.AddComponent<VehicleController>();
            // Stats grow with i, and Garage reads them through performanceArray. Top speed runs
            // 12..20, drive force 3000..5000 and ground grip 1.0..1.4 from Bus1 to Bus5.
            vc.maxSpeedForward = 12 + 2 * i; vc.maxSpeedReverse = 4; vc.maxSteerAngle = 35;
            vc.maxDriveForce = 3000 + 500 * i; vc.maxBrakeForce = 6000; vc.tireFriction = 1;
            vc.defaultGroundGrip = 1 + 0.1f * i; vc.defaultGroundDrag = 0;
            // Called after the four WheelColliders exist, so the controller gets the finished
            // array.
            vc.SetWheels(wheels);
            bus.AddComponent<RigidbodyPause>();
            var view = bus.AddComponent<VehicleViewConfig>();
            view.driverView = Obj("DriverView", bus.transform, new Vector3(0, 2.5f, 3.5f)).transform;
            view.frontView = Obj("FrontView", bus.transform, new Vector3(0, 3, 14)).transform;
            // The front view sits 14 m ahead and is turned 180° to face back at the bus.
            view.frontView.localEulerAngles = new Vector3(0, 180, 0);
            view.boardingView = Obj("BoardingView", bus.transform, new Vector3(9, 4, 2)).transform;
            // The boarding view is 9 m to the right, turned 270° to face the bus, and tilted 10°
            // down.
            view.boardingView.localEulerAngles = new Vector3(10, 270, 0);
            // The boarding points are at the front door (z 3). The exit points below are at the
            // rear door (z -2).
            view.boardingPoints = new[] { Obj("BoardPoint1", bus.transform, new Vector3(2, 0, 3)).transform, Obj("BoardPoint2", bus.transform, new Vector3(0, 0.5f, 3)).transform };
            view.deboardingPoints = new[] { Obj("ExitPoint1", bus.transform, new Vector3(2, 0, -2)).transform, Obj("ExitPoint2", bus.transform, new Vector3(5, 0, -2)).transform };
            var bc = bus.AddComponent<BusControls>();
            // Capacity is 30, 35, 40, 45 or 50 by bus.
            bc.capacity = 30 + 5 * i;
            bc.doors = Arr(2, d =>
            {
                var door = Add<DoorStates>(d == 0 ? "FrontDoor" : "RearDoor", bus.transform);
                // Both doors are on the right flank (x 1.25, the body's half-width), the front one
                // at z 3 and the rear one at z -2. Each door's two leaves are 0.5 m either side
                // along z.
                door.transform.localPosition = new Vector3(1.25f, 1, d == 0 ? 3 : -2);
                door.rightDoor = Obj("RightLeaf", door.transform, new Vector3(0, 0, 0.5f)).transform;
                door.leftDoor = Obj("LeftLeaf", door.transform, new Vector3(0, 0, -0.5f)).transform;
                return door;
            });
            var inside = Obj("Inside", bus.transform, new Vector3(0, 0.5f, 0));
            // Ten animated passenger slots inside the bus.
            bc.passengersObjects = Arr(10, k => Obj("BusPassenger" + (k + 1), inside.transform, typeof(Animator)));
            bc.staticPassengers = Obj("SeatedPassengers", bus.transform);
            bc.lights = Obj("HeadLights", bus.transform);
            // Headlights start off; the HUD's Lights button calls ToggleLights.
            bc.lights.SetActive(false);
            bc.rain = Obj("Rain", bus.transform, typeof(ParticleSystem));
            bus.AddComponent<CarCollider>();
            bus.AddComponent<TrafficLightsPlayerCollider>();
            bus.AddComponent<RoadCheck>();
            bus.AddComponent<CarSelfRighting>();
            var body = Obj("Body", bus.transform, typeof(MeshRenderer));
            var up = bus.AddComponent<UpgradeLevel>();
            up.colorMaterial = carColors[i];
            up.carMesh = new Renderer[] { body.GetComponent<MeshRenderer>() };
            Obj("Shadow", bus.transform, typeof(CarShadow));
            var bf = bus.AddComponent<BackfiresContainer>();
            bf.backfires = new[] { Obj("Backfire", bus.transform, new Vector3(0, 0.5f, -5)) };
            return bus;
        });
        // Assigned once the array is filled, so PlayerCar gets all five buses.
        pc.cars = buses;
        // The skins shown from the save (CarSkinContainer keeps the saved car's skin active).
        var skins = Obj("BusSkins", gc, new Vector3(-60, 0, 0)).AddComponent<CarSkinContainer>();
        skins.cars = Arr(Cars, i =>
        {
            var skin = Add<CarSkinElement>("Skin" + (i + 1), skins.transform);
            var body = Obj("Skin" + (i + 1) + "Body", skin.transform, typeof(MeshRenderer));
            var m = skin.gameObject.AddComponent<CarSkinMaterial>();
            // One entry pairs the skin's body with that bus's colour row.
            m.objects = new[] { new CarSkinMaterial.GameObjectMaterial { gameObject = body, materials = carColors[i] } };
            m.spotLight = Obj("Skin" + (i + 1) + "Spot", skin.transform);
            return skin;
        });
    }

    /// <summary>
    /// Filled at the start of BuildLevels, before any Station call. Station reads both fields, so
    /// calling it earlier would leave the props without meshes.
    /// </summary>
    static Mesh[] passengerMeshes;
    static Material[] passengerMats;

    static StationSpot Station(string name, Transform parent, Vector3 pos, int index)
    {
        var go = Obj(name, parent);
        // Set in world space, so pos is where the station ends up whatever its parent's position.
        go.transform.position = pos;
        go.tag = "busStation";
        // A trigger 8 wide and 16 long, centred 2 m up, so it spans ±4 m in x and ±8 m in z around
        // pos.
        Box(go, new Vector3(0, 2, 0), new Vector3(8, 4, 16), true);
        var st = go.AddComponent<StationSpot>();
        st.type = StationSpot.StationSpotType.PickUp;
        st.time = 60;
        // index counts from 0 within one level, not across the whole pack.
        st.spotIndex = index;
        st.focusGameObject = Obj(name + "Focus", go.transform);
        st.disabledGameObject = Obj(name + "Off", go.transform);
        // The sidewalk is 4 m to the side, on the trigger's edge.
        var walk = Obj(name + "Sidewalk", go.transform, new Vector3(4, 0, 0));
        st.passengersObjects = Arr(4, k =>
        {
            var p = Obj(name + "Passenger" + (k + 1), walk.transform, typeof(Animator), typeof(SkinnedMeshRenderer));
            var rp = p.AddComponent<RandomProps>();
            // An empty skin list; only the shared meshes and materials vary.
            rp.skins = new GameObject[0];
            rp.meshes = passengerMeshes;
            p.AddComponent<RandomTexture>().materials = passengerMats;
            return p;
        });
        return st;
    }

    static void BuildLevels(Transform gc)
    {
        passengerMeshes = new[] { new Mesh { name = "PassengerA" }, new Mesh { name = "PassengerB" } };
        // Passenger colours are (0, 0.5, 1), (0.3, 0.5, 0.7) and (0.6, 0.5, 0.4).
        passengerMats = Arr(3, i => Mat("PassengerColor" + (i + 1), new Color(i * 0.3f, 0.5f, 1 - i * 0.3f, 1)));
        var lc = Obj("Levels", gc).AddComponent<LevelContainer>();
        // Start positions are at x = 0, 30, 60 and 90, one per pack.
        lc.startPosition = Arr(4, p => Obj("StartPosition" + (p + 1), lc.transform, new Vector3(30 * p, 0, 0)).transform);
        // 32 slots: 4 packs of 8 levels.
        lc.careerlevels = new LevelClass[32];
        for (int p = 0; p < 4; p++)
        {
            // z is shared by all 8 levels of a pack, so each level's stations carry on from the
            // last one. Starting at -10 puts the pack's first station at z = 30.
            float z = -10;
            for (int l = 0; l < 8; l++)
            {
                // g is the global level index. For example, pack 1, level 2 gives g = 10 and the
                // name "Level11".
                int g = p * 8 + l;
                var lv = Add<LevelClass>("Level" + (g + 1), lc.transform);
                // Station count is 2 + g % 3, and each station adds 40 to z. In pack 0, level 0
                // gets z 30 and 70, level 1 gets 110, 150 and 190, and level 2 gets 230..350. The
                // eight levels of pack 0 hold 23 stations in all, ending at z = 910.
                lv.busStations = Arr(2 + g % 3, j => { z += 40; return Station("Level" + (g + 1) + "Station" + (j + 1), lv.transform, new Vector3(30 * p, 0, z), j); });
                lc.careerlevels[g] = lv;
            }
        }
        var arcade = Add<LevelClass>("ArcadeLevel", lc.transform);
        arcade.gameObject.AddComponent<ArcadeStations>();
        arcade.busStations = Arr(4, k =>
        {
            // Arcade station k sits at (30k, 0, 30), the same spot as the first career station of
            // pack k.
            var st = Station("ArcadeStation" + (k + 1), arcade.transform, new Vector3(30 * k, 0, 30), k);
            // The spot index is kept twice, once in StationSpot and once in its own SpotIndex
            // component.
            st.gameObject.AddComponent<SpotIndex>().spotIndex = k;
            return st;
        });
        lc.arcadeLevel = arcade;
    }

    // Three cars on one loop beside pack 0's road (x = 8 going +Z, x = -8 coming back), and a light across both at z = 50.
    static void BuildTraffic(Transform gc)
    {
        traffic = Obj("Traffic", gc).AddComponent<ProcessAllTraffic>();
        var path = Obj("TrafficPath", gc);
        // Six points form a loop: up x = 8 from z -20 to 420, across, then back down x = -8.
        var pts = new[] { new Vector3(8, 0, -20), new Vector3(8, 0, 200), new Vector3(8, 0, 420), new Vector3(-8, 0, 420), new Vector3(-8, 0, 200), new Vector3(-8, 0, -20) };
        var wps = Arr(pts.Length, i => Obj("Waypoint" + (i + 1), path.transform, pts[i]).transform);
        for (int c = 0; c < 3; c++)
        {
            var car = Obj("TrafficCar" + (c + 1), traffic.transform);
            car.tag = "carProp";
            var rb = car.AddComponent<Rigidbody>();
            // Kinematic and without gravity, so the car moves only where splineMove places it.
            rb.isKinematic = true; rb.useGravity = false;
            Box(car, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4.5f), false);
            var sm = car.AddComponent<SWS.splineMove>();
            sm.speed = 8;
            // Each car's list is the loop rotated by 2c, keeping the order. All cars run the same
            // way round but start apart: car 0 at (8, 0, -20), car 1 at (8, 0, 420) and car 2 at
            // (-8, 0, 200).
            sm.waypoints = Arr(wps.Length, i => wps[(i + 2 * c) % wps.Length]);
            // The car is placed on its first waypoint. The path's parent is at the origin, so
            // world and local positions agree.
            car.transform.position = sm.waypoints[0].position;
            car.AddComponent<TrafficCarCollider>();
            var sensor = Obj("TrafficCar" + (c + 1) + "Sensor", car.transform, new Vector3(0, 0, 4));
            // The sensor trigger covers 2.5..5.5 m ahead, just past the body's front at 2.25 m.
            Box(sensor, new Vector3(0, 1, 0), new Vector3(2, 2, 3), true);
            sensor.AddComponent<TrafficCollider>();
        }
        var light = Obj("TrafficLight", gc, new Vector3(0, 0, 50));
        // A 20 m wide trigger (x -10..10) spanning both traffic lanes and the road at x = 0.
        Box(light, new Vector3(0, 2, 0), new Vector3(20, 4, 2), true);
        var tl = light.AddComponent<TrafficSystemTrafficLight>();
        tl.greenTime = 10; tl.yellowTime = 3; tl.redTime = 10;
    }

    // A zone over pack 0's streets whose building colliders are on only while the player is inside.
    static GameObject BuildCityZone(Transform gc)
    {
        var zone = Obj("CityZone", gc, new Vector3(0, 0, 200));
        // The trigger covers x -20..20 and z -40..440 around pack 0's road.
        Box(zone, Vector3.zero, new Vector3(40, 20, 480), true);
        var acc = zone.AddComponent<ActivateCityCollider>();
        acc.cityColliders = Arr(2, i =>
        {
            // Two solid buildings at x = -15, world z 100 and 300 (local -100 and 100 from the
            // zone's z = 200).
            var b = Obj("Building" + (i + 1), zone.transform, new Vector3(-15, 0, -100 + 200 * i));
            Box(b, new Vector3(0, 5, 0), new Vector3(6, 10, 20), false);
            return b;
        });
        return zone;
    }

    // The car setup editor tool object and the CarResources asset it loads (template car kept in the prefab holder).
    static void BuildCarSetup()
    {
        // The template is under the inactive prefab holder, so it never runs in the scene itself.
        var t = Obj("CarTemplate", prefabs.transform);
        t.AddComponent<VehicleController>();
        var rig = t.AddComponent<RiggCar>();
        rig.collidersList = new List<WheelCollider>();
        // The four template wheels are children of the template; collidersList itself starts
        // empty.
        for (int w = 0; w < 4; w++) Obj("TemplateWheel" + (w + 1), t.transform).AddComponent<WheelCollider>();
        var res = ScriptableObject.CreateInstance<LoadCarResourcesAsset>();
        res.name = "CarResources";
        res.templateCar = t;
        res.carName = "Car";
        res.numberOfCars = 4;
        // Min/max ranges for the "speed" cars. truckValues below trade lower speed for more drive
        // force, friction and grip.
        res.speedValues = new LoadCarResourcesAsset.CarValues { minSpeed = 20, maxSpeed = 40, minSteerAngle = 25, maxSteerAngle = 40, minDriveForce = 3000, maxDriveForce = 6000, minSpeedReverse = 4, maxSpeedReverse = 8, minTireFriction = 0.8f, maxTireFriction = 1.2f, minGrip = 0.8f, maxGrip = 1.2f };
        res.truckValues = new LoadCarResourcesAsset.CarValues { minSpeed = 10, maxSpeed = 20, minSteerAngle = 20, maxSteerAngle = 30, minDriveForce = 5000, maxDriveForce = 9000, minSpeedReverse = 3, maxSpeedReverse = 5, minTireFriction = 1, maxTireFriction = 1.5f, minGrip = 1, maxGrip = 1.5f };
        // The asset name matches the key it is registered under.
        Host.RegisterAsset("CarResources", res);
        Obj("CarSetup", null).AddComponent<SetAllCars>();
    }
}
