/*
 * Drives the game end to end through Program.Start and Program.Run commands on the stub engine,
 * then checks labels, positions and saved scores. Each test begins with Program.Start, whose first
 * frame clears the object list and builds the menu. Input, Time.timeScale, Application.quit and
 * the playerprefs file are static, though, and carry over between tests. The helpers build on each
 * other: Play opens a race, Race also moves the car off the traffic lanes, and Crash steers into
 * the first traffic car.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Find returns only objects active in the hierarchy, and only the first one with that name.
    /// </summary>
    static float Z(string name) => GameObject.Find(name).transform.position.z;

    /// <summary>
    /// Copies share their template's name, so filtering on activeSelf leaves out the inactive
    /// template; the list keeps creation order.
    /// </summary>
    static List<GameObject> Pieces(string name) => Engine.objects.Where(o => o.name == name && o.activeSelf).ToList();

    static void Play()
    {
        Program.Start();
        Program.Run("tap play");
    }

    // Steers out of the traffic lanes, along the barriers at x 6.
    static void Race()
    {
        Play();
        Program.Run("tilt 0.2");
        // With 5.1 after 51 frames below, 50 frames take the car near x 5. Its 2-wide box then
        // overlaps the 0.5-wide barrier at x 6, since 1 * 2 < 2.5, but clears the lane at 2.5,
        // since 2.5 * 2 >= 4.
        Program.Run("wait 1");
        Program.Run("tilt 0");
    }

    // Steers a race that has just opened into the lane of the first traffic car and drives on.
    static GameObject Crash()
    {
        GameObject target = Pieces("trafficCar")[0];
        // At 0.1 a frame for tilt 0.2, a tilt of x/5 held for 10 frames moves the car from x 0 to
        // the target's x.
        Program.Run("tilt " + (target.transform.position.x / 5).ToString(CultureInfo.InvariantCulture));
        Program.Run("wait 0.2");
        Program.Run("tilt 0");
        // 500 frames to catch up with the car ahead.
        Program.Run("wait 10");
        return target;
    }

    [Fact]
    public void MenuAsksForAdsThenPlaysOrQuits()
    {
        StringWriter output = new StringWriter();
        // Captures what the ad stub prints while the menu starts.
        Console.SetOut(output);
        Program.Start();
        Assert.Equal("ad: banner" + Environment.NewLine + "ad: interstitial" + Environment.NewLine, output.ToString());
        Program.Run("key Escape");
        Assert.True(Application.quit);
        // The flag is static and would stop the frames of every later Run, so it is cleared first.
        Application.quit = false;
        Program.Run("tap play");
        Assert.NotNull(GameObject.Find("car"));
    }

    [Fact]
    public void TiltSteersTheCarAsItRunsForward()
    {
        Play();
        Program.Run("tilt 0.2");
        Assert.Equal("SPEED: 40 | DISTANCE: 10m", Program.Run("wait 1.02"));
        GameObject car = GameObject.Find("car");
        Assert.Equal(5.1, car.transform.position.x, 0.01);
        Assert.Equal(2.4, car.GetComponent<AudioSource>().pitch, 0.01);
    }

    [Fact]
    public void SpeedGrowsEachTimeTheDoublingThresholdIsPassed()
    {
        Race();
        carController car = GameObject.Find("car").GetComponent<carController>();
        Program.Run("wait 8.5");
        // Passing 100 takes the speed from 10 to 11 and the threshold to 200; passing 200 then
        // gives 12.1 and 400.
        Assert.Equal((10f, 100f), (car.carSpeed, car.kacMetredeArtacak));
        Program.Run("wait 1");
        Assert.Equal((11f, 200f), (car.carSpeed, car.kacMetredeArtacak));
        Program.Run("wait 9.3");
        Assert.Equal(12.1, car.carSpeed, 0.001);
        Assert.Equal(400, car.kacMetredeArtacak);
    }

    [Fact]
    public void CameraFollowsTheCarZPayiBehindAtItsHeight()
    {
        Race();
        Program.Run("wait 2");
        Vector3 car = GameObject.Find("car").transform.position, camera = GameObject.Find("camera").transform.position;
        Assert.Equal(car.x, camera.x, 0.01);
        Assert.Equal(3, camera.y);
        Assert.Equal(car.z - 5.5, camera.z, 0.3);
    }

    [Fact]
    public void WorldIsLaidAheadAndRemovedOnlyBehindDp()
    {
        Race();
        Program.Run("wait 10");
        float dp = Z("dp"), ahead = Z("generationPoint");
        foreach ((string name, float x, float gap) in new[] { ("road", 0, 10f), ("roadSide", 8, 10f), ("barrier", 6, 10f), ("building", -15, 30f), ("buildingRight", 15, 30f) })
        {
            List<Vector3> pieces = Pieces(name).Select(o => o.transform.position).ToList();
            Assert.All(pieces, p => Assert.Equal(x, p.x));
            Assert.All(pieces.Skip(1).Zip(pieces, (b, a) => b.z - a.z), d => Assert.Equal(gap, d));
            // The oldest piece lies less than one gap ahead of dp, so everything further behind is
            // gone; the newest reaches the generation point.
            Assert.InRange(pieces.First().z, dp - 1, dp + gap);
            Assert.InRange(pieces.Last().z, ahead - 1, ahead + gap);
        }
    }

    [Fact]
    public void TrafficDrivesInLanesTwentyApartAndIsRemovedBehindDp()
    {
        Race();
        Program.Run("wait 30");
        List<GameObject> cars = Pieces("trafficCar");
        Assert.All(cars, c => Assert.Contains(c.transform.position.x, new[] { -2.5f, 0, 2.5f }));
        Assert.All(cars, c => Assert.Equal(5, c.GetComponent<Rigidbody>().velocity.z));
        Assert.All(cars.Skip(1).Zip(cars, (b, a) => b.transform.position.z - a.transform.position.z), d => Assert.Equal(20, d, 0.05));
        Assert.InRange(cars[0].transform.position.z, Z("dp") - 1, Z("dp") + 40);
    }

    [Fact]
    public void HittingTrafficEndsTheRunAndSavesABetterScore()
    {
        PlayerPrefs.SetInt("bestscore", 0);
        Play();
        // Crash returns the car it hit, which must be destroyed by now.
        Assert.DoesNotContain(Crash(), Engine.objects);
        int score = carController.distance;
        // "wait 0" runs no frame and only reads the labels, which now include the game-over menu.
        Assert.Equal($"SPEED: 36 | DISTANCE: {score}m | YOUR SCORE: {score} | BEST SCORE: {score}", Program.Run("wait 0"));
        Assert.Equal(score, PlayerPrefs.GetInt("bestscore"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void BestScoreOutlivesWorseAndEqualRunsAndBarriersEndNothing()
    {
        PlayerPrefs.SetInt("bestscore", 1000);
        Play();
        Crash();
        Assert.EndsWith("BEST SCORE: 1000", Program.Run("wait 0"));
        Assert.Equal(1000, PlayerPrefs.GetInt("bestscore"));
        int score = carController.distance;
        // Seeding the best score with this run's distance lets the next crash, expected at the
        // same distance, show that an equal score is kept.
        PlayerPrefs.SetInt("bestscore", score);
        Program.Run("tap again");
        Crash();
        Assert.EndsWith($"YOUR SCORE: {score} | BEST SCORE: {score}", Program.Run("wait 0"));
        // Race keeps the car overlapping the barrier boxes for 5 more seconds, yet the game must
        // not end.
        Race();
        Program.Run("wait 5");
        Assert.False(gameManager.gameOverBool);
    }

    [Fact]
    public void PauseStopsTimeAndResumeStartsIt()
    {
        Race();
        // The tap runs one frame, after which the pause label is visible.
        Assert.EndsWith("PAUSED", Program.Run("tap pause"));
        float z = Z("car");
        Program.Run("wait 1");
        Assert.Equal(z, Z("car"));
        Assert.DoesNotContain("PAUSED", Program.Run("tap resume"));
        Assert.True(Z("car") > z);
    }

    [Fact]
    public void AfterACrashAgainRestartsAndMenuOrEscapeGoToTheMenu()
    {
        Play();
        Crash();
        // The restart shows speed and distance at 0, with time running again.
        Assert.Equal("SPEED: 0 | DISTANCE: 0m", Program.Run("tap again"));
        Assert.Equal(1, Time.timeScale);
        Crash();
        Program.Run("tap menu");
        Assert.NotNull(GameObject.Find("menuManager"));
        Program.Run("tap play");
        Crash();
        Program.Run("key Escape");
        Assert.NotNull(GameObject.Find("menuManager"));
    }
}
