// Does Unity's part for the game's scripts: builds the scenes, runs the frames and turns typed
// commands (one a line on standard input) into a player's clicks, keys and drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CoverShooter;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Reads commands from standard input and advances the game by whole frames through FrameLoop after
/// each one. Run splits a line and acts on components it finds by type, or on objects by name,
/// through reflection or SendMessage. It prints any failure as one line and then still runs one
/// frame, or as many as wait asks. Build, which FrameLoop calls when a scene loads, creates the
/// scene's objects inactive through Add, which fills null Unity fields through Made. Build then
/// activates the staged objects together, so their scripts wake only once the scene's objects exist
/// and their fields are filled.
/// </summary>
public static class Host
{
    /// <summary>
    /// Scaled seconds per frame; wait 1 therefore runs ten frames.
    /// </summary>
    public const float FrameTime = 0.1f;
    /// <summary>
    /// Objects that Add made inactive and that Build switches on after the whole scene is built;
    /// cleared each build so a later scene does not re-activate them.
    /// </summary>
    static readonly List<GameObject> toActivate = new List<GameObject>();
    /// <summary>
    /// Set by BuildGameplay; enter sends it as the entering collider and hit names its object as
    /// the source.
    /// </summary>
    static Collider player;

    public static void Main()
    {
        // The menu is built, and has had its first Start and Update, before the first command is
        // read.
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
            Run(line);
    }

