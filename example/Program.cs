// The start program, in the Unity player's place: it builds the title and game scenes in code (as
// the engine would from the scene files, which are not among these files), reads one tap a line
// and prints what is on screen. Art is blank placeholders: a Sprite or AudioClip with a name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Name of the scene last loaded, including one with no builder such as EndingScene; Main stops
    /// reading taps once it is EndingScene.
    /// </summary>
    public static string scene;
    /// <summary>
    /// Load clears title and game, and only the builder for the loaded scene sets one of them, so
    /// at most one is set; Tap sends every word to the title while it is set.
    /// </summary>
    public static TitleMgr title;
    public static GameMgr game;

    /// <summary>
    /// Every GameObject made through Obj, in creation order; Screen lists the shown ones in this
    /// order.
    /// </summary>
    static readonly List<GameObject> objs = new List<GameObject>();
    /// <summary>
    /// Child to parent, read by Shown; Obj records the parent it is given, and a later Parent call
    /// overwrites that entry.
    /// </summary>
    static readonly Dictionary<GameObject, GameObject> parents = new Dictionary<GameObject, GameObject>();
    /// <summary>
    /// Tap word to the object that must be shown for the tap to go through; several words can share
    /// one object, and a word with no entry skips that check.
    /// </summary>
    static readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
    /// <summary>
    /// Words that go to GameMgr.PushBtn; HINT0 to HINT9 are caught earlier in Tap by their length
    /// of 5.
    /// </summary>
    static readonly string[] gameBtns = { "LEFT", "RIGHT", "BACK", "HINT", "MESS", "HINTCLOSE" };

    /// <summary>
    /// Everything from the last scene is dropped before building, so its objects no longer appear
    /// in Screen or take taps; an unknown name leaves title and game null, and then Tap ignores
    /// every word.
    /// </summary>
    public static void Load(string name)
    {
        scene = name;
        title = null;
        game = null;
        objs.Clear();
        parents.Clear();
        buttons.Clear();
        if (name == "TitleScene") BuildTitle();
        else if (name == "GameScene") BuildGame();
        else Console.WriteLine("The ending is reached: " + name + " is not among these files.");
    }

    static void BuildTitle()
    {
        GameObject root = Obj("Title", null);
        SoundMgr sound = Sound(root, "INIT", 1);
        title = root.AddComponent<TitleMgr>();
        title.soundMgr = sound;
        title.imgsInit = Enumerable.Range(0, 4).Select(i => Img("imgsInit" + i, root)).ToArray();
        title.imgsConf = Enumerable.Range(0, 3).Select(i => Img("imgsConf" + i, root)).ToArray();
        // Fill runs after imgsInit and imgsConf are set, so it makes only the fields still null,
        // fadeImg among them.
        Fill(title, root);
        // Set after Fill because Fill creates fadeImg; an alpha of 1 keeps it shown until its
        // alpha drops to 0.
        title.fadeImg.color = new Color(0, 0, 0, 1);
        // Append<object> widens the Image array so the btnsInit GameObject fits in the same object
        // array for Parent.
        Parent(title.layerInit, title.imgsInit.Append<object>(title.btnsInit).ToArray());
        Parent(title.layerConfirm, title.imgsConf.Append<object>(title.btnsConf).ToArray());
        Parent(title.layerOpening, title.messText, title.messBtn);
        Parent(title.ruleImg.gameObject, title.ruleBtn);
        Parent(title.fadeImg.gameObject, title.fadeText);
        // All three words share btnsInit, so Tap checks only that the group is shown, not each
        // button.
        foreach (string word in new[] { "HAJIME", "TUDUKI", "OTHER" }) buttons[word] = title.btnsInit;
        buttons["YES"] = buttons["NO"] = title.btnsConf;
        buttons["MESS"] = title.messBtn.gameObject;
        buttons["RULE"] = title.ruleBtn.gameObject;
        buttons["SKIP"] = title.skipBtn.gameObject;
        // sound comes first, so its Awake and Start run before the title's in each pass of
        // Engine.Start.
        Engine.Start(sound, title);
    }

    static void BuildGame()
    {
        GameObject root = Obj("Game", null);
        SoundMgr sound = Sound(root, "GAME", 6);
        // game must be set before the Room calls below, since Room copies it into each room's mgr.
        game = root.AddComponent<GameMgr>();
        game.soundMgr = sound;
        game.itemImgs = GameMgr.ITEM_KEYS.Select(key => Img(key, root)).ToArray();
        game.hintSps = new[] { new Sprite { name = "HINT_L3_1" } };
        // Left and right form a ring: RIGHT goes L3, L4, L5, then back to L3, and LEFT runs the
        // other way.
        RoomMgrL3 l3 = Room<RoomMgrL3>("L3", "L5", "L4");
        l3.gojiSps = new[] { new Sprite { name = "goji0" }, new Sprite { name = "goji1" } };
        // The first entry, L3, is the room GameMgr.Start shows.
        game.rooms = new RoomRootMgr[] { l3, Room<RoomMgrL4>("L4", "L3", "L5"), Room<RoomMgrL5>("L5", "L4", "L3") };
        // Rooms are filled before game, and game.rooms is already set, so Fill on game leaves the
        // rooms array alone.
        foreach (RoomRootMgr room in game.rooms) Fill(room, room.gameObject);
        Fill(game, root);
        Parent(l3.bookObj, l3.gojiImg, l3.gojiBtn);
        Parent(game.messObj, game.messText);
        Parent(game.hintObj, game.hintText, game.hintImg);
        buttons["MESS"] = game.messObj;
        buttons["HINTCLOSE"] = game.hintObj;
        buttons["GOJI"] = l3.gojiBtn.gameObject;
        buttons["CLOSE"] = l3.bookObj;
        // updateItemBar hides the slot of an item not held, so tapping it prints that it is not on
        // screen.
        for (int i = 0; i < GameMgr.ITEM_KEYS.Length; i++) buttons[GameMgr.ITEM_KEYS[i]] = game.itemImgs[i].gameObject;
        Engine.Start(new MonoBehaviour[] { sound, game }.Concat(game.rooms).ToArray());
    }

    /// <summary>
    /// A SoundMgr with the AudioSources for the indices below 10 and one more for the cues; each
    /// clip is named after the SoundMgr constant of this scene that reaches it.
    /// </summary>
    public static SoundMgr Sound(GameObject obj, string sceneName, int sources)
    {
        // The SoundMgr constants of the scene, such as GAME_CHANGE for GAME; their values are read
        // as int.
        FieldInfo[] consts = typeof(SoundMgr).GetFields().Where(f => f.IsStatic && f.Name.StartsWith(sceneName + "_")).ToArray();
        // Value 14 with no matching constant would give a clip named GAME_14.
        Func<int, AudioClip> clip = v => new AudioClip { name = consts.FirstOrDefault(f => (int)f.GetValue(null) == v)?.Name ?? sceneName + "_" + v };
        // The bound is inclusive, so sources + 1 AudioSources are made: INIT with 1 gives sources
        // for indices 0 and 1.
        for (int i = 0; i <= sources; i++) obj.AddComponent<AudioSource>().clip = clip(i);
        SoundMgr sound = obj.AddComponent<SoundMgr>();
        sound.sceneName = sceneName;
        // Covers values 10 up to the largest constant: a maximum of 14 gives Range(10, 5), so
        // acList[k] holds the clip for value k + 10; Max throws when no constant matches the
        // scene.
        sound.acList = Enumerable.Range(10, consts.Max(f => (int)f.GetValue(null)) - 9).Select(clip).ToArray();
        return sound;
    }

    static T Room<T>(string roomStr, string left, string right) where T : RoomRootMgr
    {
        // A room has no parent, so its own active flag alone decides whether its contents are
        // shown.
        T room = Obj(roomStr, null).AddComponent<T>();
        room.mgr = game;
        room.roomStr = roomStr;
        room.leftRoomStr = left;
        room.rightRoomStr = right;
        room.isHint = true;
        return room;
    }

    /// <summary>Gives each unset GameObject or component field a fresh object named after it.</summary>
    static void Fill(MonoBehaviour behaviour, GameObject parent)
    {
        // GetFields without flags gives the public fields only; fields of other types, such as
        // Sprite arrays or strings, stay null, which is why hintSps and gojiSps are set by hand.
        foreach (FieldInfo f in behaviour.GetType().GetFields().Where(f => f.GetValue(behaviour) == null))
        {
            if (f.FieldType == typeof(GameObject)) f.SetValue(behaviour, Obj(f.Name, parent));
            else if (f.FieldType.IsSubclassOf(typeof(Component))) f.SetValue(behaviour, Obj(f.Name, parent).AddComponent(f.FieldType));
        }
    }

    static GameObject Obj(string name, GameObject parent)
    {
        GameObject obj = new GameObject(name);
        objs.Add(obj);
        if (parent != null) parents[obj] = parent;
        return obj;
    }

    static Image Img(string name, GameObject parent)
    {
        // The sprite is named after the object so Screen can print it.
        Image img = Obj(name, parent).AddComponent<Image>();
        img.sprite = new Sprite { name = name };
        return img;
    }

    static void Parent(GameObject parent, params object[] children)
    {
        // A component child is recorded through its GameObject; any other object fails the cast.
        foreach (object child in children) parents[child as GameObject ?? ((Component)child).gameObject] = parent;
    }

    /// <summary>Active, under shown parents, and not faded out.</summary>
    public static bool Shown(GameObject obj) =>
        obj.activeSelf && (!parents.TryGetValue(obj, out GameObject parent) || Shown(parent)) && obj.GetComponents<Graphic>().All(g => g.color.a > 0);

    /// <summary>
    /// Relies on showRoom leaving exactly one room active; First throws when none is.
    /// </summary>
    public static RoomRootMgr Room() => game.rooms.First(r => r.gameObject.activeSelf);

    public static void Tap(string word)
    {
        // HINT0 gives 0 and HINT3 gives 3, while HINT and HINTCLOSE have other lengths and give
        // -1.
        int hint = word.StartsWith("HINT") && word.Length == 5 ? word[4] - '0' : -1;
        // Hint n is checked against the room's field hintBtn(n + 1); GetField gives null when the
        // room has no such field, and the tap then goes through unchecked.
        object button = hint >= 0 ? Room().GetType().GetField("hintBtn" + (hint + 1))?.GetValue(Room()) : buttons.GetValueOrDefault(word);
        // Words with no entry, such as BIN, BOOK or DOOR, have a null button and skip the check.
        if (button != null && !Shown(button as GameObject ?? ((Component)button).gameObject))
        {
            Console.WriteLine("(" + word + " is not on screen)");
        }
        else if (title != null)
        {
            title.PushBtn(word);
        }
        else if (game == null)
        {
            return;
        }
        else if (hint >= 0)
        {
            // Looked up by name on the room's own type, with the zero-based index.
            Room().GetType().GetMethod("pushHintBtn").Invoke(Room(), new object[] { hint });
        }
        else if (GameMgr.ITEM_KEYS.Contains(word))
        {
            // The index in ITEM_KEYS is also the slot index in itemImgs.
            game.pushItem(Array.IndexOf(GameMgr.ITEM_KEYS, word));
        }
        else if (gameBtns.Contains(word))
        {
            game.PushBtn(word);
        }
        else
        {
            game.pushEvent(word);
        }
    }

    public static string Screen()
    {
        string screen = "[" + scene + "]";
        foreach (GameObject obj in objs.Where(Shown))
        {
            screen += "\n  " + obj.name;
            foreach (Text text in obj.GetComponents<Text>()) screen += " \"" + text.text + "\"";
            foreach (Image img in obj.GetComponents<Image>()) if (img.sprite != null) screen += " [" + img.sprite.name + "]";
            // A z of -90.4 is printed as turned -90; offsets under 0.5 are left out as resting.
            if (Math.Abs(obj.transform.localRotation.eulerAngles.z) >= 0.5f) screen += " turned " + obj.transform.localRotation.eulerAngles.z.ToString("0");
            if (Math.Abs(obj.transform.localPosition.y) >= 0.5f) screen += " at y " + obj.transform.localPosition.y.ToString("0");
        }
        return screen;
    }
}

public static class Program
{
    public static void Main()
    {
        // Must be set before Open, which calls SceneLoader.
        Engine.SceneLoader = Scenes.Load;
        Engine.Open("TitleScene");
        // Start-up tweens and coroutines run to their end before the first screen is printed.
        Engine.Settle();
        Console.WriteLine(Scenes.Screen());
        string line;
        // A tap that ends in EndingScene sets scene inside Settle, through Engine.Open and Load,
        // so the loop ends after printing it.
        while (Scenes.scene != "EndingScene" && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            Scenes.Tap(line.Trim());
            Engine.Settle();
            Console.WriteLine(Scenes.Screen());
        }
    }
}
