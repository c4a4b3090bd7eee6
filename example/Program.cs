// The console host: it plays the Unity player's part for the game's scripts on the stand-in engine
// in stubs/. It makes each scene's content (what Unity's scene files would hold), runs the frames
// and hands the typed pointer and keys to the scripts.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using JBApp;
using PhantomFactory;

public static class Program
{
    /// <summary>
    /// The screen is 540 x 960, half of the 1080 x 1920 that Button's sizes are drawn for, and the
    /// canvas gets the same size.
    /// </summary>
    const int Width = 540;
    const int Height = 960;
    /// <summary>
    /// Canvas makes one object per name, named "Sound" plus the name, such as "SoundClick", each
    /// with an AudioSource.
    /// </summary>
    static readonly string[] sounds = { "MIR", "Click", "Win", "GameOver", "Matched", "Failed", "PopDot", "PushDot" };
    /// <summary>
    /// Replaced by each Canvas call, so every scene builder must call Canvas before Button or
    /// Clock, which parent to it.
    /// </summary>
    static GameObject canvas;

    public static void Main()
    {
        // Setup comes first because the frame that Load runs looks up the scene's builder in
        // SceneManager.scenes.
        Setup("progress.json");
        Load("Splash");
        Run(Console.In);
    }

    /// <summary>Typed commands, one a line, until the input ends, quit, or Application.Quit.</summary>
    public static void Run(TextReader input)
    {
        string line;
        // The quit flag is checked before reading, so no further line is read once a command's
        // frames call Application.Quit; a blank line goes on to Command.
        while (!Application.quitCalled && (line = input.ReadLine()) != null && line.Trim() != "quit")
        {
            Command(line);
        }
    }

    /// <summary>The screen, the frame time, the player's progress file, the prefabs and the scenes.</summary>
    public static void Setup(string progressFile)
    {
        // Invariant culture makes float.Parse in Command and the number formats in Show use a dot
        // on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Screen.width = Width;
        Screen.height = Height;
        // Wait divides seconds by this value to get a frame count.
        Time.deltaTime = 1f / 60;
        // Opened before any scene is built, so the scripts' first reads already see the saved
        // progress.
        PlayerPrefs.Open(progressFile);
        // The tag and Renderer are set on the asset itself, so every copy carries them.
        foreach (string name in new[] { "CardFrom", "CardDest", "CardShadow" })
        {
            GameObject card = Prefab(name);
            card.tag = Card.TAG;
            card.AddComponent<Renderer>();
        }
        foreach (string name in new[] { "DotFrom", "DotDest", "DotRed" })
        {
            Prefab(name);
        }
        // SceneManager.Apply calls the builder registered under the loaded name; the scene command
        // refuses names that are missing here.
        SceneManager.scenes["Splash"] = SplashScene;
        SceneManager.scenes["Start"] = StartScene;
        SceneManager.scenes["NotifyStartGame"] = NotifyStartGameScene;
        SceneManager.scenes["Game"] = GameScene;
        SceneManager.scenes["Sandbox"] = SandboxScene;
    }

