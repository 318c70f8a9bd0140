/*
 * Checks the game's scripts one job at a time: frames are played with Run, contacts go in through
 * Engine.Touch, taps through Engine.Tap and renders through Engine.Render, and the tests assert
 * positions, angles, fade alphas, sounds, the saved timeStr and returned levels. The constructor
 * clears the engine and resets timeStr before every test, but AdNetworkClient.created lives for
 * the process, so ad tests count from a snapshot. Scripts wake only in the first frame after they
 * are made, so most tests play one frame before their first contact or tap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the objects one job's scripts use, named as the scripts look them up, and
/// plays frames through the engine's loop at 60 frames a second.
/// </summary>
public class JobTests
{
    const float Frame = 1 / 60f;

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test and empties the
    /// engine's static lists and zeroes timeStr, which would otherwise carry over.
    /// </summary>
    public JobTests()
    {
        Engine.Clear();
        PlayerPrefs.SetFloat("timeStr", 0);
    }

    /// <summary>
    /// Plays frames for the given time, with a for-every-frame contact between a and b when given,
    /// and returns the level a script loaded.
    /// </summary>
    static string Run(float seconds, GameObject a = null, GameObject b = null)
    {
        string level = null;
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            if (a != null)
            {
                Engine.Touch("OnTriggerStay", a, b);
            }
            // A frame returns a level only once, after which the scene is empty and later frames
            // give null, so ?? keeps the loaded name; unlike Program.Play, Run plays out the
            // remaining frames.
            level = Engine.Frame(Frame) ?? level;
        }
        return level;
    }

    static GameObject Put(string name, float x, float y, float z, params Type[] components)
    {
        GameObject o = new GameObject(name, components);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    /// <summary>
    /// The player as Program builds it, but named Body and without camera scripts or effects; the
    /// hit test adds cameraLeftcoll itself.
    /// </summary>
    static Body Player()
    {
        Body body = Put("Body", 0, 4, 0, typeof(Rigidbody), typeof(AudioSource), typeof(Collider), typeof(Body)).GetComponent<Body>();
        body.CamL = Put("Camera_left", -0.03f, 4, -0.1f, typeof(Collider), typeof(AudioSource));
        body.CamR = Put("CamR", 0.03f, 4, -0.1f);
        body.potalloadingOBJ = new GameObject("potalloading", typeof(Renderer));
        body.EndObj = new GameObject("EndObj", typeof(Renderer));
        body.Sound_huh = new GameObject("Sound_huh", typeof(AudioSource));
        body.walk = new AudioClip();
        return body;
    }

    static float Alpha(GameObject o) { return o.renderer.material.color.a; }

    [Fact]
    public void LobbyPortalSpinsFadesAndLoadsLevel01()
    {
        Body body = Player();
        Ready ready = new GameObject("Ready", typeof(Collider), typeof(AudioSource), typeof(Ready)).GetComponent<Ready>();
        ready.p1 = new GameObject("p1");
        ready.p2 = new GameObject("p2");
        ready.MovPlayer = body.gameObject;
        ready.PotalSound = new AudioClip();
        // Thirty frames: the lobby must have turned p1 to 350 degrees and p2 to 40 by then.
        Run(0.5f);
        Assert.Equal(350, ready.p1.transform.eulerAngles.y, 0.1);
        Assert.Equal(40, ready.p2.transform.eulerAngles.y, 0.1);

        Engine.Touch("OnTriggerEnter", body.CamL, ready.gameObject);
        Assert.Same(ready.PotalSound, ready.audio.lastClip);
        // No level yet half a second after the contact, with the fade at 0.51; 33 more frames must
        // load level01.
        Assert.Null(Run(0.5f));
        Assert.Equal(0.51, Alpha(body.potalloadingOBJ), 0.02);
        Assert.Equal("level01", Run(0.55f));
    }

    [Fact]
    public void FloorsPushTurnAndDuckThePlayer()
    {
        Body body = Player();
        Run(Frame);
        Run(1, body.gameObject, new GameObject("M_run", typeof(Collider)));
        // Sixty frames on M_run must carry the body forward along z by 0.1 to 1.5 while x and y
        // stay put.
        Assert.InRange(body.transform.position.z, 0.1f, 1.5f);
        Assert.Equal(0, body.transform.position.x, 0.001);
        Assert.Equal(4, body.transform.position.y);

        Engine.Touch("OnTriggerEnter", body.gameObject, new GameObject("M_run1", typeof(Collider)));
        Assert.Same(body.walk, body.audio.lastClip);

        Run(0.5f, body.gameObject, new GameObject("M_right1", typeof(Collider)));
        // Thirty frames on M_right1 must leave the heading at 50 degrees, a turn of 100 degrees a
        // second.
        Assert.Equal(50, body.transform.eulerAngles.y, 0.1);

        GameObject down = new GameObject("M_down", typeof(Collider));
        Run(1, body.gameObject, down);
        Assert.Equal(3.3, body.CamL.transform.position.y, 0.01);
        Assert.Equal(3.3, body.CamR.transform.position.y, 0.01);
        Engine.Touch("OnTriggerExit", body.gameObject, down);
        // Leaving M_down must already have saved a timeStr between -3 and -2, before any further
        // frame.
        Assert.InRange(PlayerPrefs.GetFloat("timeStr"), -3f, -2f);
        Run(1);
        Vector3 p = body.transform.position;
        Assert.Equal(4, body.CamL.transform.position.y, 0.01);
        // After a second off M_down the cameras are back at the offsets Player gave them, now
        // around the body's new position.
        Assert.Equal(p.x - 0.03, body.CamL.transform.position.x, 0.02);
        Assert.Equal(p.x + 0.03, body.CamR.transform.position.x, 0.02);
        Assert.Equal(p.z - 0.1, body.CamR.transform.position.z, 0.02);
    }

    [Fact]
    public void PortalFadesTeleportsAndFadesBack()
    {
        Body body = Player();
        movePlayer portal = new GameObject("portal", typeof(Collider), typeof(AudioSource), typeof(movePlayer)).GetComponent<movePlayer>();
        portal.cameraLeftcoll = body.CamL;
        portal.MovPlayer = body.gameObject;
        portal.potalTaget = Put("PotalTaget", 10, 4, 20);
        portal.PotalSound = new AudioClip();
        Run(Frame);

        Engine.Touch("OnTriggerEnter", body.CamL, portal.gameObject);
        Assert.Same(portal.PotalSound, portal.audio.lastClip);
        Run(0.9f);
        // Fifty-four frames after the contact the fade is at 0.91; twelve more put the body on
        // PotalTaget's x and z, and 66 more bring the fade back near 0.
        Assert.Equal(0.91, Alpha(body.potalloadingOBJ), 0.02);
        Run(0.2f);
        Assert.Equal(10, body.transform.position.x, 0.01);
        Assert.Equal(20, body.transform.position.z, 0.01);
        Run(1.1f);
        Assert.Equal(0, Alpha(body.potalloadingOBJ), 0.05);
    }

    [Fact]
    public void FirstRunShowsTheBannerAndATapOnTheButtonBuysAdFreeTime()
    {
        // created is never cleared, so only the clients made after this count belong to this test.
        int before = AdNetworkClient.created.Count;
        Player();
        Run(Frame);
        List<AdNetworkClient> ads = AdNetworkClient.created.Skip(before).ToList();
        // The first frame must make an interstitial and then a banner, in that order, the first
        // loaded and the second shown.
        Assert.Equal(new[] { "interstitial loaded", "banner shown" }, ads.Select(a => a.kind + " " + a.state));

        // Taps at (470, 900) and (960, 800) must miss the button, so timeStr stays 0; the tap at
        // (960, 900) below must hit it.
        Engine.Tap(470, 900);
        Run(Frame);
        Engine.Tap(960, 800);
        Run(Frame);
        Assert.Equal(0, PlayerPrefs.GetFloat("timeStr"));

        Engine.Tap(960, 900);
        Run(Frame);
        Assert.Equal(1000, PlayerPrefs.GetFloat("timeStr"));
        // The banner must still be shown 4.9 s after the tap and hidden by 5.1 s, when the saved
        // 1000 has dropped to between 994 and 995.1.
        Run(4.9f);
        Assert.Equal("shown", ads[1].state);
        Run(0.2f);
        Assert.Equal("hidden", ads[1].state);
        Assert.InRange(PlayerPrefs.GetFloat("timeStr"), 994f, 995.1f);
    }

    [Fact]
    public void SavedAdFreeTimeBuildsNoAdsAndNoButton()
    {
        PlayerPrefs.SetFloat("timeStr", 500);
        int before = AdNetworkClient.created.Count;
        Player();
        Run(Frame);
        Engine.Tap(960, 900);
        Run(Frame);
        Assert.Equal(before, AdNetworkClient.created.Count);
        Assert.Equal(500, PlayerPrefs.GetFloat("timeStr"));
    }

    [Fact]
    public void HitsComeOnceASecondAndEndTheGame()
    {
        Body body = Player();
        cameraLeftcoll hits = body.CamL.AddComponent<cameraLeftcoll>();
        hits.BoD = body.gameObject;
        hits.AtkSound = new AudioClip();
        hits.monsterSound = new AudioClip();

        // Ninety frames of contact with ComAtk00A; AtkSound must have played, and EndObj alpha and
        // Sound_huh volume must both stand at 0.19.
        Run(1.5f, body.CamL, new GameObject("ComAtk00A", typeof(Collider)));
        Assert.Same(hits.AtkSound, hits.audio.lastClip);
        Assert.Equal(0.19, Alpha(body.EndObj), 0.01);
        Assert.Equal(0.19, body.Sound_huh.audio.volume, 0.01);

        GameObject monster = new GameObject("monster", typeof(Collider));
        // No level after 324 frames on the monster, whose sound must have played; 72 more frames
        // of it must load Ready.
        Assert.Null(Run(5.4f, body.CamL, monster));
        Assert.Same(hits.monsterSound, hits.audio.lastClip);
        Assert.Equal("Ready", Run(1.2f, body.CamL, monster));
    }

    [Fact]
    public void EndZoneFadesAndReturnsToReady()
    {
        Body body = Player();
        EndGame end = new GameObject("EndGame", typeof(Collider), typeof(EndGame)).GetComponent<EndGame>();
        end.playerD = body.gameObject;
        Run(Frame);

        Engine.Touch("OnTriggerEnter", body.CamL, end.gameObject);
        Assert.Null(Run(0.5f));
        // The fade is at 0.6 half a second after the contact, and 33 more frames load Ready.
        Assert.Equal(0.6, Alpha(body.potalloadingOBJ), 0.02);
        Assert.Equal("Ready", Run(0.55f));
    }

    [Fact]
    public void SwitchChargesOpensTheDoorsAndClosesThemAMinuteLater()
    {
        ComAtkA doors = new GameObject("ComAtkA", typeof(ComAtkA)).GetComponent<ComAtkA>();
        // Distinct x values 1 to 6 let one assert tell each part apart and check it went back.
        doors.atk0 = Put("atk0", 1, 0, 0);
        doors.atk00 = Put("atk00", 2, 0, 0);
        doors.atkA = Put("atkA", 3, 0, 0);
        doors.atkB = Put("atkB", 4, 0, 0);
        doors.door1 = Put("door1", 5, 0, 0);
        doors.door2 = Put("door2", 6, 0, 0);
        GameObject[] parts = { doors.atk0, doors.atk00, doors.atkA, doors.atkB, doors.door1, doors.door2 };
        ComAtk button = new GameObject("switch", typeof(Collider), typeof(ComAtk)).GetComponent<ComAtk>();
        button.loadingG = new GameObject("loadingG");
        button.ComAtkA = doors.gameObject;
        GameObject coll = new GameObject("coll", typeof(Collider));
        Func<float> bar = () => button.loadingG.transform.localScale.x;
        Run(Frame);

        Engine.Touch("OnTriggerEnter", coll, button.gameObject);
        Run(1);
        // A second on the switch charges the bar to 0.45; two seconds off it drain it to 0 with
        // every part still in place.
        Assert.Equal(0.45, bar(), 0.02);
        Engine.Touch("OnTriggerExit", coll, button.gameObject);
        Run(2);
        Assert.Equal(0, bar());
        Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6 }, parts.Select(o => o.transform.position.x));

        Engine.Touch("OnTriggerEnter", coll, button.gameObject);
        Run(2.1f);
        // 2.1 s on the switch reach 0.9 and open the doors: atkA, atkB, door1 and door2 go to x 0
        // and y 50 while atk0 and atk00 stay.
        Assert.Equal(0.9, bar(), 0.01);
        Assert.Equal(new float[] { 1, 2, 0, 0, 0, 0 }, parts.Select(o => o.transform.position.x));
        Assert.Equal(new float[] { 0, 0, 50, 50, 50, 50 }, parts.Select(o => o.transform.position.y));

        // Leaving and stepping on again while the doors are open changes nothing.
        Engine.Touch("OnTriggerExit", coll, button.gameObject);
        Engine.Touch("OnTriggerEnter", coll, button.gameObject);
        Run(30);
        // After thirty seconds the bar is back to 0.45 and by 61 s it is empty, with all six parts
        // back where they started.
        Assert.Equal(0.45, bar(), 0.02);
        Run(31);
        Assert.Equal(0, bar(), 0.001);
        Assert.Equal(new float[] { 1, 2, 3, 4, 5, 6 }, parts.Select(o => o.transform.position.x));
        Assert.All(parts, o => Assert.Equal(0, o.transform.position.y));
    }

    /// <summary>
    /// Each row gives the type, its spawn points as x,z pairs, its search turn in degrees a second,
    /// the seconds in fireAfter, and how far above the monster cenn then sits.
    /// </summary>
    [Theory]
    [InlineData(typeof(monster), "-25,-10 -25,-5 -25,-15", 40, 0.7f, 1.5f)]
    [InlineData(typeof(monster1), "-38,1 -20,-3 -26,-17", 60, 1f, 0.8f)]
    public void MonsterSpawnsSearchesFiresWalksAndDives(Type type, string spawns, float turn, float fireAfter, float marker)
    {
        GameObject left = Put("Camera_left", 0, 4, 0, typeof(Collider));
        new GameObject("coll", typeof(Collider));
        GameObject m = new GameObject(type.Name, typeof(Collider), typeof(Rigidbody), typeof(AudioSource));
        dynamic script = m.AddComponent(type);
        GameObject cenn = new GameObject("cenn");
        script.cenn = cenn;
        script.CAni = new GameObject("CAni", typeof(Animator)).GetComponent<Animator>();
        script.MosSound = new AudioClip();
        Func<float> yaw = () => m.transform.eulerAngles.y;

        Run(Frame);
        Assert.Contains(m.transform.position.x + "," + m.transform.position.z, spawns.Split(' '));
        // It must appear at height 7 and be down at 3 within 2.1 s more.
        Assert.Equal(7, m.transform.position.y, 0.05);
        Run(2.1f);
        Assert.Equal(3, m.transform.position.y, 0.05);

        Run(fireAfter + 0.1f);
        Assert.Equal(m.transform.position.y + marker, cenn.transform.position.y, 0.001);
        Assert.True(cenn.transform.localScale.x > 1.2f);
        Run(1);
        Vector3 p = m.transform.position;
        Run(0.5f);
        Assert.True(Math.Abs(m.transform.position.x - p.x) + Math.Abs(m.transform.position.z - p.z) > 0.4f);

        // Touching any other collider, here a wall, must start a search: for monster, 0.65 s at 40
        // degrees a second adds 26 degrees of yaw, with cenn still at scale 1 until fireAfter
        // passes.
        Engine.Touch("OnTriggerEnter", new GameObject("wall", typeof(Collider)), m);
        float searching = yaw();
        Run(fireAfter - 0.05f);
        Assert.Equal(searching + (fireAfter - 0.05) * turn, yaw(), 0.1);
        Assert.Equal(1, cenn.transform.localScale.x);
        Run(0.1f);
        Assert.True(cenn.transform.localScale.x > 1);

        Engine.Touch("OnTriggerEnter", left, m);
        Assert.Same(script.MosSound, m.audio.lastClip);
        Run(Frame);
        // Bearing from the monster to Camera_left at the origin, wrapped to 0 to 360 as Transform
        // stores angles; from spawn (-25, -10) it would be Atan2(25, 10), about 68.2 degrees.
        float toPlayer = (float)(Math.Atan2(-m.transform.position.x, -m.transform.position.z) * 180 / Math.PI);
        Assert.Equal((toPlayer + 360) % 360, yaw(), 0.5);
        Run(2.8f);
        Assert.True(cenn.transform.localScale.x > 1.2f);
        Run(0.3f);
        Assert.Equal(1, cenn.transform.localScale.x);

        // Lifted to 8, it must be back at 7 after one frame.
        m.transform.position = new Vector3(0, 8, 0);
        Run(Frame);
        Assert.Equal(7, m.transform.position.y, 0.05);
    }

    [Fact]
    public void FloatingUiTurnsWithAndGlidesTowardItsCenter()
    {
        GameObject center = Put("diveCen", 1, 4, 2);
        center.transform.localEulerAngles = new Vector3(0, 90, 0);
        moveui ui = new GameObject("ui", typeof(moveui)).GetComponent<moveui>();
        ui.diveCen = center;

        Run(Frame);
        // One frame must copy the center's 90-degree heading and place the UI at (-8.5, 4, -18.9);
        // three seconds later the larger of its x and z gaps to the center must be 0.15 to 0.2.
        Assert.Equal(90, ui.transform.eulerAngles.y, 0.001);
        Assert.Equal(-8.5, ui.transform.position.x, 0.001);
        Assert.Equal(-18.9, ui.transform.position.z, 0.001);
        Assert.Equal(4, ui.transform.position.y);
        Run(3);
        float dx = Math.Abs(ui.transform.position.x - 1), dz = Math.Abs(ui.transform.position.z - 2);
        Assert.InRange(Math.Max(dx, dz), 0.15f, 0.2f);
    }

    [Fact]
    public void EffectsDrawTheCameraImagesThroughTheirMaterials()
    {
        SepiaToneEffect sepia = new GameObject("Camera_left", typeof(SepiaToneEffect)).GetComponent<SepiaToneEffect>();
        sepia.material = new Material();
        GameObject right = new GameObject("CamR", typeof(TwirlEffect), typeof(VortexEffect));
        TwirlEffect twirl = right.GetComponent<TwirlEffect>();
        VortexEffect vortex = right.GetComponent<VortexEffect>();
        twirl.material = new Material();
        vortex.material = new Material();
        Run(Frame);

        // Render starts from a blank image, so after one effect the result must carry sepia's
        // material and point back to that blank source.
        RenderTexture image = Engine.Render(sepia.gameObject);
        Assert.Same(sepia.material, image.material);
        Assert.NotNull(image.source);

        // CamR's effects run in the order added, so the final image comes from VortexEffect and
        // its source from TwirlEffect; both set angle 50 and center 0.5, 0.5, with radius x 0.3
        // for twirl and y 0.4 for vortex.
        image = Engine.Render(right);
        Assert.Same(vortex.material, image.material);
        Assert.Same(twirl.material, image.source.material);
        foreach (Material material in new[] { twirl.material, vortex.material })
        {
            Assert.Equal(50, material.GetFloat("_Angle"));
            Assert.Equal(0.5f, material.GetFloat("_CenterX"));
            Assert.Equal(0.5f, material.GetFloat("_CenterY"));
        }
        Assert.Equal(0.3f, twirl.material.GetFloat("_RadiusX"));
        Assert.Equal(0.4f, vortex.material.GetFloat("_RadiusY"));
    }
}
