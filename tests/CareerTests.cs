/*
 * Plays scripted career sessions end to end and checks what the player sees and what gets saved.
 * Each test begins with Play.Start, usually followed by Play.EnterCareerLevel. It then feeds input
 * strings such as "press Throttle" and "wait 3" to Play.Do, reads labels through Play.Text and
 * looks up objects through Host.Find. Money is checked two ways: as the level total parsed from
 * the LevelMoney label, and as the saved diamond count, which starts at 0 in these runs.
 * DriveToNextStationAndOpenDoors is the step CompleteLevel repeats, and most tests finish by
 * requiring Host.ExceptionCount to be 0.
 */
using UnityEngine;
using Xunit;

// Driving, career stations, level complete, penalties and losing, pause, and the rules they rest on.
public class CareerTests
{
    static GameObject Bus => Host.Find("Bus1");
    static int Diamonds => DataManager.Instance.persistentObject.diamonds;
    /// <summary>
    /// Takes the first space-separated token of the LevelMoney label, so "-75 $" gives -75 and "0
    /// $" gives 0.
    /// </summary>
    static int Money => int.Parse(Play.Text("LevelMoney").Split(' ')[0]);

    // Rolls slowly on to the next station and boards there; the doors are left open, everyone walked.
    static void DriveToNextStationAndOpenDoors()
    {
        Play.RollToStation();
        // This click opens the doors at the station just reached; callers click Board again to
        // close them and pull away.
        Play.Do("click Board");
        Play.WaitFor("Board");
        // The label switching to Close Doors shows the doors are open, which is the state callers
        // expect on return.
        Assert.Equal("Close Doors", Play.Text("BoardLabel"));
    }

    // Hard brakes at speed, -50 each, until the level total reaches -400 and the level is lost.
    static void BrakeHardUntilLost()
    {
        // At -50 a round, reaching -400 takes 8 rounds. The loop stops as soon as FailPanel
        // exists, and it gives up after 20 rounds, leaving the assertion below to report the
        // failure.
        for (int i = 0; i < 20 && Host.Find("FailPanel") == null; i++)
            Play.Do("press Throttle", "wait 3", "release Throttle", "press Brake", "wait 1.4", "release Brake", "wait 1");
        Assert.Contains("panels: FailPanel", Play.Do("show"));
    }

    static void CompleteLevel()
    {
        // Each pass boards at one station, closes the doors and waits 2.5 s to leave. Unlike
        // BrakeHardUntilLost, there is no cap on the number of rounds.
        while (Host.Find("CompletePanel") == null)
        {
            DriveToNextStationAndOpenDoors();
            Play.Do("click Board", "wait 2.5");
        }
    }