    /// <summary>A blank placeholder, made inactive: JB.SetParent activates each copy.</summary>
    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<Image>();
        prefab.SetActive(false);
        // Resources.Add takes the object out of the scene list, so Find, show and
        // FindObjectsOfType never see the prefab itself.
        Resources.Add("Prefabs/" + name, prefab);
        return prefab;
    }

    /// <summary>Loads a scene as the game does and runs the frame that applies it.</summary>
    public static void Load(string scene)
    {
        JB.LoadScene(scene);
        // SceneManager applies a pending load at the end of PlayerLoop.Run, so the scene's objects
        // exist only after this frame.
        PlayerLoop.Run();
    }

    /// <summary>
    /// The first word chooses the command. For example "press 270 480 0.5" holds the mouse at (270,
    /// 480) for 30 frames, and "key LeftArrow 1" holds that key for 60.
    /// </summary>
    public static void Command(string line)
    {
        // Dropping empty entries lets words be split by any number of spaces.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A blank line becomes "" and falls to the default case.
            switch (words.Length == 0 ? "" : words[0])
            {
                case "wait":
                    Wait(float.Parse(words[1]));
                    break;
                case "click":
                    Click(Target(words[1]));
                    break;
                case "drag":
                    Drag(Target(words[1]), new Vector2(float.Parse(words[2]), float.Parse(words[3])));
                    break;
                case "press":
                    Input.mousePosition = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                    // Held through the wait's frames, so GetMouseButtonDown is true in the first
                    // one; the release is seen only in frames run by a later command, and a wait
                    // that rounds to 0 frames means the press is never seen.
                    Input.mouseHeld = true;
                    Wait(float.Parse(words[3]));
                    Input.mouseHeld = false;
                    break;
                case "key":
                    // Only the four arrow names exist; any other name throws ArgumentException,
                    // caught below.
                    KeyCode key = Enum.Parse<KeyCode>(words[1]);
                    Input.keysHeld.Add(key);
                    Wait(float.Parse(words[2]));
                    Input.keysHeld.Remove(key);
                    break;
                case "scene":
                    // Checked here because a missing name would otherwise only fail in
                    // SceneManager.Apply's lookup during a later frame, outside this catch.
                    if (!SceneManager.scenes.ContainsKey(words[1]))
                    {
                        throw new ArgumentException("no scene " + words[1]);
                    }
                    // Unlike Load, no frame runs here; the change takes effect during the frames
                    // of a following command.
                    JB.LoadScene(words[1], 0.5f, 0.5f, Color.black);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line + " (wait, click, drag, press, key, scene, show, quit)");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("cannot do \"" + line + "\": " + e.Message);
        }
    }

    /// <summary>Runs frames for that many seconds, each paced to real time, since the scripts also
    /// time themselves with the clock.</summary>
    static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // The frame count is seconds divided by the frame time, rounded: 0.5 s gives 30 frames,
        // 0.01 s gives 1, 0.005 s gives 0.
        for (int frame = 1; frame <= Math.Round(seconds / Time.deltaTime); frame++)
        {
            PlayerLoop.Run();
            // Milliseconds by which frame n is early against n/60 s of real time; when frames run
            // late nothing sleeps, so they catch up without being dropped.
            int ahead = (int)(frame * Time.deltaTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                Thread.Sleep(ahead);
            }
        }
    }

    /// <summary>An active object by its name, or by its id.</summary>
    static GameObject Target(string nameOrId)
    {
        // Digits are read as an id from show's "#" field; a name made only of digits is therefore
        // taken as an id. Both searches cover active objects only.
        GameObject target = int.TryParse(nameOrId, out int id)
            ? UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.GetInstanceID() == id)
            : GameObject.Find(nameOrId);
        // A missing object becomes ArgumentException so that Command prints it.
        return target ?? throw new ArgumentException("no active object " + nameOrId);
    }

    static void Click(GameObject target)
    {
        // The pointer is put on the object's world position because PointerEventData carries no
        // position and the handlers can only read Input.mousePosition.
        Input.mousePosition = target.transform.position;
        PointerEventData data = new PointerEventData();
        // Down, up, then click, on every component of the object that implements each interface.
        Array.ForEach(target.GetComponents<IPointerDownHandler>(), h => h.OnPointerDown(data));
        Array.ForEach(target.GetComponents<IPointerUpHandler>(), h => h.OnPointerUp(data));
        Array.ForEach(target.GetComponents<IPointerClickHandler>(), h => h.OnPointerClick(data));
    }

    static void Drag(GameObject target, Vector2 to)
    {
        // No frame runs between these calls, so Update never sees the pointer between the two
        // positions; the single OnDrag already has the end point.
        Input.mousePosition = target.transform.position;
        PointerEventData data = new PointerEventData();
        Array.ForEach(target.GetComponents<IBeginDragHandler>(), h => h.OnBeginDrag(data));
        Input.mousePosition = to;
        Array.ForEach(target.GetComponents<IDragHandler>(), h => h.OnDrag(data));
        Array.ForEach(target.GetComponents<IEndDragHandler>(), h => h.OnEndDrag(data));
    }

    /// <summary>A line per active object; a card's dots are counted as its children.</summary>
    static void Show()
    {
        // Only objects active in the hierarchy are listed.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            // The children of a Card-tagged object are skipped here and appear only in their
            // parent's children count.
            if (t.parent != null && t.parent.gameObject.tag == Card.TAG)
            {
                continue;
            }
            Text text = t.GetComponent<Text>();
            // Every GameObject gets a RectTransform, so the cast holds.
            Vector2 size = ((RectTransform)t).sizeDelta;
            // Positions and sizes are rounded to whole numbers and scale to two decimals.
            Console.WriteLine($"{t.gameObject.name} #{t.gameObject.GetInstanceID()} at {t.position.x:0} {t.position.y:0} scale {t.localScale.x:0.##} size {size.x:0}x{size.y:0}"
                + (text != null ? $" text \"{text.text}\"" : "") + (t.childCount > 0 ? $" children {t.childCount}" : ""));
        }
        // PlayerLoop.Run clears quadColor at each frame's start, so a fade is printed only if the
        // last frame drew a quad.
        if (GL.quadColor is Color fade)
        {
            Console.WriteLine($"fade {fade.r:0.##} {fade.g:0.##} {fade.b:0.##} alpha {fade.a:0.00}");
        }
    }

    /// <summary>The canvas at the screen's centre and the sound objects that JBSound finds.</summary>
    static void Canvas()
    {
        canvas = new GameObject("Canvas") { tag = JB.SCREEN_TAG };
        // Width / 2 and Height / 2 are whole, so the centre is exactly (270, 480).
        canvas.transform.localPosition = new Vector2(Width / 2, Height / 2);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Width, Height);
        foreach (string sound in sounds)
        {
            new GameObject("Sound" + sound).AddComponent<AudioSource>();
        }
    }

    /// <summary>
    /// A null parent makes a root object; the square size becomes sizeDelta.
    /// </summary>
    static GameObject Child(string name, GameObject parent, float x, float y, float size)
    {
        GameObject child = new GameObject(name);
        // false keeps x and y as the local position under the parent.
        child.transform.SetParent(parent?.transform, false);
        child.transform.localPosition = new Vector2(x, y);
        ((RectTransform)child.transform).sizeDelta = new Vector2(size, size);
        return child;
    }

    /// <summary>Drawn at 240 for a 1080 x 1920 screen: Resize fits it to this one.</summary>
    static GameObject Button(string name, float x, float y)
    {
        // 240 is the size at 1080 x 1920; this host's size is handed to Resize through rootWidth
        // and rootHeight.
        GameObject button = Child(name, canvas, x, y, 240);
        button.AddComponent<Image>().sprite = new Sprite { name = "button" };
        button.AddComponent<SetFocus>().spriteFocus = new Sprite { name = "focus" };
        Resize resize = button.AddComponent<Resize>();
        resize.rootWidth = Width;
        resize.rootHeight = Height;
        // CircleCollider2D.OverlapPoint compares against radius times world scale, so 60 becomes
        // the hit radius at scale 1.
        button.AddComponent<CircleCollider2D>().radius = 60;
        return button;
    }

    static void Clock()
    {
        // 400 above the canvas centre, at screen (270, 880); its Text is a child at the same
        // point.
        GameObject clock = Child("Clock", canvas, 0, 400, 200);
        clock.AddComponent<StartClock>();
        Child("Text", clock, 0, 0, 200).AddComponent<Text>();
    }

    static void SplashScene()
    {
        Canvas();
        // A root, not under the canvas, so it is placed at the screen centre itself.
        GameObject screen = Child("ScreenSplash", null, Width / 2, Height / 2, Width);
        GameObject image = Child("SplashImage", screen, 0, 0, Width);
        image.AddComponent<Image>();
        image.AddComponent<Splash>();
    }

    static void StartScene()
    {
        Canvas();
        new GameObject("StartMain").AddComponent<StartMain>();
        GameObject timeCard = Child("TimeCard", canvas, 0, -60, 150);
        timeCard.AddComponent<Text>().fontSize = 30;
        timeCard.AddComponent<TimeCard>();
        foreach (string name in new[] { "ButtonPlay", "ButtonNext" })
        {
            // ButtonPlay and ButtonNext share the point (0, -200), and each gets the same point as
            // its Hidden position.
            GameObject button = Button(name, 0, -200);
            button.AddComponent<Hidden>().localPosition = new Vector2(0, -200);
            button.AddComponent<Play>();
        }
        // The three lower buttons sit in a row at y -360: x -150, 0 and 150.
        Button("ButtonNewGame", -150, -360).AddComponent<NewGame>();
        Button("ButtonExit", 150, -360).AddComponent<Exit>();
        GameObject sound = Button("ButtonSound", 0, -360);
        sound.AddComponent<Toggle>().spriteOff = new Sprite { name = "sound off" };
        sound.AddComponent<Sound>();
    }

    static void NotifyStartGameScene()
    {
        Canvas();
        new GameObject("MainNotifyStart").AddComponent<MainNotifyStart>();
        Clock();
    }

    static void GameScene()
    {
        Canvas();
        new GameObject("GameMain").AddComponent<GameMain>().timeDelay = 2;
        Clock();
        foreach (string name in new[] { "GoodJob", "LostDot", "Failed" })
        {
            GameObject banner = Child(name, canvas, 0, 0, 300);
            // Each banner's Text holds its own name.
            banner.AddComponent<Text>().text = name;
            banner.AddComponent<Hidden>();
        }
    }

    /// <summary>The scripts that no scene of the game holds, loaded only by the scene command.</summary>
    static void SandboxScene()
    {
        Canvas();
        MoveToMouse mover = Child("MoveToMouse", canvas, 0, 0, 50).AddComponent<MoveToMouse>();
        mover.moveToDes = true;
        mover.speed = 10;
        Child("MoveWithArrow", canvas, 0, 200, 50).AddComponent<MoveWithArrow>().speed = 5;
        // 100 to the right of its centerPoint (0, -200).
        Child("Rotating", canvas, 100, -200, 50).AddComponent<Rotating>().centerPoint = new Vector2(0, -200);
        Rotate rotate = Child("Rotate", canvas, 100, 300, 50).AddComponent<Rotate>();
        // RootObj is at (0, 300), 100 to the left of the Rotate object.
        rotate.rootObj = Child("RootObj", canvas, 0, 300, 50);
        rotate.speed = 2;
    }
}
