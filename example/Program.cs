// The start: does the host's part. It builds the "Ready" and "level01" scenes in code as their
// scene files would, runs the engine's frame loop at 60 frames a second, and plays a short walk of
// contacts and one tap as the physics and the player would, printing what the scripts do.
using System;
using GoogleMobileAds.Common;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Frame length in seconds; Play runs Math.Round(seconds / Frame) frames, so Play(0.5f) runs 30
    /// frames, Play(0.9f) 54 and Play(Frame) exactly one.
    /// </summary>
    const float Frame = 1 / 60f;
    /// <summary>
    /// The Body of the scene built last; Build replaces it, because a level load makes Engine.Frame
    /// clear every object before Play calls Build again.
    /// </summary>
    static Body player;
    /// <summary>
    /// EndObj's alpha after the previous frame, so Play can print a hit when it rises by more than
    /// 0.1 in one frame; Build resets it to 0 for the new EndObj.
    /// </summary>
    static float alpha;

    static void Main()
    {
        // Scripts made by Build get Awake and Start only in the next Engine.Frame, so the lobby
        // plays a second before its p1 and p2 are read.
        Build("Ready");
        Play(1);
        Ready lobby = GameObject.Find("Ready").GetComponent<Ready>();
        Say("lobby: p1 turned to {0:F0} deg, p2 to {1:F0} deg", lobby.p1.transform.eulerAngles.y, lobby.p2.transform.eulerAngles.y);
        Enter(player.CamL, lobby.gameObject);
        Say("lobby portal: {0} played", lobby.audio.lastClip.name);
        Play(0.5f);
        Say("lobby portal: fade alpha {0:F2}", Alpha(player.potalloadingOBJ));
        Play(1);

        // The tap waits in GUI.tap for the next frame's OnGUI and is dropped at the end of that
        // frame, so one Play(Frame) is both enough and needed for a button to see it; 960 is the
        // middle of the 1920-point-wide Screen.
        Engine.Tap(960, 945);
        Play(Frame);
        Say("ad button tapped: timeStr saved {0}", PlayerPrefs.GetFloat("timeStr"));
        // With a and b given, Play sends OnTriggerStay before each of the 120 frames, as a body
        // resting on M_run would get it.
        Play(2, player.gameObject, GameObject.Find("M_run"));
        Say("on M_run: body at {0}, speed {1:F2}", player.transform.position, player.rigidbody.velocity.magnitude);
        Play(0.9f, player.gameObject, GameObject.Find("M_right1"));
        Say("on M_right1: heading {0:F0} deg", player.transform.eulerAngles.y);
        GameObject down = GameObject.Find("M_down");
        Play(1, player.gameObject, down);
        Say("in M_down: cameras at {0} and {1}", player.CamL.transform.position, player.CamR.transform.position);
        // OnTriggerExit is sent once, outside Play; the Play(1) after it lets the scripts react
        // before the cameras are printed.
        Engine.Touch("OnTriggerExit", player.gameObject, down);
        Play(1);
        Say("out of M_down: cameras at {0} and {1}, timeStr saved {2:F1}", player.CamL.transform.position, player.CamR.transform.position, PlayerPrefs.GetFloat("timeStr"));
        Transform ui = GameObject.Find("moveui").transform;
        Say("floating UI at {0}, heading {1:F0} deg", ui.position, ui.eulerAngles.y);
        Say("monster at {0}, monster1 at {1}", GameObject.Find("monster").transform.position, GameObject.Find("monster1").transform.position);
        Say("Camera_left image drawn by{0}; CamR image drawn by{1}", Drawn(player.CamL), Drawn(player.CamR));

        GameObject portal = GameObject.Find("movePlayer");
        Enter(player.CamL, portal);
        Play(0.9f);
        Say("portal: {0} played, fade alpha {1:F2}", portal.audio.lastClip.name, Alpha(player.potalloadingOBJ));
        Play(0.2f);
        Say("portal: body teleported to {0}", player.transform.position);
        Play(1.1f);
        Say("portal: fade alpha back to {0:F2}", Alpha(player.potalloadingOBJ));

        Enter(player.gameObject, GameObject.Find("switch"));
        Play(1);
        Say("switch: bar at {0:F2}", GameObject.Find("loadingG").transform.localScale.x);
        Play(1.1f);
        Say("switch: doors at {0} and {1}, bar at {2:F2}", GameObject.Find("door1").transform.position, GameObject.Find("door2").transform.position, GameObject.Find("loadingG").transform.localScale.x);

        GameObject monster = GameObject.Find("monster");
        Enter(player.CamL, monster);
        Say("monster dives: {0} played, monster at {1}", monster.audio.lastClip.name, monster.transform.position);
        // Up to 600 frames of contact with the monster, but Play stops at the first frame that
        // loads a level and builds that level at once, dropping the frames left.
        Play(10, player.CamL, monster);

        // AdNetworkClient.created is never cleared, so counting it first makes the printed
        // difference the clients made during the next second only.
        int ads = AdNetworkClient.created.Count;
        Play(1);
        Say("lobby again: {0} ads built, timeStr {1:F1}", AdNetworkClient.created.Count - ads, PlayerPrefs.GetFloat("timeStr"));
        Enter(player.CamL, GameObject.Find("Ready"));
        Play(1.1f);
        // level01 has loaded; its scripts wake in the next frame, before the player walks on.
        Play(1);
        Enter(player.CamL, GameObject.Find("movePlayer"));
        Play(2.2f);
        Enter(player.CamL, GameObject.Find("EndGame"));
        Play(0.5f);
        Say("end zone: body at {0}, fade alpha {1:F2}", player.transform.position, Alpha(player.potalloadingOBJ));
        Play(1);
    }

    static void Say(string format, params object[] values)
    {
        Console.WriteLine(format, values);
    }

    static float Alpha(GameObject o)
    {
        return o.renderer.material.color.a;
    }

    static void Enter(GameObject a, GameObject b)
    {
        Engine.Touch("OnTriggerEnter", a, b);
    }

    /// <summary>
    /// Plays frames, with a contact between a and b in each when given, until the time is up or a
    /// level loads; then builds that level. Prints each hit the player takes.
    /// </summary>
    static void Play(float seconds, GameObject a = null, GameObject b = null)
    {
        // Rounding keeps float error from adding or losing a frame: 0.9f / Frame comes out near
        // 54.0 and runs 54 frames.
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            if (a != null)
            {
                Engine.Touch("OnTriggerStay", a, b);
            }
            // A non-null level means Engine.Frame has already cleared the scene; Build makes the
            // new one and the rest of the requested time is skipped, so the caller's next Play
            // starts on the new level.
            string level = Engine.Frame(Frame);
            if (level != null)
            {
                Build(level);
                return;
            }
            // A rise of more than 0.1 counts as one hit; a fade back down or a steady value prints
            // nothing.
            if (Alpha(player.EndObj) > alpha + 0.1f)
            {
                Say("hit: {0} played, EndObj alpha {1:F2}, Sound_huh volume {2:F2}", player.CamL.audio.lastClip.name, Alpha(player.EndObj), player.Sound_huh.audio.volume);
            }
            alpha = Alpha(player.EndObj);
        }
    }

    /// <summary>
    /// Walks back from the final image through each source, prepending each material name, so
    /// effects come out in the order they ran, each after a space; for Camera_left that gives "
    /// sepia twirl" when both effects blit, since Render follows the order scripts were added. The
    /// walk stops at the first image without a material, such as the blank one Render starts from.
    /// </summary>
    static string Drawn(GameObject camera)
    {
        string effects = "";
        for (RenderTexture image = Engine.Render(camera); image.material != null; image = image.source)
        {
            effects = " " + image.material.name + effects;
        }
        return effects;
    }

    static GameObject Put(string name, float x, float y, float z, params Type[] components)
    {
        GameObject o = new GameObject(name, components);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static Material Look(string name)
    {
        return new Material { name = name };
    }

    /// <summary>
    /// Every field a script reads is wired right after its object is made and before any frame, so
    /// the scripts' Awake and Start already find them; Build starts from the empty scene left by
    /// Engine.Clear.
    /// </summary>
    static void Build(string level)
    {
        Say("level loaded: {0}", level);
        player = Put("coll", 0, 4, 0, typeof(Rigidbody), typeof(AudioSource), typeof(Collider), typeof(Body)).GetComponent<Body>();
        // Component order matters: Engine.Render calls OnRenderImage in the order scripts were
        // added, so SepiaToneEffect draws before TwirlEffect.
        player.CamL = Put("Camera_left", -0.03f, 4, -0.1f, typeof(Collider), typeof(AudioSource), typeof(cameraLeftcoll), typeof(SepiaToneEffect), typeof(TwirlEffect));
        player.CamR = Put("CamR", 0.03f, 4, -0.1f, typeof(VortexEffect));
        player.potalloadingOBJ = new GameObject("potalloading", typeof(Renderer));
        player.EndObj = new GameObject("EndObj", typeof(Renderer));
        player.Sound_huh = new GameObject("Sound_huh", typeof(AudioSource));
        player.walk = Clip("walk");
        player.GS = new GUIStyle();
        cameraLeftcoll hits = player.CamL.GetComponent<cameraLeftcoll>();
        hits.BoD = player.gameObject;
        hits.monsterSound = Clip("monsterSound");
        hits.AtkSound = Clip("AtkSound");
        player.CamL.GetComponent<SepiaToneEffect>().material = Look("sepia");
        player.CamL.GetComponent<TwirlEffect>().material = Look("twirl");
        player.CamR.GetComponent<VortexEffect>().material = Look("vortex");
        alpha = 0;

        if (level == "Ready")
        {
            Ready lobby = Put("Ready", 0, 4, 3, typeof(Collider), typeof(AudioSource), typeof(Ready)).GetComponent<Ready>();
            lobby.p1 = Put("p1", 0, 4, 3);
            lobby.p2 = Put("p2", 0, 4, 3);
            lobby.MovPlayer = player.gameObject;
            lobby.PotalSound = Clip("PotalSound");
            return;
        }

        foreach (string floor in new[] { "M_run", "M_run1", "M_right", "M_left", "M_right1", "M_left1", "M_down", "ComAtk00", "ComAtk00A" })
        {
            new GameObject(floor, typeof(Collider));
        }
        movePlayer portal = Put("movePlayer", 0, 4, 8, typeof(Collider), typeof(AudioSource), typeof(movePlayer)).GetComponent<movePlayer>();
        portal.cameraLeftcoll = player.CamL;
        portal.MovPlayer = player.gameObject;
        portal.potalTaget = Put("PotalTaget", -20, 4, -5);
        portal.PotalSound = Clip("PotalSound");

        ComAtkA doors = new GameObject("ComAtkA", typeof(ComAtkA)).GetComponent<ComAtkA>();
        doors.atk0 = Put("atk0", -22, 4, -8, typeof(Collider));
        doors.atk00 = Put("atk00", -22, 4, -12, typeof(Collider));
        doors.atkA = Put("atkA", -24, 4, -8, typeof(Collider));
        doors.atkB = Put("atkB", -24, 4, -12, typeof(Collider));
        doors.door1 = Put("door1", -30, 4, -9);
        doors.door2 = Put("door2", -30, 4, -11);
        ComAtk button = Put("switch", -20, 4, -7, typeof(Collider), typeof(ComAtk)).GetComponent<ComAtk>();
        button.loadingG = Put("loadingG", -20, 6, -7);
        button.ComAtkA = doors.gameObject;

        // dynamic lets one loop set cenn, CAni and MosSound on both monster types; the members are
        // bound at run time, so a missing one throws here, while the level is built.
        foreach (Type type in new[] { typeof(monster), typeof(monster1) })
        {
            dynamic script = new GameObject(type.Name, typeof(Collider), typeof(Rigidbody), typeof(AudioSource)).AddComponent(type);
            script.cenn = new GameObject("cenn");
            Animator animator = new GameObject("CAni", typeof(Animator)).GetComponent<Animator>();
            // This Animator has no controller, so the trigger names and the states they reach are
            // filled in here.
            animator.transitions["idru"] = "run";
            animator.transitions["ruid"] = "idle";
            script.CAni = animator;
            script.MosSound = Clip("MosSound");
        }

        Put("EndGame", -40, 4, 0, typeof(Collider), typeof(EndGame)).GetComponent<EndGame>().playerD = player.gameObject;
        new GameObject("moveui", typeof(moveui)).GetComponent<moveui>().diveCen = player.gameObject;
    }
}
