// The start: does the host's part that Unity does for the game. It builds the scenes (lobby, sahne1,
// sahne2) with the game's own scripts and their fields set as a scene sets them, feeds the player's
// input from typed commands, one a line, and runs the frames of the engine stand-in in stubs/.
// Art and sound are blank placeholders with a name.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Each Run step is one frame of this many seconds, so wait S runs S / 0.02 frames.
    /// </summary>
    public const float frame = 0.02F;
    /// <summary>
    /// Distance per second at timeScale 1; Move turns it into 30 * 0.02 = 0.6 per frame.
    /// </summary>
    public const float speed = 30;
    public static GameObject taxi;
    static GameObject carCamera;
    /// <summary>
    /// Set by the Engine.build callback once a scene is built; Run clears it and runs one extra
    /// frame.
    /// </summary>
    static bool built;

    public static void Main()
    {
        Open();
        Console.WriteLine(View());
        string line;
        // Reads until Application.Quit sets Engine.quit or input ends, printing the screen after
        // each command.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(View());
        }
    }

    public static void Open()
    {
        // Both are static, so a pause or quit left by an earlier Open, as between test phases, is
        // undone here.
        Time.timeScale = 1;
        Engine.quit = false;
        // Build order gives the indexes lobby 0, sahne1 1, sahne2 2, which LoadLevel by name looks
        // up.
        Engine.levels = new[] { "lobby", "sahne1", "sahne2" };
        // Engine.Load calls this after emptying the scene; every name but lobby builds the same
        // layout.
        Engine.build = name =>
        {
            if (name == "lobby")
                Lobby();
            else
                Level();
            built = true;
        };
        // LoadLevel only marks the load as pending; Run's frame performs it at its end, and the
        // extra frame that built causes runs the lobby's Start.
        Application.LoadLevel(0);
        Run(1);
    }

    public static void Command(string line)
    {
        // Repeated spaces give no empty words; a blank line leaves no words, so FirstOrDefault
        // gives null and nothing happens.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The invariant culture reads 2.5 the same everywhere; a missing or non-numeric argument
        // throws here.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "tap":
                Tap(words[1]);
                Run(1);
                break;
            case "click":
                // Fire1 is down for exactly one frame, so GetButtonDown sees one press.
                Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                Input.fire1 = true;
                Run(1);
                Input.fire1 = false;
                break;
            case "escape":
                // Escape is held for one frame, then a frame runs with it released.
                Input.held.Add(KeyCode.Escape);
                Run(1);
                Input.held.Clear();
                Run(1);
                break;
            case "drive":
            case "slide":
                // drive turns the taxi to face its way; slide keeps the heading, which driftYakala
                // counts as a drift once the move is over 30 degrees off it.
                Move(Number(1), Number(2), words[0] == "drive");
                break;
            case "flip":
                // Keeps the heading and rolls 180 degrees, so the up vector points down and Run
                // lowers the taxi onto its roof.
                if (taxi != null)
                    taxi.transform.rotation = Quaternion.Euler(0, taxi.transform.eulerAngles.y, 180);
                Run(1);
                break;
            case "wait":
                // Seconds round to whole frames: wait 3.5 runs 175.
                Run((int)Math.Round(Number(1) / frame));
                break;
            case null:
                break;
            default:
                Console.WriteLine("commands: tap NAME, click X Y, escape, drive X Z, slide X Z, flip, wait S");
                break;
        }
    }

    /// <summary>A UI button: the public method of that name of a script in the scene.</summary>
    static void Tap(string method)
    {
        // DeclaredOnly keeps to the script class's own methods, so inherited ones such as
        // StartCoroutine cannot be tapped.
        var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        // Only scripts on active objects count, so a hidden panel's script is not found; the first
        // match in scene order wins.
        var script = Engine.Active<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(method, flags) != null);
        // The method gets no arguments; an IEnumerator it returns is started as a coroutine on its
        // script.
        if (script == null)
            Console.WriteLine("no button " + method + " here");
        else if (script.GetType().GetMethod(method).Invoke(script, null) is IEnumerator routine)
            script.StartCoroutine(routine);
    }

    /// <summary>The taxi goes straight to x,z at a steady speed, facing its way or, to drift, not.</summary>
    static void Move(float x, float z, bool turn)
    {
        // With timeScale 0 the step is 0 and the taxi would never arrive, so the loop stops; it
        // also stops when a scene change leaves no taxi.
        while (taxi != null && Time.timeScale > 0)
        {
            var at = taxi.transform.position;
            var goal = new Vector3(x, at.y, z);
            var left = Vector3.Distance(at, goal);
            // At timeScale 1 this is 0.6, so a 10-unit move takes 17 frames: 16 full steps leave
            // 0.4, which the 17th takes outright.
            var step = speed * frame * Time.timeScale;
            if (turn)
                taxi.transform.LookAt(goal);
            // Lerp by step / left moves exactly one step along the line: 10 away with a 0.6 step
            // gives t = 0.06.
            taxi.transform.position = left <= step ? goal : Vector3.Lerp(at, goal, step / left);
            Run(1);
            // The frame that reaches the goal still runs, so triggers there fire before Move
            // returns.
            if (left <= step)
                break;
        }
    }

    static void Run(int frames)
    {
        for (var i = 0; i < frames; i++)
        {
            if (taxi != null)
            {
                // The host's physics: a taxi on its roof rests on the ground and its trigger touches
                // it; on its wheels it rides above it. The car camera follows the taxi.
                var position = taxi.transform.position;
                // The rotated up vector points below the horizon only when the taxi is tilted past
                // 90 degrees.
                position.y = (taxi.transform.rotation * new Vector3(0, 1, 0)).y < 0 ? 0.4F : 1;
                taxi.transform.position = position;
                // A fixed world offset, 3 up and 8 toward negative z, whatever way the taxi faces.
                carCamera.transform.position = position + new Vector3(0, 3, -8);
            }
            Engine.Frame(frame);
            // A new scene shows only after its first frame has run its scripts' Start.
            if (built)
                (built, i) = (false, i - 1);
        }
    }

    /// <summary>What the player sees: the level, the texts on screen, and the map.</summary>
    public static string View()
    {
        // Only active objects with non-empty text are listed, as name: text, so a hidden panel's
        // label drops off the screen.
        var texts = Engine.Active<TextMesh>().Where(t => t.text != "").Select(t => t.gameObject.name + ": " + t.text);
        var view = "[" + Application.loadedLevelName + "] " + string.Join(" | ", texts);
        if (taxi == null)
            return view;
        // At most one decimal with a point: a taxi at 2.5, -40 prints 2.5,-40.
        string Place(GameObject o) => string.Format(CultureInfo.InvariantCulture, "{0:0.#},{1:0.#}", o.transform.position.x, o.transform.position.z);
        // Only active objects with the tag, so just waiting customers and the current target show.
        string Tagged(string tag) => string.Join(" ", Engine.objects.Where(o => o.active && o.tag == tag).Select(Place));
        return view + "\nmap: taxi " + Place(taxi) + " | customers " + Tagged("musteri") + " | target " + Tagged("hedef");
    }

    static GameObject Make(string name, string tag = "Untagged", Vector3 position = default, GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = position;
        made.transform.parent = parent?.transform;
        return made;
    }

    static TextMesh Text(string name, GameObject parent, string text = "")
    {
        var mesh = Make(name, parent: parent).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>A panel with a label naming what it shows, so the printed screen tells which are up.</summary>
    static GameObject Panel(string name, string label, bool active)
    {
        // The label is a child text named like the panel, so an active panel prints as name:
        // label.
        var panel = Make(name);
        Text(name, panel, label);
        panel.SetActive(active);
        return panel;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Lobby()
    {
        taxi = null;
        // The MainCamera tag is what bord.Start looks up.
        Make("Main Camera", "MainCamera", new Vector3(0, 1, -10)).AddComponent<Camera>();
        var menu = Make("menu").AddComponent<menuButton>();
        menu.anaButtonlar = Panel("anaButtonlar", "level1 level2 like rate moreGames quit", true);
        menu.ustButtonlar = Panel("ustButtonlar", "records", true);
        menu.levelMenu = new[] { Panel("level 1", "Start", false), Panel("level 2", "Start", false) };
        foreach (var panel in menu.levelMenu)
            Make("Start", "Start", new Vector3(0, 1, 0), panel).AddComponent<Collider>().size = new Vector3(4, 2, 1);
        menu.loading = Panel("loading", "Loading...", false);
        menu.HS1 = Text("HS1", menu.ustButtonlar);
        menu.BD1 = Text("BD1", menu.ustButtonlar);
        menu.BM1 = Text("BM1", menu.ustButtonlar);
        menu.HS2 = Text("HS2", menu.ustButtonlar);
        menu.BD2 = Text("BD2", menu.ustButtonlar);
        menu.BM2 = Text("BM2", menu.ustButtonlar);
        for (var type = 1; type <= 2; type++)
            Make("corner " + type).AddComponent<bord>().type = type;
        Make("prop").AddComponent<Rotate>().speed = new Vector3(0, 90, 0);
    }

    /// <summary>
    /// sahne1 and sahne2: 87 customers wait on a grid within 40 of the centre, and the 20 targets lie
    /// on rings of 120, 320 and 900 around it, so each fare band has targets from any customer.
    /// </summary>
    static void Level()
    {
        // Starts at z -40, south of the customer grid, whose nearest row is at z -27.
        taxi = Make("taxi", "Player", new Vector3(0, 1, -40));
        taxi.AddComponent<Collider>().size = new Vector3(2, 1, 4);
        taxi.AddComponent<AudioSource>();
        var fares = taxi.AddComponent<musteriAl>();
        taxi.AddComponent<driftYakala>();
        taxi.AddComponent<aracDuzelt>().araba = taxi;
        // Tagged zemin for aracDuzelt, and 4000 across so the outer ring of targets at 900 lies
        // over it.
        Make("ground", "zemin", new Vector3(0, -0.5F, 0)).AddComponent<Collider>().size = new Vector3(4000, 1, 4000);
        Make("map marker").AddComponent<navigation>().hedef = taxi;

        // Where CarCamAround's first frame puts it: 5 back from the taxi at -45 degrees is an
        // offset of about 3.5, -3.5, at height 1.5, so the intro starts without a jump.
        var intro = Make("animasyonCamera", position: new Vector3(3.5F, 1.5F, -43.5F));
        intro.AddComponent<CarCamAround>().target = taxi.transform;
        carCamera = Make("arabaCamera", "MainCamera");
        carCamera.AddComponent<Camera>();
        carCamera.AddComponent<skyboxTakip>();
        Make("skybox-mesh");
        var gui = Make("guiCamera");
        var map = Make("mapCamera");
        foreach (var camera in new[] { carCamera, gui, map })
            camera.SetActive(false);

        var round = Make("geriSayim");
        round.AddComponent<AudioSource>();
        var clock = round.AddComponent<geriSayim>();
        clock.ses1 = Clip("go");
        clock.ses2 = Clip("beep");
        clock.animasyonCamera = intro;
        clock.arabaCamera = carCamera;
        clock.guiCamera = gui;
        clock.mapCamera = map;
        clock.o = Text("o", gui);
        // Panel labels name methods a player taps while the panel is up, such as tap Retry or tap
        // MainMenu.
        clock.OyunButtonlar = Panel("OyunButtonlar", "Pause", true);
        clock.PauseButtonlar = Panel("PauseButtonlar", "Resume MainMenu", false);
        clock.arabaSesler = Make("arabaSesler");
        clock.ustBar = Make("ustBar");
        clock.sureYazi = Text("sureYazi", clock.ustBar);
        clock.sureYazi2 = Text("sureYazi2", gui);
        clock.finalObje = Panel("finalObje", "Retry MainMenu", false);
        clock.finalMoney = Text("finalMoney", clock.finalObje);
        clock.finalMoneyBest = Text("finalMoneyBest", clock.finalObje);
        clock.Son10Saniye = Panel("Son10Saniye", "hurry up!", false);
        clock.loading = Panel("loading", "Loading...", false);

        fares.timeYazi1 = Text("timeYazi1", clock.ustBar);
        fares.moneyYazi1 = Text("moneyYazi1", clock.ustBar);
        fares.timeYazi2 = Text("timeYazi2", gui);
        fares.moneyYazi2 = Text("moneyYazi2", gui);
        fares.musteriKafa = Make("musteriKafa", parent: gui);
        fares.musteriKafa.AddComponent<Renderer>();
        fares.musteriKafa.AddComponent<Animation>();
        fares.musteriKafa.SetActive(false);
        fares.kafaTexture = Enumerable.Range(0, 6).Select(i => new Texture { name = "kafa" + i }).ToArray();
        fares.ok = Make("ok", parent: gui);
        fares.ok.SetActive(false);
        fares.ciglik = new[] { Clip("ciglik0"), Clip("ciglik1"), Clip("ciglik2") };
        fares.ses = new[] { Clip("cash"), Clip("door") };
        fares.hedef = Enumerable.Range(0, 20).Select(j =>
        {
            // j 0 to 5 lie on the 120 ring, 6 to 12 on 320 and 13 to 19 on 900: six, seven and
            // seven targets.
            var ring = j < 6 ? 120 : j < 13 ? 320 : 900;
            // Spread by j radians: hedef1 sits at about 101.0, 64.8.
            var target = Make("hedef" + j, "hedef", new Vector3(ring * (float)Math.Sin(j), 1, ring * (float)Math.Cos(j)));
            target.AddComponent<Collider>().size = new Vector3(6, 1.8F, 6);
            target.SetActive(false);
            return target;
        }).ToArray();

        var customers = Make("musteriControl").AddComponent<musteriControl>();
        // musteriKaydi needs at least maxMusteriSayisi slots, since musteriControl records one
        // index per customer it shows.
        customers.maxMusteriSayisi = 8;
        customers.musteriKaydi = new int[8];
        // A hidden template; the tests find a copy named kan(Clone) where a run-over customer
        // stood.
        var kan = Make("kan");
        kan.SetActive(false);
        // 87 must match musteriControl's Random.Range(0, 87), which indexes this array.
        customers.musteri = Enumerable.Range(0, 87).Select(k =>
        {
            // Ten to a row, 6 apart: musteri0 stands at -27, -27 and musteri86 at 9, 21.
            var customer = Make("musteri" + k, "musteri", new Vector3(k % 10 * 6 - 27, 1, k / 10 * 6 - 27));
            customer.AddComponent<Collider>().size = new Vector3(4, 1.8F, 4);
            var body = Make("body", position: customer.transform.position, parent: customer);
            // The 1-wide body sits inside the customer's 4 by 4 box, so a taxi beside the customer
            // can reach it while staying off the body.
            body.AddComponent<Collider>().size = new Vector3(1, 1.8F, 1);
            var runOver = body.AddComponent<musteriOldur>();
            runOver.kan = kan;
            runOver.musteri = customer;
            customer.SetActive(false);
            return customer;
        }).ToArray();
    }
}