    /// <summary>A new launch: everything from an earlier one ends, and the menu loads.</summary>
    public static void Start()
    {
        // Kills every object, kept ones too, and only marks the menu as pending; the frame below
        // does the build.
        FrameLoop.Start("Menu", Build);
        FrameLoop.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        // Repeated spaces are ignored; a blank line does nothing and runs no frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // Only the key command sets this; the loop below clears it after the first frame, so a key
        // counts as pressed for one frame.
        KeyCode? key = null;
        // Every command but wait advances exactly one frame.
        float seconds = FrameTime;
        try
        {
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "click":
                    // Find searches inactive objects too, so a hidden button can still be clicked;
                    // only a public method with no parameters is found.
                    var (type, method) = Member(arg);
                    var button = Find(type);
                    (button.GetType().GetMethod(method, Type.EmptyTypes) ?? throw new Exception(type + " has no public method " + method))
                        .Invoke(button, null);
                    break;
                case "key":
                    // Enum.TryParse is case sensitive, so the name must match KeyCode exactly; it
                    // also accepts a number.
                    key = Enum.TryParse(arg, out KeyCode k) ? k : throw new Exception("unknown key " + arg);
                    break;
                case "enter":
                    // The first object holding that component type, active or not; it must carry
                    // an enabled Collider.
                    var trigger = Find(arg).gameObject;
                    var collider = trigger.GetComponent<Collider>();
                    if (collider == null || !collider.enabled)
                        throw new Exception(arg + " has no enabled collider");
                    // Every script on that object gets the call with the player's collider, as if
                    // the player had walked in.
                    trigger.SendMessage("OnTriggerEnter", player);
                    break;
                case "hit":
                    // Invariant culture, so decimals take a point: "hit 1.5 0 2".
                    var at = new Vector3(Number(words, 1), Number(words, 2), Number(words, 3));
                    Find("HitEffect").gameObject.SendMessage("OnHit", new Hit(at, new Vector3(0, 1, 0), 10, player.gameObject));
                    break;
                case "wait":
                    // Zero or a negative number runs no frame, because the loop test fails at
                    // once.
                    seconds = Number(words, 1);
                    break;
                case "focus":
                    // A copy of the list, so objects made or destroyed by a handler do not disturb
                    // the loop; inactive objects get the message too.
                    foreach (var o in FrameLoop.objects.ToArray())
                        o.SendMessage("OnApplicationFocus", true);
                    break;
                case "show":
                    // The first object with that exact name in creation order, inactive ones
                    // included.
                    Show(FrameLoop.objects.FirstOrDefault(o => o.name == arg) ?? throw new Exception("no object named " + arg));
                    break;
                case "get":
                    var (owner, name) = Member(arg);
                    // Static members only, public or not, from a type in the game's assembly.
                    var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
                    var ownerType = Named(owner);
                    var field = ownerType.GetField(name, flags);
                    var property = ownerType.GetProperty(name, flags);
                    if (field == null && property == null)
                        throw new Exception(owner + " has no static " + name);
                    Console.WriteLine(arg + " = " + (field != null ? field.GetValue(null) : property.GetValue(null)));
                    break;
                case "pref":
                    Console.WriteLine(arg + " = " + (PlayerPrefs.HasKey(arg) ? PlayerPrefs.GetString(arg) : "(not set)"));
                    break;
                default:
                    throw new Exception("unknown command " + words[0]);
            }
        }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown inside the invoked method, so its inner
            // exception carries the game's own message.
            Console.WriteLine("Can't do '" + line + "': " + (e.InnerException ?? e).Message);
        }
        // Half a frame of slack keeps float rounding from adding or losing a frame: for wait 1 the
        // limit is 0.95, so passed takes 0 to 0.9, giving ten frames.
        for (float passed = 0; passed < seconds - FrameTime / 2; passed += FrameTime, key = null)
            FrameLoop.Frame(FrameTime, key);
    }

    static (string, string) Member(string arg)
    {
        // The last dot splits, so "A.B.c" gives ("A.B", "c"); a leading dot or no dot is rejected.
        int dot = arg.LastIndexOf('.');
        return dot > 0 ? (arg.Substring(0, dot), arg.Substring(dot + 1)) : throw new Exception("write Type.member");
    }

    /// <summary>
    /// A missing or unparsable word gives an error that shows the usage for the command in
    /// words[0].
    /// </summary>
    static float Number(string[] words, int index) =>
        words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out var number)
            ? number : throw new Exception("write " + words[0] + (words[0] == "hit" ? " x y z" : " seconds") + " in numbers");

    /// <summary>
    /// Searches the assembly that holds Menu; when two types share a simple name, the first one
    /// found wins.
    /// </summary>
    static Type Named(string name) =>
        typeof(Menu).Assembly.GetTypes().FirstOrDefault(t => t.Name == name || t.FullName == name) ?? throw new Exception("no type " + name);

    static Component Find(string typeName)
    {
        var type = Named(typeName);
        // GetComponent matches subclasses too, and the first object in creation order that has one
        // wins.
        return FrameLoop.objects.Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null) ?? throw new Exception("no " + typeName + " in this scene");
    }

    static void Show(GameObject o)
    {
        // activeInHierarchy is false when any parent is inactive, even if the object's own flag is
        // true.
        string line = o.name + ": active " + o.activeInHierarchy;
        if (o.GetComponent<Text>() is Text text)
            line += ", text \"" + text.text + "\"";
        if (o.GetComponent<Image>() is Image image)
            line += ", sprite " + (image.sprite ? image.sprite.name : "none") + ", colour " + image.color;
        if (o.GetComponent<Button>() is Button button)
            line += ", interactable " + button.interactable;
        if (o.GetComponent<MeshRenderer>() is MeshRenderer renderer)
            line += ", material " + renderer.material;
        Console.WriteLine(line + ", position " + o.transform.position);
    }

    static void Build(string scene)
    {
        // In every scene; once one AdsManager is kept across loads, the newer one destroys itself
        // in Awake.
        Add<AdsManager>("AdsManager");
        if (scene == "Menu")
            BuildMenu();
        else
            BuildGameplay();
        // Activation follows the order of the Add calls, and that order sets the order of Awake
        // and OnEnable.
        foreach (var o in toActivate)
            o.SetActive(true);
        toActivate.Clear();
    }

    static void BuildMenu()
    {
        // Added first, so the menu's set action can reuse its popup and language button.
        var bonus = Add<DailyBonusManager>("DailyBonusManager");
        var menu = Add<Menu>("Menu", m =>
        {
            // set runs before Made fills the remaining null fields, so these references are not
            // replaced.
            m.DailyBonuspopup = bonus.dailyBonusPopup;
            m.LocalizationDropDownBtn = bonus.LanguageChangeBtn;
            m.dailyCoins = new[] { 100, 200, 300, 400, 500, 600, 1000 };
        });
        // Under returns the new canvas, so the canvas is what gets hidden; the page inside keeps
        // activeSelf true but is inactive in the hierarchy.
        Hide(Under(new GameObject("StoreCanvas"), menu.storepage), Under(new GameObject("HelpCanvas"), menu.helppage), menu.mpage,
            menu.DailyBonuspopup, menu.helppage, menu.helpblackbg, menu.storeblackbg, menu.ThemeSelection, menu.ModeSelectionBG);
    }

    /// <summary>The scene for every other name: URGame, URGame_TaskMode and Avatar1.</summary>
    static void BuildGameplay()
    {
        var levelComplete = Add<LevelComplete>("LevelComplete");
        // Gives the object Made created for nxtbtns three child objects.
        Under(levelComplete.nxtbtns, new GameObject("nxtbtns0"), new GameObject("nxtbtns1"), new GameObject("nxtbtns2"));
        Hide(levelComplete.LevelFailBg, levelComplete.DiscountPopUp, levelComplete.pausePage, levelComplete.sharepopup,
            levelComplete.ratepopup, levelComplete.shoppage, levelComplete.storepage);
        var ambi = Add<AmbiColor>("AmbiColor", a => a.Givecolours = new[]
        {
            new Color(1, 0.9f, 0.8f), new Color(0.5f, 0.6f, 0.9f), new Color(0.4f, 0.3f, 0.3f), new Color(0.2f, 0.2f, 0.4f)
        });
        var tasks = Add<TasksOn>("TasksOn", t => t.AllTasksInEachTheme = Enumerable.Range(0, 5).Select(i => new GameObject("AllTasksInEachTheme" + i)).ToArray());
        // With Made's four elements in each of Thems and ThemTasks plus the five tasks, this hides
        // thirteen objects.
        Hide(ambi.Thems.Concat(ambi.ThemTasks).Concat(tasks.AllTasksInEachTheme).ToArray());
        Add<RVehicleStarter>("RVehicleStarter");
        Add<CashInGame>("CashInGame");
        Add<RCC_EnterExitCar>("RCC_EnterExitCar");
        // The timer canvas and the task popup are never put in toActivate; they stay inactive, and
        // unwoken, until game code activates them.
        var timer = Add<Exitttt>("TimerCanvas", null, false);
        var popup = Add<TaskPopUpHandler>("TaskBg", p =>
        {
            p.TimerCanvas = timer.gameObject;
            p.PauseButt = levelComplete.pausebtn;
        }, false);
        // Made inactive before the component is added, so MapCanvasController's Awake waits until
        // the map is shown.
        var map = new GameObject("MapCanvas");
        map.SetActive(false);
        map.AddComponent<MapCanvasController>();
        Add<TaskTrigger>("TaskTrigger", t =>
        {
            t.MapCanvas = map;
            t.TaskBg = popup.gameObject;
        }).gameObject.AddComponent<BoxCollider>();
        var pullIn = Add<Triggerrrrrrr>("Triggerrrrrrr");
        pullIn.Camee.AddComponent<RCC_Camera>();
        pullIn.gameObject.AddComponent<BoxCollider>();
        var thief = Add<ThiefCarBlast>("ThiefCarBlast");
        thief.CarBody.AddComponent<MeshRenderer>();
        thief.gameObject.AddComponent<BoxCollider>();
        Hide(thief.CarBlastParticle);
        Add<FailCheck>("FailCheck").gameObject.AddComponent<BoxCollider>();
        Hide(Add<HitEffect>("HitEffect").Effect);
        new GameObject("BGMusic");
        new GameObject("RCCCanvas");
        // Tagged Player, with the collider that enter and hit hand to the game.
        player = new GameObject("Player") { tag = "Player" }.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// A scene object holding a T, kept inactive until the scene is built, with what the Inspector
    /// would set: set's values, and an object named after every other public object field.
    /// </summary>
    static T Add<T>(string name, Action<T> set = null, bool active = true) where T : Component
    {
        var o = new GameObject(name);
        // Inactive, so AddComponent below does not run Awake before the fields are filled.
        o.SetActive(false);
        var component = o.AddComponent<T>();
        set?.Invoke(component);
        // Only public instance fields that are still null get a made value; values from the set
        // action and field initializers stay.
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (field.GetValue(component) == null && Made(field.FieldType, field.Name) is object value)
                field.SetValue(component, value);
        // With active false the object is never staged, so Build leaves it inactive.
        if (active)
            toActivate.Add(o);
        return component;
    }

    static object Made(Type type, string name)
    {
        // Arrays of Unity objects get four elements named with an index, so a field Thems becomes
        // Thems0 to Thems3.
        if (type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
        {
            var items = Array.CreateInstance(type.GetElementType(), 4);
            for (int i = 0; i < items.Length; i++)
                items.SetValue(Made(type.GetElementType(), name + i), i);
            return items;
        }
        if (type == typeof(GameObject))
            return new GameObject(name);
        // The new object is active, so AddComponent runs the component's Awake and OnEnable at
        // once, before the scene is finished.
        if (typeof(Component).IsAssignableFrom(type))
            return new GameObject(name).AddComponent(type);
        // Other Unity objects, such as Material or Sprite, come from a parameterless constructor.
        if (typeof(Object).IsAssignableFrom(type))
        {
            var made = (Object)Activator.CreateInstance(type);
            made.name = name;
            return made;
        }
        // Any other type gives null, and Add leaves that field unset.
        return null;
    }

    static GameObject Under(GameObject parent, params GameObject[] children)
    {
        // Setting parent removes the child from the list of any parent it had before.
        foreach (var child in children)
            child.transform.parent = parent.transform;
        return parent;
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (var o in objects)
            o.SetActive(false);
    }
}
