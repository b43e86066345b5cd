// Plays the Unity player's part: builds, in code, the scene the scripts expect, then feeds them a
// player's input, one command a line on standard input, until the input ends or the game quits.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class example
{
    /// <summary>
    /// Set by Application.quitting. Once it is true, Main reads no further lines, so a quit raised
    /// during build or by any command ends the session after that command.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        // Subscribed before build, so a quit raised by the first frame is caught too.
        Application.quitting += () => quit = true;
        build();
        System.Console.WriteLine("commands: wait S, click NAME, back, touch X Y, hit A B, show");
        string line;
        while (!quit && (line = System.Console.ReadLine()) != null) run(line);
    }

    // Builds the scene and runs its first frame, which opens the menu.
    public static void build()
    {
        var camera = add("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        // The player sits at y 0.7, between the spawn point at y 6 and the destroyer at y -6, so
        // falling pieces pass it on the way down.
        var player = add("Player", null, new Vector3(0, 0.7f, 0));
        camera.AddComponent<camerascript>().player = player.transform;
        player.AddComponent<AudioSource>();
        player.AddComponent<Collider2D>().isTrigger = true;
        var controller = player.AddComponent<playercontroller>();
        controller.hitsound = new AudioClip { name = "hit" };
        controller.facesound = new AudioClip { name = "face" };
        controller.thundersound = new AudioClip { name = "thunder" };
        var animals = player.AddComponent<animalchange>();
        // The four bodies become children of the player in the same order as
        // stats.currentanimalstat, lion first.
        animals.animalsmodal = new[] { "lionbody", "dogbody", "cheetahbody", "catbody" }.Select(n =>
        {
            var body = add(n, player);
            body.AddComponent<SpriteRenderer>();
            body.AddComponent<Animator>();
            return body;
        }).ToArray();
        animals.partical = add("partical", player);
        animals.partical.AddComponent<setactive>();
        // Both the particle object and the player end up inactive. playerloop gives their
        // behaviours no Start until a frame after something activates them.
        animals.partical.SetActive(false);
        player.SetActive(false);

        var ground = add("Ground", null);
        ground.AddComponent<Renderer>();
        ground.AddComponent<scroller>();
        ground.SetActive(false);

        var destroyer = add("Destroyer", null, new Vector3(0, -6, 0));
        destroyer.AddComponent<destroyer>();
        destroyer.AddComponent<Collider2D>();

        var spawnpoint = add("spawnpoint", null, new Vector3(0, 6, 0));
        // Hurdle and thunder are solid, on layers 8 and 9. The faces are triggers on layer 10
        // tagged "animal", and hit chooses trigger or collision messages from this flag.
        var hurdle = piece("hurdle", "hurdle", "hurdlecollider", 8, false);
        var thunder = piece("thunder", "thunder", "thundercollider", 9, false);
        // The spinning part is the thunder's collider child, turned about z at speed 90. show
        // reports it as "turned".
        var turn = thunder.transform.GetChild(0).gameObject.AddComponent<rotate>();
        turn.direction = new Vector3(0, 0, 1);
        turn.speed = 90;

        var manager = add("GameManager", null);
        var game = manager.AddComponent<Gamemanager>();
        var canvas = manager.AddComponent<canvasmanager>();
        var spawn = manager.AddComponent<spawnmanager>();
        spawn.spawnpoint = spawnpoint.transform;
        spawn.hurdles = new[] { hurdle, thunder };
        // Each face prefab is named like "lionface", with a collider child named after the animal,
        // such as "lion".
        spawn.faces = new[] { "lion", "dog", "cheetah", "cat" }.Select(n => piece(n + "face", n, "animal", 10, true)).ToArray();
        game.player = player;
        game.ground = ground;

        canvas.maincanvas = add("Canvas", null);
        game.pointstxt = text("points", canvas.maincanvas);
        game.pointstxt.text = "0";
        canvas.pausebtn = button("pause", canvas.maincanvas, canvas.pause);
        // Pause starts non-interactable, so "click pause" only reports that until a script enables
        // it.
        canvas.pausebtn.interactable = false;
        button("tap", canvas.maincanvas, animals.changeanimal);
        game.taturial = hidden("tutorial", canvas.maincanvas);
        game.taturial2 = hidden("tutorial2", canvas.maincanvas);
        game.smackimg = hidden("smack", canvas.maincanvas);
        game.plyarheadrotatng_image = hidden("headrotating", canvas.maincanvas);
        var loading = add("loading", canvas.maincanvas);
        loading.AddComponent<Image>();
        loading.AddComponent<loadingpaneloff>();
        var touchinfo = add("touchinfo", canvas.maincanvas);
        var readouts = touchinfo.AddComponent<listner>();
        readouts.tst = text("tst", touchinfo);
        readouts.txt = text("txt", touchinfo);
        readouts.tgt = text("tgt", touchinfo);
        readouts.ttt = text("ttt", touchinfo);
        readouts.pref = hurdle;
        // Lets readouts.instentiate place a hurdle copy at the spawn point, outside the timed
        // spawns.
        button("spawn", canvas.maincanvas, () => readouts.instentiate(spawnpoint.transform));

        var menucanvas = add("menucanvas", null);
        var mainmenu = menucanvas.AddComponent<mainmenu>();
        var menu = add("menu", menucanvas);
        // These buttons get no listener here, so clicking them runs only what the scripts add.
        foreach (var n in new[] { "play", "exit", "rateus", "share", "more" }) button(n, menu, null);
        mainmenu.totlescore_txt = text("total", menu);
        mainmenu.Highest_score = text("highest", menu);
        // The menu is taken out of the scene as a prefab, so only copies the scripts instantiate
        // are shown or clickable. The panels below are built the same way.
        canvas.pref_menucanvas = playerloop.prefab(menucanvas);
        canvas.pref_panlexit = panel("exitpnl", "no", "yes");
        canvas.pref_pnlpause = panel("pausepnl", "home", "resume");
        canvas.pref_pnlfailed = panel("failedpnl", "home", "restart");

        // One frame of 1/60 s runs Start on every behaviour of an active object, and inactive ones
        // wait.
        playerloop.frame(1 / 60f);
    }

    /// <summary>
    /// The position is local to the parent. A null parent leaves the object at the root, where
    /// local and world positions coincide.
    /// </summary>
    static GameObject add(string name, GameObject parent, Vector3 position = new Vector3())
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent.transform);
        g.transform.localPosition = position;
        return g;
    }

    static GameObject hidden(string name, GameObject parent)
    {
        var g = add(name, parent);
        g.SetActive(false);
        return g;
    }

    static Text text(string name, GameObject parent) => add(name, parent).AddComponent<Text>();

    static Button button(string name, GameObject parent, System.Action onclick)
    {
        var b = add(name, parent).AddComponent<Button>();
        if (onclick != null) b.onClick.AddListener(onclick);
        return b;
    }

    static GameObject panel(string name, params string[] buttons)
    {
        // Panels take a RectTransform, and Instantiate keeps that type on copies.
        var p = new GameObject(name, typeof(RectTransform));
        foreach (var b in buttons) button(b, p, null);
        return playerloop.prefab(p);
    }

    // A falling piece: a root that moves and expires, and a child that collides under its own name.
    static GameObject piece(string name, string child, string tag, int layer, bool trigger)
    {
        var root = add(name, null);
        root.AddComponent<godown>();
        root.AddComponent<destryontime>();
        var c = add(child, root);
        c.tag = tag;
        c.layer = layer;
        c.AddComponent<Collider2D>().isTrigger = trigger;
        // Instantiate adds "(Clone)" only to the root's name, so the child keeps a name like
        // "hurdle" and hit can name it on any copy.
        return playerloop.prefab(root);
    }

    // Runs one command line.
    public static void run(string line)
    {
        // Runs of spaces are dropped, so a blank or all-space line has no first word and does
        // nothing.
        var w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        float a = 0, b = 0;
        switch (w.FirstOrDefault())
        {
            case null:
                return;
            // S seconds become round(S*60) frames of 1/60 s: "wait 1.5" runs 90 frames, and "wait
            // 0.005" runs none. Time moves by 1/60 times timeScale per frame, so at scale 0 frames
            // run but time stands still.
            case "wait" when w.Length == 2 && number(w[1], out a):
                for (int i = (int)System.Math.Round(a * 60); i > 0; i--) playerloop.frame(1 / 60f);
                return;
            case "click" when w.Length == 2:
                click(w[1]);
                return;
            // Escape is held for exactly one frame and then released, so GetKey sees it once.
            case "back" when w.Length == 1:
                Input.keys.Add(KeyCode.Escape);
                playerloop.frame(1 / 60f);
                Input.keys.Clear();
                return;
            // A single Began touch at screen pixel (X, Y) lasts one frame, and the touch list is
            // empty again afterwards.
            case "touch" when w.Length == 3 && number(w[1], out a) && number(w[2], out b):
                Input.touches = new[] { new Touch { position = new Vector2(a, b), phase = TouchPhase.Began } };
                playerloop.frame(1 / 60f);
                Input.touches = new Touch[0];
                return;
            case "hit" when w.Length == 3:
                hit(w[1], w[2]);
                return;
            case "show" when w.Length == 1:
                // Lists each active root with its active children. Inactive roots and prefabs are
                // absent, because FindObjectsOfType covers only objects active in the scene.
                foreach (var t in Object.FindObjectsOfType<Transform>().Where(t => !t.parent)) show(t, "");
                System.Console.WriteLine("time scale " + Time.timeScale + ", animal " + stats.currentanimal_obj);
                return;
        }
        // Also reached when a known command has the wrong word count or a bad number, such as
        // "wait soon".
        System.Console.WriteLine("unknown command: " + line);
    }

    /// <summary>
    /// Uses the invariant culture, so "0.5" reads the same whatever the machine's locale.
    /// </summary>
    static bool number(string s, out float f) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

    static void click(string name)
    {
        // Find sees only active objects and takes the first of that name in build order.
        var button = GameObject.Find(name)?.GetComponent<Button>();
        if (!button) System.Console.WriteLine("no button " + name);
        else if (!button.interactable) System.Console.WriteLine(name + " is not interactable");
        else
        {
            // The listeners run first, then one frame, so Start and Update see their effects.
            button.onClick.Invoke();
            playerloop.frame(1 / 60f);
        }
    }

    // A and B touch: triggers when either is a trigger, else a solid collision.
    static void hit(string a, string b)
    {
        // Only colliders on active objects are searched, and the first with each name is used.
        var colliders = Object.FindObjectsOfType<Collider2D>();
        var ca = colliders.FirstOrDefault(c => c.gameObject.name == a);
        var cb = colliders.FirstOrDefault(c => c.gameObject.name == b);
        if (!ca || !cb)
        {
            // Names whichever side is missing, or A when both are missing.
            System.Console.WriteLine("no " + (ca ? b : a) + " to hit");
            return;
        }
        // If either side is a trigger, both get OnTriggerEnter2D with the other's collider.
        // Otherwise each gets OnCollisionEnter2D naming the other object.
        if (ca.isTrigger || cb.isTrigger)
        {
            ca.gameObject.SendMessage("OnTriggerEnter2D", cb);
            cb.gameObject.SendMessage("OnTriggerEnter2D", ca);
        }
        else
        {
            ca.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(cb.gameObject));
            cb.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ca.gameObject));
        }
        // The following frame lets Destroy, Invoke and other effects of the handlers fall due.
        playerloop.frame(1 / 60f);
    }

    static void show(Transform t, string indent)
    {
        var line = indent + t.gameObject.name + " " + t.position;
        var text = t.GetComponent<Text>();
        var button = t.GetComponent<Button>();
        var renderer = t.GetComponent<Renderer>();
        // Only a nonzero z turn is printed, reduced modulo 360 and rounded to whole degrees: 450
        // prints "turned 90".
        if (t.rotation.eulerAngles.z != 0) line += " turned " + (t.rotation.eulerAngles.z % 360).ToString("F0", CultureInfo.InvariantCulture);
        if (text) line += " \"" + text.text + "\"";
        if (button) line += button.interactable ? " [button]" : " [button, not interactable]";
        // Sprite bodies report whether they are shown. Any other renderer, such as the ground's,
        // reports its texture offset.
        if (renderer is SpriteRenderer) line += renderer.enabled ? " [sprite shown]" : " [sprite hidden]";
        else if (renderer) line += " texture offset " + renderer.material.mainTextureOffset;
        if (t.GetComponent<Animator>() && !t.GetComponent<Animator>().enabled) line += " [animator stopped]";
        System.Console.WriteLine(line);
        // Inactive children are left out, along with their subtrees.
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) show(t.GetChild(i), indent + "  ");
    }
}
