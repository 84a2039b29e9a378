// The start: a console host that does Unity's part for the game's scripts. It registers a builder for each scene
// that the scripts load, which creates the objects and wires the fields as the scene would, loads "Splash", then
// runs frames and the commands typed on standard input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host keeps no state of its own: the objects, scenes, saved values and log all live in Engine's
/// static members, so calling Start again gives a fresh run in the same process.
/// </summary>
public static class Host
{
    /// <summary>
    /// Input is read one line at a time until the end of standard input or until Engine.quit is set
    /// by Application.Quit, so any lines typed after a quit are never read.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    /// <summary>A new run, from the first scene or from the one named.</summary>
    public static void Start(string scene = "Splash")
    {
        // Reset also clears the scene table, so the builders must be registered after it and again
        // on every Start.
        Engine.Reset();
        // Splash holds a single object whose only script is SetRegion.
        Register("Splash", () => Put<SetRegion>("SetRegion"));
        Register("Intro", BuildIntro);
        Register("Menu", BuildMenu);
        Register("Game", BuildGame);
        // Load runs the builder while Engine.building is set, so no Awake or OnEnable fires until
        // every object and field is in place.
        Engine.Load(scene);
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated or leading spaces do not change the words: "
        // swipe   up" still gives ["swipe", "up"].
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The command is the first two words only; "swipe up now" gives "swipe up" but is then
        // turned away by the word count checks below.
        var command = string.Join(" ", words.Take(2));
        float number = 0;
        // Only the last word is parsed, with the invariant culture so a dot is always the decimal
        // mark; "wait 1" gives 1, and Engine.Run turns it into round(1 / 0.02) = 50 frames.
        bool numbered = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        // The Length > 1 guard above keeps words[^1] from being read on an empty line, so this
        // return can come after the parse.
        if (words.Length == 0)
            return;
        if (words[0] == "wait" && words.Length == 2 && numbered)
            Engine.Run(number);
        else if (line.Trim() == "tap")
            Press(0, 0);
        else if (command == "swipe up" && words.Length == 2)
            Press(0, Screen.height / 10, Screen.height / 10);
        else if (command == "swipe down" && words.Length == 2)
            Press(0, -Screen.height / 10, -Screen.height / 10);
        else if (line.Trim() == "escape")
        {
            // The flag lasts one frame: Engine.Frame clears every input flag at its end.
            Input.escapeUp = true;
            Engine.Frame();
        }
        else if (words[0] == "send" && (words.Length == 3 || words.Length == 4 && numbered))
            Find(words[1])?.SendMessage(words[2], words.Length == 4 ? number : null);
        else if (words[0] == "touch" && words.Length is 2 or 3)
        {
            // Both names are looked up before anything is sent; with only one name the other side
            // is the object named Player, and a missing name prints a line and sends nothing.
            var one = Find(words[1]);
            var other = Find(words.Length == 3 ? words[2] : "Player");
            if (one != null && other != null)
                Engine.Touch(one, other);
        }
        else if (line.Trim() == "show")
            Show().ForEach(Console.WriteLine);
        else
            Console.WriteLine("unknown command: " + line);
    }

