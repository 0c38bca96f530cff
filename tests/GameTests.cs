/*
 * Plays the game through Game.Command and checks what Game.View prints, along with the scene's
 * objects and the scripts' public fields. The constructor gives each test a fresh prefs file,
 * captures console output in printed and opens the lobby. Count then tallies printed events in
 * that output. The helpers chain common moves: OpenLevel enters sahne1, StartRound also cuts the
 * intro short and waits out the countdown, and PickUp takes on a customer. Calling Game.Open again
 * resets the game for a second phase within one test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

// The engine stand-in holds one scene for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the game as the example joins it: its scenes and its commands.</summary>
public class GameTests
{
    readonly StringWriter printed = new StringWriter();

    public GameTests()
    {
        // The file is deleted first, so no records leak in from an earlier test or run; missing
        // keys read as 0.
        PlayerPrefs.path = Path.Combine(AppContext.BaseDirectory, "test-prefs.txt");
        File.Delete(PlayerPrefs.path);
        // Captured so Count can tally sound names, opened pages and ad messages.
        Console.SetOut(printed);
        Game.Open();
    }

    static string Play(params string[] commands)
    {
        foreach (var command in commands)
            Game.Command(command);
        return Game.View();
    }

    /// <summary>
    /// Occurrences of text: splitting "a b a" on "a" gives three parts, so two.
    /// </summary>
    int Count(string text) => printed.ToString().Split(text).Length - 1;
    static T Script<T>() where T : Component => Engine.Active<T>().First();
    /// <summary>
    /// The same filter as Game.View's map.
    /// </summary>
    static GameObject[] Tagged(string tag) => Engine.objects.Where(o => o.active && o.tag == tag).ToArray();
    static Vector3 Taxi => Game.taxi.transform.position;
    /// <summary>
    /// The same roof test that Game.Run uses to set the taxi's height.
    /// </summary>
    static bool OnRoof => (Game.taxi.transform.rotation * new Vector3(0, 1, 0)).y < 0;

    /// <summary>
    /// Invariant formatting writes a decimal point, matching Command's invariant parsing.
    /// </summary>
    static string Drive(Vector3 to) => Play(Invariant($"drive {to.x} {to.z}"));
    /// <summary>
    /// tap level1 shows the level 1 panel, and a click at the screen's centre hits its Start box.
    /// </summary>
    static void OpenLevel() => Play("tap level1", "click 400 240");

    static void StartRound()
    {
        OpenLevel();
        // The button cuts the intro short, and wait 5 covers the countdown, so the round is
        // running afterwards.
        Play("tap geriSayimButton", "wait 5");
    }

    /// <summary>Comes up beside a waiting customer, clear of its body, and stays until it gets in.</summary>
    static void PickUp()
    {
        var customer = Tagged("musteri").First().transform.position;
        // First along z -40, south of the grid, to 2.5 east of the customer, then north until
        // level with him. Columns are 6 apart, so this line passes 2.5 from his column and 3.5
        // from the next. wait 3.5 lets him get in.
        Play(Invariant($"drive {customer.x + 2.5F} -40"), Invariant($"drive {customer.x + 2.5F} {customer.z}"), "wait 3.5");
    }

    [Fact]
    public void LobbyShowsTheSavedRecords()
    {
        PlayerPrefs.SetFloat("hs1", 12);
        PlayerPrefs.SetFloat("bm1", 99.6F);
        Game.Open();
        var screen = Game.View();
        // 12 prints as 12, 99.6 as 100, and bm2, never saved, as 0.
        Assert.Contains("HS1: 12 |", screen);
        Assert.Contains("BM1: 100 |", screen);
        Assert.Contains("BM2: 0", screen);
    }

    [Fact]
    public void LevelPanelsStartTheirLevelsAndAMissedTapDoesNot()
    {
        Assert.Contains("level 1: Start", Play("tap level1"));
        // A click at 5 5 misses the Start box, so the lobby stays.
        Assert.StartsWith("[lobby]", Play("click 5 5"));
        Assert.StartsWith("[sahne1]", Play("click 400 240"));
        Game.Open();
        Assert.StartsWith("[sahne2]", Play("tap level2", "click 400 240"));
    }

    [Fact]
    public void EscapeClosesTheLevelPanels()
    {
        var screen = Play("tap level2", "escape");
        Assert.Contains("anaButtonlar:", screen);
        Assert.DoesNotContain("level 2: Start", screen);
    }

    [Fact]
    public void LinksOpenTheirPagesAndQuitEndsTheGame()
    {
        Play("tap like", "tap rate", "tap moreGames");
        // like, rate and moreGames each open one page.
        Assert.Equal(3, Count("open page: https://"));
        Play("tap quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void IntroCameraCirclesTheTaxiLookingAtTheGroundUnderIt()
    {
        OpenLevel();
        var camera = GameObject.Find("animasyonCamera").transform;
        Play("wait 3");
        var seen = camera.position;
        Play("wait 1");
        var around = camera.position - Taxi;
        around.y = 0;
        // Radius 5 and height 1.5 as CarCamAround sets them. One second moves the angle 20
        // degrees, a chord of 2 * 5 * sin 10° ≈ 1.74, inside 1 to 2.5.
        Assert.InRange(around.magnitude, 4.5F, 5.5F);
        Assert.InRange(camera.position.y, 1.4F, 1.6F);
        Assert.InRange(Vector3.Distance(seen, camera.position), 1, 2.5F);
        Assert.True(Vector3.Angle(camera.rotation * Vector3.forward, new Vector3(Taxi.x, 0, Taxi.z) - camera.position) < 1);
    }

    [Fact]
    public void CountdownStartsByItselfAfter23SecondsOrAtOnceWithTheButton()
    {
        OpenLevel();
        // Untouched, the intro still runs at 22 seconds and has given way to the countdown's 3 by
        // 24.5.
        Play("wait 22");
        Assert.NotNull(GameObject.Find("animasyonCamera"));
        Assert.Contains("o: 3", Play("wait 2.5"));
        Assert.Null(GameObject.Find("animasyonCamera"));

        Game.Open();
        OpenLevel();
        printed.GetStringBuilder().Clear();
        Play("tap geriSayimButton", "wait 30");
        // Exactly three beeps in the 30 seconds after the button.
        Assert.Equal(3, Count("sound: beep"));
    }

    [Fact]
    public void RoundClockWarnsThenShowsTheResultsWhereEscapeIsIgnored()
    {
        StartRound();
        Assert.Contains("sureYazi: 119 sec", Game.View());
        // With 12.5 left, the warning is up after 1 second (11.5 left) and gone 3 later (8.5
        // left); 10 more seconds end the round.
        Script<geriSayim>().sure = 12.5F;
        Assert.Contains("Son10Saniye:", Play("wait 1"));
        Assert.DoesNotContain("Son10Saniye:", Play("wait 3"));
        var results = Play("wait 10", "escape");
        Assert.Contains("finalObje: Retry MainMenu | finalMoney: 0 | finalMoneyBest: 0", results);
        // Escape on the results screen does not pause.
        Assert.DoesNotContain("PauseButtonlar", results);
    }

    [Fact]
    public void BestMoneyIsSavedOnlyWhenHigher()
    {
        PlayerPrefs.SetFloat("bm1", 50);
        StartRound();
        // Setting money and a nearly spent clock ends the round within the next second with that
        // result.
        musteriAl.money = 40;
        Script<geriSayim>().sure = 0.1F;
        Assert.Contains("finalMoney: 40 | finalMoneyBest: 50", Play("wait 1"));
        Play("tap Retry", "tap geriSayimButton", "wait 5");
        musteriAl.money = 70;
        Script<geriSayim>().sure = 0.1F;
        // The best of 50 stood against 40; now 70 replaces it on screen and in the prefs.
        Assert.Contains("finalMoney: 70 | finalMoneyBest: 70", Play("wait 1"));
        Assert.Equal(70, PlayerPrefs.GetFloat("bm1"));
    }

    [Fact]
    public void EscapePausesAndEscapeAgainResumesAfterACountdown()
    {
        StartRound();
        var left = Script<geriSayim>().sure;
        var paused = Play("escape", "wait 3");
        Assert.Contains("PauseButtonlar: Resume MainMenu", paused);
        Assert.DoesNotContain("OyunButtonlar", paused);
        // Three paused seconds leave the clock unchanged.
        Assert.Equal(left, Script<geriSayim>().sure);
        // Escape again counts down from 3 and reaches go within 3.5 seconds, with timeScale back
        // at 1.
        Assert.Contains("o: 3", Play("escape"));
        Assert.Contains("o: go", Play("wait 3.5"));
        Assert.Equal(1, Time.timeScale);

        Game.Open();
        OpenLevel();
        // Pausing and resuming during the intro also returns timeScale to 1.
        Assert.Contains("timeYazi1", Play("escape", "wait 1", "escape"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RetryRestartsTheLevelAndMainMenuGoesBackToTheLobby()
    {
        StartRound();
        Script<geriSayim>().sure = 0.1F;
        var retried = Play("wait 1", "tap Retry");
        Assert.StartsWith("[sahne1] OyunButtonlar: Pause", retried);
        // Retry reloads the level with the clock back at 120.
        Assert.Equal(120, Script<geriSayim>().sure);
        Play("tap geriSayimButton", "wait 5", "escape");
        Assert.StartsWith("[lobby]", Play("tap MainMenu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AdsAreDroppedAskedForOnceAndShownAtTheEnd()
    {
        StartRound();
        // One banner drop at the start. With sure 6, neither interstitial call has come after 1.5
        // seconds, and after 7.5, past the round's end, each has come once.
        Assert.Equal(1, Count("banner dropped"));
        Script<geriSayim>().sure = 6;
        Play("wait 0.5");
        Assert.Equal(0, Count("interstitial requested"));
        Play("wait 1");
        Assert.Equal(0, Count("interstitial shown"));
        Play("wait 6");
        Assert.Equal(1, Count("interstitial requested"));
        Assert.Equal(1, Count("interstitial shown"));
    }

    [Fact]
    public void FareIsTakenToATargetInItsBandAndPaid()
    {
        StartRound();
        PickUp();
        var fares = Script<musteriAl>();
        var target = Tagged("hedef").Single().transform.position;
        // Each band is (a, b, base pay, pay per second left): the fare's distance lies between b
        // and a, so 10 seconds left in the middle band pay 45 + 10 * 3 = 75.
        var band = new[] { (200, 50, 16, 2), (450, 200, 45, 3), (1500, 450, 67, 4) }.Single(b => b.Item1 == fares.a);
        Assert.Equal(band.Item2, fares.b);
        Assert.True(fares.b < fares.mesafe && fares.mesafe < fares.a);
        // The arrow ok points at the target to within a degree.
        Assert.True(Vector3.Angle(fares.ok.transform.rotation * Vector3.forward, target - fares.ok.transform.position) < 1);
        var clock = fares.time;
        Drive(target);
        Play("wait 2.7");
        var left = fares.time;
        Assert.True(left < clock);
        Play("wait 0.5");
        // left was read 0.5 seconds before payment, so the pay lies between its values for left -
        // 0.5 and left.
        Assert.InRange(musteriAl.money, band.Item3 + (left - 0.5F) * band.Item4, band.Item3 + left * band.Item4);
        Assert.Empty(Tagged("hedef"));
    }

    [Fact]
    public void FareIsLostWhenItsClockRunsOut()
    {
        StartRound();
        PickUp();
        var fares = Script<musteriAl>();
        // With half a second on the fare clock, a second's wait loses the fare: the target and
        // arrow are hidden, there is no passenger and no money.
        fares.time = 0.5F;
        Play("wait 1");
        Assert.Empty(Tagged("hedef"));
        Assert.False(fares.ok.activeSelf);
        Assert.False(musteriAl.musteriAlindi);
        Assert.Equal(0, musteriAl.money);
    }

    [Fact]
    public void DriftingWithAPassengerScaresHimWithOneScream()
    {
        StartRound();
        PickUp();
        var fares = Script<musteriAl>();
        var face = fares.musteriKafa.renderer.material;
        // Sliding 10 sideways without turning is a drift: the scared face kafaTexture[i + 3] and
        // one scream; driving straight afterwards restores face i.
        Play(Invariant($"slide {Taxi.x + 10} {Taxi.z}"));
        Assert.Equal(fares.kafaTexture[fares.i + 3], face.mainTexture);
        Assert.Equal(1, Count("sound: ciglik"));
        Play(Invariant($"drive {Taxi.x} {Taxi.z + 10}"));
        Assert.Equal(fares.kafaTexture[fares.i], face.mainTexture);
    }

    [Fact]
    public void DrivingStraightIsNoDriftAndSlidingSidewaysIs()
    {
        OpenLevel();
        // The diagonal drive leaves the taxi facing 45 degrees off north; sliding north keeps that
        // heading, 45 degrees off the move and more than driftYakala's 30.
        Play(Invariant($"drive {Taxi.x + 10} {Taxi.z + 10}"));
        Assert.False(driftYakala.drift);
        Play(Invariant($"slide {Taxi.x} {Taxi.z + 10}"));
        Assert.True(driftYakala.drift);
    }

    [Fact]
    public void CustomersComeUpToTheMaximumGoWhenOneIsPickedUpAndComeBackAfterTheDropOff()
    {
        StartRound();
        // All eight are counted, but a repeated random pick shows one customer twice, so 1 to 8
        // are visible.
        Assert.Equal(8, Script<musteriControl>().musteriSayisi);
        Assert.InRange(Tagged("musteri").Length, 1, 8);
        PickUp();
        // A pickup hides every waiting customer; a drop-off brings them back.
        Assert.Empty(Tagged("musteri"));
        Drive(Tagged("hedef").Single().transform.position);
        Play("wait 3.5");
        Assert.NotEmpty(Tagged("musteri"));
    }

    [Fact]
    public void RunningOverACustomerLeavesBloodWhereHeStood()
    {
        OpenLevel();
        var customer = Tagged("musteri").First();
        var stood = customer.transform.position;
        Play(Invariant($"drive {stood.x} -40"));
        // Coming from the south along his column and driving on through him hides him and leaves
        // blood exactly where he stood.
        Drive(stood);
        Assert.False(customer.activeSelf);
        Assert.Contains(Engine.objects, o => o.name == "kan(Clone)" && Vector3.Distance(o.transform.position, stood) == 0);
    }

    [Fact]
    public void TaxiOnItsRoofIsRightedAfterFiveSecondsEachTime()
    {
        OpenLevel();
        // Still on the roof after 4 seconds and righted by 6. aracDuzelt sets saniye back to 5
        // when it rights the taxi, so a second flip is still on its roof a second later.
        Play("flip", "wait 4");
        Assert.True(OnRoof);
        Play("wait 2");
        Assert.False(OnRoof);
        Play("flip", "wait 1");
        Assert.True(OnRoof);
    }

    [Fact]
    public void MapMarkerFollowsTheTaxiAndItsHeading()
    {
        OpenLevel();
        Play("drive 30 -60");
        var marker = GameObject.Find("map marker").transform.position;
        // The marker takes the taxi's x and z after a drive.
        Assert.Equal((30F, -3996.617F, -60F), (marker.x, marker.y, marker.z));
        Play("flip");
        // After flip, the marker's heading matches the taxi's to one decimal place.
        Assert.Equal(Game.taxi.transform.eulerAngles.y, GameObject.Find("map marker").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void SkyboxFollowsTheCarCamera()
    {
        StartRound();
        Play("drive 30 -60");
        var camera = GameObject.Find("arabaCamera").transform.position;
        var skybox = GameObject.Find("skybox-mesh").transform.position;
        // The skybox shares the car camera's x and z.
        Assert.Equal((camera.x, camera.z), (skybox.x, skybox.z));
    }

    [Fact]
    public void CornerMarkersSitAtTheBottomCornersInFrontOfTheCamera()
    {
        var left = GameObject.Find("corner 1").transform.position;
        var right = GameObject.Find("corner 2").transform.position;
        var camera = Camera.main.transform.position;
        Assert.True(left.x < 0 && left.y < camera.y);
        // The corners mirror each other about x 0 at one height, 8 in front of the camera at z
        // -10, so at z -2.
        Assert.Equal(-left.x, right.x, 3);
        Assert.Equal(left.y, right.y, 3);
        Assert.Equal(camera.z + 8, right.z, 3);
    }

    [Fact]
    public void PropsSpin()
    {
        var prop = GameObject.Find("prop").transform;
        var before = prop.eulerAngles.y;
        Play("wait 1");
        // 90 degrees a second for one second; adding 360 and taking the remainder covers passing
        // 360.
        Assert.Equal(90, (prop.eulerAngles.y - before + 360) % 360, 1);
    }

}
