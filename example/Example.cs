/*
 * Plays the game through Host's frame loop as a player would. Begin registers the four scene
 * builders with Host by build index, rebuilds the music object and queues a level load. Each
 * builder then creates that scene's objects and keeps the ones the player touches in static
 * fields. The input helpers only set Input fields and run whole frames through Host.Frame, so a
 * press, release or key takes effect in the next frame, and a load queued during a frame builds
 * its scene at that frame's end. Main and the tests share these static fields, which keep pointing
 * at destroyed objects once another scene loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The start: does the engine's part. Builds each scene's objects in code, as the scene would hold them,
/// and plays the game once with the mouse and keys as a player would, printing what the player sees.
/// </summary>
public static class Example
{
    /// <summary>
    /// Each simulated frame advances Host.time by this, so 60 frames make one second.
    /// </summary>
    public const float frameTime = 1 / 60f;

    public static Music music;
    public static ButtonScript startButton, quitButton;
    public static InteractionScript cursor;
    public static OutputTube tube;
    public static NoteHandler[] newspapers;
    public static NoteHandler note;
    public static TextMesh score;
    static WordOfInterest wordPrefab;

    public static void Main()
    {
        Begin(0);
        Click(startButton);
        // The click's release frame queued scene 1 and built it at that frame's end; this frame
        // runs the new objects' Awake and Start.
        Play(1);

        NewsText first = newspapers[0].GetComponentInChildren<NewsText>();
        Show(first);
        // The reader disables the main camera, so the picks below are pointed at through the zoom
        // camera.
        Reader(newspapers[0]);
        // These picks spell out the first article's correctString word for word.
        Choose(first, "Today", "Today");
        Choose(first, "boosted", "increased");
        Choose(first, "25", "20");
        Choose(first, "backed", "backed");
        Choose(first, "great", "great");
        Choose(first, "liking", "liking");
        Show(first);
        // Host reads the wheel in the next frame and then clears it; with the reader open, a
        // negative value moves the zoom camera down by 0.1 times GameController.scrollSpeed.
        Input.wheel = -0.1f;
        Play(1);
        // Escape closes the reader and re-enables the main camera, which Deliver must point
        // through: while the zoom camera is the active one, world points would convert through it
        // instead.
        Key(KeyCode.Escape);
        // Deliver puts the tube first, so the path is tube, (0, -2.8), tube: the paper shrinks
        // over the tube, regains full size off it, then shrinks again before release.
        Deliver(newspapers[0], new Vector3(0, -2.8f));
        // The other note goes before the last newspaper, whose delivery ends the scene.
        Deliver(note);

        NewsText second = newspapers[1].GetComponentInChildren<NewsText>();
        // Expand toggles, so two clicks close the second paper and open it again, leaving its
        // sprite and extension as built.
        Expand(newspapers[1]);
        Expand(newspapers[1]);
        Show(second);
        // Disputed is not the word in this article's correctString, so this paper is delivered
        // with a wrong pick.
        Choose(second, "Eurasia", "Disputed");
        Show(second);
        // Delivering the last newspaper queues the score screen after a short delay, not in the
        // same frame.
        Deliver(newspapers[1]);

        Wait(0.2f);
        System.Console.WriteLine(score.text);
        // The score screen loads the cutscene after three seconds and the cutscene loads the menu
        // after 10.3, so the menu is showing again here.
        Wait(3);
        Wait(10.3f);

        AudioSource source = music.GetComponent<AudioSource>();
        Key(KeyCode.N);
        System.Console.WriteLine("Playing " + source.playing.name);
        Key(KeyCode.M);
        System.Console.WriteLine("Muted: " + source.mute);
        Click(quitButton);
        // Application.Quit only sets Host.quitCalled, so the program keeps running and reads the
        // flag back.
        System.Console.WriteLine(Host.quitCalled ? "Quit" : "Still running");
    }

    /// <summary>Starts the program afresh: the music object, then scene index scene with its Start run.</summary>
    public static void Begin(int scene)
    {
        // The builders are registered once, in build-index order 0 to 3; later calls reuse the
        // list.
        if (Host.scenes.Count == 0)
            Host.scenes.AddRange(new System.Action[] { BuildMenu, BuildGame, BuildScoreScreen, BuildCutscene });
        // The music object survives scene loads, so a restart removes the old one itself; Destroy
        // takes effect at the end of the next frame.
        if (music)
            Object.Destroy(music.gameObject);
        GameObject musicObject = new GameObject("Music");
        AudioSource source = musicObject.AddComponent<AudioSource>();
        music = musicObject.AddComponent<Music>();
        for (int i = 1; i <= 3; i++)
            music.music.Add(new AudioClip("Track " + i, 2 + i));
        // The clip is set before the first frame, so the source starts it when it wakes.
        source.clip = music.music[0];

        // Clears a held mouse and the quit flag left over from an earlier run.
        Input.mouseHeld = false;
        Host.quitCalled = false;
        // LoadLevel only queues the index: the first frame builds the scene at its end, after
        // removing every root object that is not kept, and the second frame runs the new objects'
        // Awake and Start.
        Application.LoadLevel(scene);
        Play(2);
    }

    static void BuildMenu()
    {
        System.Console.WriteLine("Scene 0: menu");
        MainCamera();
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        startButton = Button("Start", null, 0, 0.5f, menu.StartGame);
        quitButton = Button("Quit", null, 0, -0.5f, menu.Quit);
    }

    public static void BuildGame()
    {
        System.Console.WriteLine("Scene 1: game");
        MainCamera();
        // Scripts find the controller by this tag, as the CheckWord test does.
        GameObject controller = new GameObject("GameController") { tag = Tags.gameController };
        cursor = new GameObject("Cursor").AddComponent<InteractionScript>();

        GameObject tubeObject = Make("Tube", null, 4.8f, -2.8f);
        tubeObject.tag = Tags.pneumatic;
        tubeObject.AddComponent<BoxCollider2D>().size = new Vector2(2.5f, 3);
        tube = tubeObject.AddComponent<OutputTube>();
        // The text two units above the tube is the one whose colour shows each newspaper
        // delivery's result.
        Make("Tube Text", tubeObject.transform, 0, 2).AddComponent<TextMesh>();

        // Prefabs are kept under an inactive object, as assets outside the scene.
        GameObject prefabs = new GameObject("Prefabs");
        // Host skips every object under an inactive parent, so the prefabs get no Awake, Update or
        // clicks; the prefab objects themselves stay active, so clones made under an active parent
        // are live.
        prefabs.SetActive(false);
        // The negative z puts options in front, and Host's hit test prefers the lowest z.
        GameObject option = Make("Option", prefabs.transform, 0, 0, -1);
        option.AddComponent<TextMesh>();
        option.AddComponent<BoxCollider2D>();
        option.AddComponent<AssociatedWord>();
        GameObject word = Make("Word", prefabs.transform, 0, 0);
        word.AddComponent<TextMesh>();
        word.AddComponent<BoxCollider2D>();
        wordPrefab = word.AddComponent<WordOfInterest>();
        wordPrefab.associatedPrefab = option;
        controller.AddComponent<GameController>().wofPrefab = wordPrefab;

        newspapers = new[]
        {
            Newspaper(-4.2f, 2.2f, ("Today the chocolate ration was boosted to 25 grams a week and every citizen backed it with great liking",
                "Today the chocolate ration was increased to 20 grams a week and every citizen backed it with great liking")),
            Newspaper(0.3f, 2.2f, ("Oceania has always been at war with Eurasia", "Oceania has always been at war with Eastasia")),
        };
        // The note has no newspaper tag; the delivery test shows it changes no score.
        note = Note("Note", -1, -3, 2, 2).GetComponent<NoteHandler>();
    }

    static void BuildScoreScreen()
    {
        System.Console.WriteLine("Scene 2: score screen");
        score = new GameObject("Score").AddComponent<TextMesh>();
        score.gameObject.AddComponent<ScoreShow>();
    }

    static void BuildCutscene()
    {
        System.Console.WriteLine("Scene 3: cutscene");
        new GameObject("Cutscene").AddComponent<Cutscene>();
    }

    /// <summary>A newspaper of one or more articles, each an article's text and what it should read.</summary>
    public static NoteHandler Newspaper(float x, float y, params (string text, string correctString)[] articles)
    {
        GameObject paper = Note("Newspaper", x, y, 4, 4.5f);
        paper.tag = Tags.newsPaper;
        NoteHandler handler = paper.GetComponent<NoteHandler>();
        handler.opened = new Sprite();
        handler.closed = new Sprite();
        paper.GetComponent<SpriteRenderer>().sprite = handler.opened;
        // ActiveCamera takes the first enabled camera in creation order, so this zoom camera is
        // seen only while the main camera is disabled, which Reader does.
        GameObject zoom = Make("Zoom Camera", paper.transform, 0, 0, -10);
        handler.zoomCam = zoom.AddComponent<Camera>();
        handler.zoomCam.orthographicSize = 2.5f;
        zoom.AddComponent<ZoomCam>();
        handler.extension = Make("Extension", paper.transform, 0, -2.75f);
        handler.extension.AddComponent<SpriteRenderer>();
        for (int i = 0; i < articles.Length; i++)
        {
            // Articles stack one unit apart from the paper's top left, 0.1 in front of it.
            GameObject article = Make("Article", paper.transform, -1.9f, 1.9f - i, -0.1f);
            article.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            article.AddComponent<TextMesh>().text = articles[i].text;
            NewsText news = article.AddComponent<NewsText>();
            news.lineLength = 30;
            news.correctString = articles[i].correctString;
            news.wofPrefab = wordPrefab;
        }
        // Reader is created before Expand, so GetComponentsInChildren lists it first;
        // Example.Reader and Example.Expand rely on indexes 0 and 1.
        Button("Reader", paper.transform, -1.4f, -1.9f, handler.Reader);
        Button("Expand", paper.transform, 1.4f, -1.9f, handler.Expand);
        return handler;
    }

    static GameObject Note(string name, float x, float y, float width, float height)
    {
        GameObject go = Make(name, null, x, y);
        // Layer 8 is the layer that LayerMask names Movable.
        go.layer = 8;
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        go.AddComponent<NoteHandler>();
        return go;
    }

    static ButtonScript Button(string name, Transform parent, float x, float y, UnityAction onPressed)
    {
        // A z of -0.2 puts buttons in front of the paper and its articles at -0.1, so a click
        // where they overlap reaches the button.
        GameObject go = Make(name, parent, x, y, -0.2f);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.5f);
        ButtonScript button = go.AddComponent<ButtonScript>();
        button.onPressed = new UnityEvent();
        button.onPressed.AddListener(onPressed);
        return button;
    }

    static void MainCamera()
    {
        GameObject cam = Make("Main Camera", null, 0, 0, -10);
        cam.tag = Tags.mainCamera;
        cam.AddComponent<Camera>();
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z = 0)
    {
        GameObject go = new GameObject(name);
        // Parenting comes first, so the position set next is local to the parent and scaled by its
        // lossyScale; with a null parent it is the world position.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // The player's hand.

    public static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
            Host.Frame(frameTime);
    }

    /// <summary>
    /// Rounds up and adds a frame, so Host.time moves on by at least the given seconds plus one
    /// frame.
    /// </summary>
    public static void Wait(float seconds) => Play((int)System.Math.Ceiling(seconds / frameTime) + 1);

    /// <summary>Moves the mouse onto a world point as the player sees it, for two frames.</summary>
    public static void PointAt(Vector3 world)
    {
        // The point converts through whichever camera is active, so with the reader open it lands
        // on what the zoom camera shows.
        Input.mousePosition = Host.ActiveCamera().WorldToScreenPoint(world);
        Play(2);
    }

    public static void Point(Component target) => PointAt(target.GetComponent<Collider2D>().bounds.center);

    public static void Hold(bool held)
    {
        // Host turns the change into a press or release at the start of the next frame, by
        // comparing it with the previous frame's state.
        Input.mouseHeld = held;
        Play(1);
    }

    public static void Click(Component target)
    {
        Point(target);
        Hold(true);
        Hold(false);
    }

    public static void Key(KeyCode key)
    {
        // Input.Advance hands the key to GetKeyDown for this one frame and then clears it.
        Input.key = key;
        Play(1);
    }

    public static void Reader(NoteHandler paper) => Click(paper.GetComponentsInChildren<ButtonScript>()[0]);
    public static void Expand(NoteHandler paper) => Click(paper.GetComponentsInChildren<ButtonScript>()[1]);

    /// <summary>Drags a note onto the tube, by way of the given points, and releases it there.</summary>
    public static void Deliver(NoteHandler paper, params Vector3[] via)
    {
        Point(paper);
        Hold(true);
        // The tube comes first, so with no via points the paper is held over the tube twice before
        // release.
        foreach (Vector3 p in via.Prepend(tube.transform.position))
            PointAt(p);
        PointAt(tube.transform.position);
        Hold(false);
        System.Console.WriteLine("Delivered " + paper.gameObject.name + "; tube text colour " + tube.GetComponentInChildren<TextMesh>().color);
    }

    /// <summary>
    /// First throws when no word has that text; a word keeps its own text even while it shows as a
    /// blank in the article.
    /// </summary>
    public static WordOfInterest Word(NewsText article, string word) =>
        article.GetComponentsInChildren<WordOfInterest>().First(w => w.GetComponent<TextMesh>().text == word);

    /// <summary>
    /// Empty until the word is clicked open.
    /// </summary>
    public static TextMesh[] Options(WordOfInterest word) =>
        word.GetComponentsInChildren<AssociatedWord>().Select(o => o.GetComponent<TextMesh>()).ToArray();

    /// <summary>Clicks a clickable word, then the option that reads option.</summary>
    public static void Choose(NewsText article, string word, string option)
    {
        // The options are read only after the click opens them; an option text that is not offered
        // makes First throw.
        WordOfInterest clickable = Word(article, word);
        Click(clickable);
        TextMesh[] options = Options(clickable);
        System.Console.WriteLine("Options for " + word + ": " + string.Join(", ", options.Select(o => o.text)) + "; picked " + option);
        Click(options.First(o => o.text == option));
    }

    static void Show(NewsText article) =>
        System.Console.WriteLine("Article:\n  " + article.GetComponent<TextMesh>().text.Replace("\n", "\n  "));
}