    /// <summary>Mouse button 0 pressed at the screen's middle, moved up by each offset in turn and released on the last, a frame each.</summary>
    public static void Press(params float[] offsets)
    {
        // Each offset is one frame. For a tap, Press(0, 0), frame 0 has down and held set and
        // frame 1 has up set, so the press lasts two frames. For "swipe up", Press(0, 108, 108),
        // the button goes down at the middle, is held 108 pixels higher and is released there.
        for (int i = 0; i < offsets.Length; i++)
        {
            // The middle is (960, 540) from the fixed Screen size; a positive offset moves the
            // point up, as y grows upward on Unity's screen.
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2 + offsets[i], 0);
            Input.mouseDown = i == 0;
            // Held is false on the release frame, so GetMouseButton and GetMouseButtonUp are never
            // both true.
            Input.mouseHeld = i < offsets.Length - 1;
            Input.mouseUp = i == offsets.Length - 1;
            Engine.Frame();
        }
    }

    /// <summary>The texts, bars and toggles of active objects that are not scaled to zero.</summary>
    public static List<string> Show()
    {
        var shown = new List<string>();
        // Objects are listed in the order they were created; a text, bar or toggle under a parent
        // scaled to zero on x is left out.
        foreach (var g in Engine.objects.Where(g => g.activeInHierarchy && Scaled(g.transform)))
        {
            shown.AddRange(g.GetComponents<Text>().Select(t => g.name + ": " + t.text.Replace('\n', ' ')));
            // A fill of 0.5 prints "0.5", and a fill of 1 prints "1", because the format drops
            // trailing zeros.
            shown.AddRange(g.GetComponents<Image>().Select(i => g.name + ": " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)));
            shown.AddRange(g.GetComponents<Toggle>().Select(t => g.name + ": " + (t.isOn ? "on" : "off")));
        }
        return shown;
    }

    /// <summary>
    /// Walks up the parents; any ancestor, or the object itself, with x scale 0 hides it, while y
    /// and z scales are not checked.
    /// </summary>
    static bool Scaled(Transform t) => t == null || t.localScale.x != 0 && Scaled(t.parent);

    /// <summary>
    /// GameObject.Find matches only active objects, so an inactive one is reported as missing too.
    /// </summary>
    static GameObject Find(string name)
    {
        var found = GameObject.Find(name);
        if (found == null)
            Console.WriteLine("no object " + name);
        return found;
    }

    /// <summary>
    /// Leaves runs after every builder, inside Load's building phase, so the filler objects get
    /// their Awake and OnEnable together with the rest of the scene.
    /// </summary>
    static void Register(string scene, Action build) => Engine.Register(scene, () =>
    {
        build();
        Leaves();
    });

    /// <summary>
    /// Fills each field of an engine type that the builder left empty (sounds, texts, animators, effects) with a
    /// new child object named after it, "Owner.field", or two of them for an array.
    /// </summary>
    static void Leaves()
    {
        // The scripts are copied to a list first because Leaf adds new objects to Engine.objects,
        // and changing that list while it is being enumerated would throw.
        foreach (var script in Engine.objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList())
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // For an array field the element type decides both whether the field is filled and
                // what each element is.
                var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                // Fields already set by the builder, value types such as vectors or numbers, and
                // types outside the engine's assembly, such as string, are left as they are.
                if (field.GetValue(script) != null || type.IsValueType || type.Assembly != typeof(GameObject).Assembly)
                    continue;
                // Leading underscores are dropped: a null engine-typed field _clip on Sero gives
                // the child "Sero.clip", and an array field _clips gives "Sero.clips0" and
                // "Sero.clips1".
                var name = script.name + "." + field.Name.TrimStart('_');
                if (!field.FieldType.IsArray)
                {
                    field.SetValue(script, Leaf(type, name, script));
                    continue;
                }
                var items = Array.CreateInstance(type, 2);
                for (int i = 0; i < items.Length; i++)
                    items.SetValue(Leaf(type, name + i, script), i);
                field.SetValue(script, items);
            }
    }

    /// <summary>
    /// The filler object is a child of the script's object, so it is switched on and off with its
    /// owner.
    /// </summary>
    static object Leaf(Type type, string name, Component owner)
    {
        var leaf = Obj(name, owner.gameObject);
        // A Transform field gets the new object's own transform, because AddComponent would add a
        // second Transform beside the one every GameObject already has.
        return type == typeof(GameObject) ? leaf : type == typeof(Transform) ? leaf.transform : leaf.AddComponent(type);
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        // The parent is set after the object is made at the origin, and the parent setter keeps
        // the world position, so a child starts at its parent's negated position locally.
        var g = new GameObject(name) { tag = tag };
        if (parent != null)
            g.transform.parent = parent.transform;
        return g;
    }

    static BoxCollider Trigger(GameObject g)
    {
        var collider = g.AddComponent<BoxCollider>();
        collider.isTrigger = true;
        return collider;
    }

    /// <summary>A new object with the script, and with a trigger collider when it is one.</summary>
    static T Put<T>(string name, GameObject parent = null, bool trigger = false) where T : Component
    {
        var g = Obj(name, parent);
        if (trigger)
            Trigger(g);
        return g.AddComponent<T>();
    }

    static void BuildIntro()
    {
        // Every script of the intro sits on one object, so a message sent to Intro reaches all of
        // them.
        var intro = Put<Intro>("Intro").gameObject;
        intro.AddComponent<Subtitles>();
        intro.AddComponent<GoToMainMenu>();
        intro.AddComponent<Animator>();
    }

    static void BuildMenu()
    {
        Put<MainMenu>("MainMenu");
        Put<ExitPanel>("ExitPanel");
    }

    static void BuildGame()
    {
        var sc = Put<SoundCTRL>("Sounds");
        var camPos = Put<CamPos>("Camera", Obj("CamHolder"));
        var ge = Put<GameEngine>("GameEngine");
        var gameMenu = Put<GameMenu>("GameMenu");
        var language = Put<Language>("Language");
        Put<StartAppBackPlugin>("StartAppBack");

        // The player: the rig with its body and collider, the sprite, and the trigger colliders.
        var player = Obj("Player", null, "Player");
        var body = player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        var hit = player.AddComponent<HitTrigger>();
        var pc = Put<PlayerController>("Sero", player);
        var anim = pc.gameObject.AddComponent<Animator>();
        pc.gameObject.AddComponent<SpriteRenderer>();
        // The Bom trigger is a bare collider with a tag and no script.
        var bom = Trigger(Obj("BomTrigger", player, "Bom"));
        var land = Put<LandTrigger>("LandTrigger", player, true);
        var tutun = Put<TutunTrigger>("TutunTrigger", player, true);
        var kill = Put<KillTrigger>("KillTrigger", player, true);
        var rizaRifki = Put<RizaRifkiMoveUp>("RizaRifki");
        pc._landParticle = Put<deactiveMe>("LandParticle", pc.gameObject).gameObject;
        pc._camPos = camPos;
        pc._ge = ge;
        pc._gameMenu = gameMenu;
        pc._sc = sc;
        // One Animator is shared by the controller and three triggers, so a parameter set by any
        // of them is seen by all.
        pc._anim = land._anim = tutun._anim = hit._anim = anim;
        pc._rigid = tutun._rigid = body;
        pc._bomTrigger = bom;
        pc._rizaRifki = hit._rizaRifki = rizaRifki;
        hit._pc = tutun._pc = pc;
        // The triggers are kept in this order: bomb, land, smoke, then kill.
        hit._triggers = new[] { bom, land.GetComponent<BoxCollider>(), tutun.GetComponent<BoxCollider>(), kill.GetComponent<BoxCollider>() };
        tutun._Sero = player.transform;
        tutun._rizaRifki = rizaRifki.gameObject;
        kill._hit = hit;
        camPos._player = player.transform;
        ge._pc = gameMenu._pc = pc;
        gameMenu._sc = sc;
        var watch = Obj("WatchScreen", gameMenu.gameObject);
        gameMenu._watchScreen = watch.transform;
        gameMenu._watchText = Put<Text>("WatchText", watch);
        gameMenu._watchmeter = Put<Text>("WatchMeter", watch);
        // One text: Language writes its title, the game over adds the best distance.
        ge._bestScoreText = language._eniyi = Put<Text>("BestText");

        // The starter platform, the edge that switches platforms off, and a wall.
        var roof = Obj("Roof", null, "Roof");
        roof.AddComponent<BoxCollider>();
        roof.AddComponent<MovePlatform>();
        Trigger(Obj("PT", roof, "PT"));
        // Platform sits on the GameEngine object and starts from the roof.
        ge.gameObject.AddComponent<Platform>()._starter = roof.transform;
        Put<DeactivatePlatform>("Edge", null, true);
        Obj("Wall", null, "Duvar").AddComponent<BoxCollider>();

        // Pickups: the helper, the bonus carrier with a row of bonuses, the ball and the bar it runs on.
        var helper = Put<RizaRifkiActivate>("Helper");
        Trigger(Obj("Tutun", helper.gameObject, "Tutun"));
        var fc = Put<FireCemil>("FireCemil", null, true);
        fc._transform = fc.transform;
        fc._rigid = fc.gameObject.AddComponent<Rigidbody>();
        var loadBar = Put<Image>("LoadBar");
        // An Image starts full at 1, so the bar is emptied before the bonuses fill it.
        loadBar.fillAmount = 0;
        for (int i = 1; i <= 10; i++)
        {
            var bonus = Put<BonusTrigger>("Bonus" + i, null, true);
            bonus._ge = ge;
            bonus._sc = sc;
            bonus._fc = fc;
            bonus._loadBar = loadBar;
            // ??= keeps only the first bonus, Bonus1, as the carrier's bonus.
            fc._bonus ??= bonus.gameObject;
        }
        var mt = Put<MisketTrigger>("Misket", null, true);
        mt.gameObject.AddComponent<SpriteRenderer>();
        mt._sc = sc;
        mt._ge = ge;
        mt._seroAnim = anim;
        var normal = Put<BackToNormal>("Bar");
        mt._bar = normal.gameObject.AddComponent<Animator>();
        normal._sc = sc;
        normal._mt = mt;
        var skip = Put<SkipMisketTrigger>("SkipMisket", null, true);
        skip._mt = mt;
        skip._loadBar = loadBar;

        // Obstacles and their triggers.
        var cizer = Put<Cizer>("Cizer");
        cizer._sc = sc;
        cizer._killTrigger = Trigger(Obj("CizerKill", cizer.gameObject, "Kill"));
        // The kill collider starts disabled, so Engine.Touch skips it until a script enables it.
        cizer._killTrigger.enabled = false;
        Put<FireCizerTrigger>("FireCizerTrigger", null, true);
        Put<FireTonguc>("FireTonguc", null, true);
        var semistan = Put<SemistanChainEnabler>("Semistan", null, true);
        semistan._rigid = semistan.gameObject.AddComponent<Rigidbody>();
        // Its only collider is a trigger, so the stub physics would move it; with gravity off it
        // stays put until it is given a velocity.
        semistan._rigid.useGravity = false;
        var tube = Put<BomTrigger>("Tube", null, true);
        Obj("Tup", tube.gameObject);
        Obj("Bomm", tube.gameObject);
        tube._sc = sc;
        tube._withSemistan = true;
        // The tube and the chain enabler drive the same Animator.
        tube._Semistan = semistan._semistan = semistan.gameObject.AddComponent<Animator>();
        Put<TupRotate>("TupRotate")._value = 30;
        Put<ZoomOut>("ZoomOut", null, true)._camPos = new Vector3(0, 2, -6);
        var particle = Obj("Particle");
        particle.AddComponent<ParticleSystemRenderer>();
        particle.AddComponent<particleSort>()._foreGround = true;
        Put<PlaySound>("PlaySound");
        Put<TriggerSound>("TriggerSound", null, true);
    }
}