    [Fact]
    public void ButtonsAndKeysDriveAndSteerTheBusAndHardBrakingCosts50()
    {
        Play.Start();
        Play.EnterCareerLevel();
        Assert.Equal("0.0 KM/h", Play.Text("Speed"));
        Play.Do("press Throttle", "wait 3", "release Throttle");
        // Strips the KM/h unit so the number parses, e.g. "23.4 KM/h" gives 23.4.
        Assert.True(float.Parse(Play.Text("Speed").Replace("KM/h", "")) > 20);

        Play.Do("press Brake", "wait 1.5", "release Brake");
        Assert.Equal("-50 Brake too hard", Play.Text("StatusReward"));
        // The penalty lands in the saved diamonds at once, not only at level end, so one hard
        // brake from 0 leaves -50.
        Assert.Equal(-50, Diamonds);
        Play.Do("wait 0.5");
        Assert.Null(Host.Find("Board"));   // stopped inside the first station, 10 m short of its spot

        Play.Do("press Left", "axis Vertical 1", "wait 1", "axis Vertical 0", "release Left");
        Assert.NotEqual("0.0 KM/h", Play.Text("Speed"));
        // DeltaAngle maps the heading into -180..180, so a left turn to, say, 330 degrees reads as
        // -30 and falls in range.
        Assert.InRange(Mathf.DeltaAngle(0, Bus.transform.eulerAngles.y), -90f, -5f);

        Play.Do("press Throttle", "wait 3", "release Throttle", "press Space", "wait 2", "release Space");
        Assert.Equal("0.0 KM/h", Play.Text("Speed"));   // the held handbrake stopped it
        int money = Diamonds;
        // Holding Brake from a standstill backs the bus up; the unchanged diamond count shows
        // reversing is not charged as hard braking.
        Play.Do("press Brake", "wait 4", "release Brake");   // reverses from a stop: no charge
        Assert.True(Bus.GetComponent<EVP.VehicleController>().speed < 0);
        Assert.Equal(money, Diamonds);
        var lights = Bus.GetComponent<BusControls>().lights;
        Play.Do("click Lights");
        Assert.True(lights.activeSelf);
        Play.Do("click Lights");
        Assert.False(lights.activeSelf);
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void BoardingAtEachStationCarriesPassengersAndTheLastCompletesTheLevel()
    {
        Play.Start();
        Play.EnterCareerLevel();
        var bus = Bus.GetComponent<BusControls>();
        DriveToNextStationAndOpenDoors();
        int aboard = bus.boardedPassengers;
        // The first station yields between 10 and 14 passengers; the test reads the exact count
        // rather than fixing it.
        Assert.InRange(aboard, 10, 14);
        string parkedAt = Play.Text("Time");
        Play.Do("wait 1");
        Assert.Equal(parkedAt, Play.Text("Time"));   // the clock stops while parked
        Assert.Null(Host.Find("Level1Station1Passenger1"));   // walked in
        Assert.Null(Host.Find("Throttle"));

        // Closing the doors carries the passengers, and the Passengers label shows them out of 30.
        Play.Do("click Board", "wait 2.5");
        Assert.Equal(aboard + "/30", Play.Text("Passengers"));
        Assert.Equal("00:59", Play.Text("Time"));
        // The next station's focus object and the driving buttons come back once the bus leaves.
        Assert.NotNull(Host.Find("Level1Station2Focus"));
        Assert.NotNull(Host.Find("Throttle"));

        DriveToNextStationAndOpenDoors();
        // At the last station the boarded counter is already back to 0 when the doors open, before
        // the payout on closing.
        Assert.Equal(0, bus.boardedPassengers);
        int before = Diamonds;
        Play.Do("click Board", "wait 1");
        // Pays 25 per passenger carried plus 200 for the level, e.g. 12 passengers give 12 * 25 +
        // 200 = 500.
        Assert.Equal(before + 25 * aboard + 200, Diamonds);
        Assert.NotNull(Host.Find("CompletePanel"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextAndEveryThirdAsksForARating()
    {
        Play.Start();
        Play.EnterCareerLevel();
        CompleteLevel();
        var saved = DataManager.Instance.persistentObject;
        // The flags are 0-based: finishing level 0 unlocks index 1 and marks only index 0
        // completed.
        Assert.True(saved.unlockLevels[1] && saved.levelsCompleted[0] && !saved.levelsCompleted[1]);
        // Diamonds started this run at 0, so the whole saved count equals this level's winnings.
        Assert.Equal("You won " + Diamonds + " $", Play.Text("WinReward"));   // all earned in this level
        Assert.Null(NativePopups.Open);

        Play.Do("click Next", "wait 3");
        Assert.Contains("screen: GarageScreen", Play.Do("show"));
        Play.Do("click Play", "wait 2");
        Assert.Null(Host.Find("TutorialPanel"));   // only on the first game
        // Precision 1 compares to one decimal place, so the bus must start within about 0.05 of z
        // = 70.
        Assert.Equal(70f, Bus.transform.position.z, 1);   // at level 1's last station
        CompleteLevel();
        Play.Do("click Next", "wait 3", "click Play", "wait 2");
        CompleteLevel();
        // The third completion in this run opens the rating popup, whereas after the first one
        // NativePopups.Open was still null.
        Assert.Equal("Like this game?", NativePopups.Open);
        Play.Do("answer RATED");
        Assert.True(saved.hasRatedApp && Play.Logged("RateThisApp Response=rated"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void AtMinus400TheLevelIsLostAndContinueOrRestartPlaysOn()
    {
        Play.Start();
        Play.EnterCareerLevel();
        BrakeHardUntilLost();
        Assert.Equal(-400, Diamonds);

        // Continue plays a video and clears the level money to 0 $, so losing again takes another
        // full -400.
        Play.Do("click Continue", "wait 1");
        Assert.True(Play.Logged("video"));
        Assert.Equal("0 $", Play.Text("LevelMoney"));
        BrakeHardUntilLost();

        Play.Do("click Restart", "wait 3");
        Assert.Equal("0 $", Play.Text("LevelMoney"));
        // After Restart and a 3 s wait the clock shows 00:57, i.e. 60 s less the time waited.
        Assert.Equal("00:57", Play.Text("Time"));
        // Menu is reached through the pause panel and leads back to the title screen.
        Play.Do("click Pause", "click Menu", "wait 3");
        Assert.Contains("screen: TitleScreen", Play.Do("show"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    [Fact]
    public void EscapePausesTheClockAndEscapeOrResumeGoesBack()
    {
        Play.Start();
        Play.EnterCareerLevel();
        Play.Do("wait 2.5");
        string time = Play.Text("Time");
        Play.Do("key Escape");
        Assert.Contains("panels: PausePanel", Play.Do("show"));
        // Three seconds pass while paused, and the clock label must not move across them.
        Play.Do("wait 3", "key Escape");
        Assert.Contains("panels: HudPanel", Play.Do("show"));
        Assert.Equal(time, Play.Text("Time"));
        Play.Do("click Pause", "wait 3", "click Resume", "wait 1.5");
        Assert.NotEqual(time, Play.Text("Time"));
        Assert.Equal(0, Host.ExceptionCount);
    }

    // Rules: station rewards and penalties.

    [Fact]
    public void CrashesOver2MsAndRedLightsCostMoneyInCareer()
    {
        Play.Start();
        Play.EnterCareerLevel();
        // Puts the bus 15 units past TrafficCar1 on z, turned 180 degrees, so driving forward
        // meets the car.
        Play.PlaceBus(8, Host.Find("TrafficCar1").transform.position.z + 15, 180);   // head-on in its lane
        Play.Do("press Throttle", "wait 3", "release Throttle");
        Assert.Equal("-50 Crashed", Play.Text("StatusReward"));
        Assert.Equal(-50, Money);

        Play.Do("wait 4");
        var light = Play.Find<TrafficSystemTrafficLight>("TrafficLight");
        // Forcing RED with a redTime of 100 keeps the light red for the whole drive past it,
        // whatever its own cycle was.
        light.m_status = TrafficSystemTrafficLight.Status.RED;
        light.redTime = 100;
        Play.PlaceBus(0, 40, 0);
        Play.Do("press Throttle", "wait 2", "release Throttle");
        Assert.Equal("-25 Passed on Red", Play.Text("StatusReward"));
        // -50 for the crash plus -25 for the red light gives -75, both in the level money and in
        // the diamonds.
        Assert.Equal(-75, Money);
        Assert.Equal(-75, Diamonds);
    }

    // Rules: the career clock.

    [Fact]
    public void CareerClockRunsOnlyInPlayAndRunningOutCosts50Once()
    {
        Play.Start();
        Play.Do("click Career", "click Level_0", "wait 1", "click Play", "wait 5");   // tutorial open: Init
        // Dismissing the tutorial starts the clock; half a second later it reads 00:59.
        Play.Do("click OK", "wait 0.5");
        Assert.Equal("00:59", Play.Text("Time"));
        Play.Do("wait 60");
        Assert.Equal("00:00", Play.Text("Time"));
        Assert.EndsWith("Ran out of Time", Play.Text("StatusReward"));
        // Five more seconds at 00:00 still leave -50, so the time-out penalty is charged once, not
        // repeatedly.
        Play.Do("wait 5");
        Assert.Equal(-50, Money);
        Assert.Equal(-50, Diamonds);
    }
}
