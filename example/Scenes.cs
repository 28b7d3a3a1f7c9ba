/*
 * Builds each scene of the game in code when the engine asks for it. Register maps every scene
 * name to a builder in SceneManager.scenes, and Engine.LoadPendingScene clears the old objects,
 * runs that builder and then wakes the new root objects. Make and MakeText create plain objects,
 * and the builders add the game's behaviours and set the fields the scripts read. Objects that the
 * game reveals or spawns later start inactive or under an inactive parent, so they do not run
 * until then.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds each scene in code from the game's own classes, with the inspector values
/// the scripts need. No scene files and no art; every object is a plain one.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The scene Program loads when its command line names none, and the key BuildLevel is
    /// registered under.
    /// </summary>
    public const string Level = "Level";

    /// <summary>
    /// The index p places a planet at 60 + 30p on the x axis, so Mercury starts at 60 and Neptune
    /// at 300. planetSizes is read by the same index, so it must keep the same length and order.
    /// </summary>
    public static readonly string[] PlanetNames =
        { "Mercury", "Venus", "Earth", "Mars", "Phaeton", "Jupiter", "Saturn", "Uranus", "Neptune" };

    /// <summary>
    /// Each value is a uniform scale, and a collider's radius is half of it, so Jupiter's 12 gives
    /// a blocking sphere of radius 6.
    /// </summary>
    static readonly float[] planetSizes = { 4, 6, 6, 5, 8, 12, 10, 8, 8 };

    public static void Register()
    {
        // Register must run before the first LoadScene, because loading looks the name up in this
        // table.
        SceneManager.scenes[Level] = BuildLevel;
        SceneManager.scenes["MainMenu"] = BuildMainMenu;
        // Both endings share BuildEnding through a closure over the message, so they differ only
        // in their text.
        SceneManager.scenes["ShatteredScene"] = () => BuildEnding("Pluto shattered among the asteroids.");
        SceneManager.scenes["CompletedScene"] = () => BuildEnding("Phaeton is gone, Ceres circles in its place, and so does Pluto.");
    }

    static GameObject Make(string name, Transform parent = null, Vector3 position = default, float scale = 1f)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, and positions here stay in world space, so a
        // child is not offset by its parent.
        go.transform.parent = parent;
        go.transform.position = position;
        go.transform.localScale = new Vector3(scale, scale, scale);
        return go;
    }

    static Text MakeText(string name, string text, Transform parent = null)
    {
        // Program prints a Text's string whenever it changes while its object is active, so this
        // is how each label reaches the player; an empty string is not printed.
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void MakeMusic()
    {
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<SingletonAudio>();
    }

    // Planets orbit 30 units apart from radius 60 out; asteroid rings fill the gaps between them.
    static void BuildLevel()
    {
        int obstacle = LayerMask.NameToLayer("Obstacle");

        CanvasGroup fadePanel = Make("FadePanel").AddComponent<CanvasGroup>();
        // Its text starts empty, so nothing is printed until the text is set; a changeInterval of
        // 0.25 s spans 15 frames of 1/60 s.
        RandomizeLoadingText loading = MakeText("LoadingText", "", fadePanel.transform).gameObject.AddComponent<RandomizeLoadingText>();
        loading.changeInterval = 0.25f;
        loading.LoadText = new[]
        {
            "Counting asteroids...", "Polishing Saturn's rings...", "Waking Uranus...",
            "Measuring the way to the Sun...", "Asking Mars to calm down...", "Sweeping the Kuiper belt..."
        };

        GameObject helpCanvas = MakeText("HelpCanvas", "Vertical/Horizontal: fly. Mouse X: turn. Fly into a planet to talk to it.").gameObject;
        // Both help texts start hidden, and StartScript and OrbitBody hold the only references to
        // them.
        helpCanvas.SetActive(false);
        GameObject orbitHelp = MakeText("OrbitHelp", "Vertical: read on. Mouse X: circle the planet. Detatch: leave orbit.").gameObject;
        orbitHelp.SetActive(false);

        GameObject conversationPanel = Make("ConversationPanel");
        Text conversation = MakeText("ConversationText", "", Make("ConversationBox", conversationPanel.transform).transform);
        // These empty children are markers: Program appends [Up], [Down] or [End] to the
        // conversation line for each one that is active. It leaves them out of its shown/hidden
        // report because their parent carries a Text.
        foreach (string mark in new[] { "Up", "Down", "End" })
            Make(mark, conversation.transform);
        // Deactivating the panel after its children are made keeps the box, the text and the marks
        // inactive in hierarchy until the panel is shown.
        conversationPanel.SetActive(false);

        GameObject prefabs = Make("Prefabs");
        // The templates under this object stay inactive, so the asteroid and Ceres never update
        // and never count in overlap queries. Instantiate copies them with their field values and
        // wakes any copy that is active.
        prefabs.SetActive(false);
        GameObject asteroid = Make("Asteroid", prefabs.transform);
        asteroid.tag = "Asteroid";
        asteroid.layer = obstacle;
        asteroid.AddComponent<Collider>();
        asteroid.AddComponent<OrbitScript>();
        asteroid.AddComponent<AsteroidCollision>();
        // A scale of 4 gives Ceres a collider radius of 2.
        GameObject ceres = Make("Ceres", prefabs.transform, default, 4);
        ceres.AddComponent<Collider>();
        ceres.AddComponent<OrbitScript>();

        // Program finds the player by the name PlutoPivot, and its child by the name Pluto, for
        // the status line, so both names must stay.
        GameObject player = Make("PlutoPivot");
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        player.AddComponent<Collider>();
        // The visible size lives on this child: PlayerCollision gets it as targetToScale, and
        // Program reports its scale. The pivot keeps a scale of 1 and so a collider radius of 0.5.
        Transform pluto = Make("Pluto", player.transform).transform;
        SimpleMovement movement = player.AddComponent<SimpleMovement>();
        movement.moveSpeed = 0.5f;
        movement.lookSpeed = 2f;
        movement.maxDistance = 340f;
        OrbitBody orbitBody = player.AddComponent<OrbitBody>();
        orbitBody.rotateSpeed = 90f;
        orbitBody.helpText = orbitHelp;
        PlayerCollision collision = player.AddComponent<PlayerCollision>();
        collision.damageScale = 5f;
        collision.deadSize = new Vector3(0.2f, 0.2f, 0.2f);
        collision.targetToScale = pluto;
        collision.aSource = player.AddComponent<AudioSource>();
        // The clip's name is what the audio stub prints when the sound plays.
        collision.asteroidHit = new AudioClip { name = "AsteroidHit" };

        GameObject[] planets = new GameObject[PlanetNames.Length];
        for (int p = 0; p < planets.Length; p++)
        {
            // For p = 2 (Earth) this gives 120. The same value is used as the start x and as the
            // OrbitScript distance, so the two agree.
            float distance = 60 + 30 * p;
            GameObject planet = Make(PlanetNames[p], null, new Vector3(distance, 0, 0), planetSizes[p]);
            planet.tag = "Planet";
            planet.layer = obstacle;
            planet.AddComponent<Collider>();
            OrbitScript orbit = planet.AddComponent<OrbitScript>();
            orbit.distance = distance;
            orbit.speed = 1f;
            orbit.rotateSpeed = 20f;
            planet.AddComponent<PlanetCollision>();
            planet.AddComponent<ConversationStart>().conversationTarget = conversation;

            // The label sits 10 units above the planet's start position in world space, and as a
            // child it goes inactive together with the planet.
            GameObject label = Make(PlanetNames[p] + "Label", planet.transform, new Vector3(distance, 10, 0));
            label.AddComponent<CameraFacingBillboard>();
            ScaleWithDistanceToObject scaling = label.AddComponent<ScaleWithDistanceToObject>();
            scaling.minScale = new Vector3(1, 1, 1);
            scaling.maxScale = new Vector3(5, 5, 5);
            scaling.minDistance = 10f;
            // The marker is a root object, tied to its planet only through obj, so it is not
            // hidden along with the planet.
            Make(PlanetNames[p] + "Marker").AddComponent<CenterOnObject>().obj = planet.transform;
            planets[p] = planet;
        }

        GameObject manager = Make("GameManager");
        GlobalScript global = manager.AddComponent<GlobalScript>();
        global.fadePanel = fadePanel;
        global.player = player;
        global.CeresPrefab = ceres;
        global.obliqueTarget = Make("ObliqueTarget", null, new Vector3(0, 60, 150));
        global.planets = planets;
        manager.AddComponent<ConversationManager>();
        manager.AddComponent<ConverseStates>();
        StartScript start = manager.AddComponent<StartScript>();
        start.startDistance = 51;
        start.asteroidCount = 330;
        start.generateRadius = 330f;
        start.asteroidDistance = 10f;
        start.asteroidsBeforeYield = 2;
        start.minASize = new Vector3(1, 1, 1);
        start.maxASize = new Vector3(2, 2, 2);
        start.asteroidPrefab = asteroid;
        start.helpCanvas = helpCanvas;
        // These are in the same order as global.planets, since both come from the one array.
        start.Planets = System.Array.ConvertAll(planets, planet => planet.transform);
        manager.AddComponent<QuitGame>();

        MakeMusic();
    }

    static void BuildMainMenu()
    {
        GameObject sun = Make("TitleSun", null, default, 5);
        GameObject body = Make("TitlePluto", null, new Vector3(10, 0, 0));
        TitleOrbit titleOrbit = body.AddComponent<TitleOrbit>();
        titleOrbit.target = sun.transform;
        titleOrbit.speed = 30f;
        titleOrbit.rotateSpeed = 45f;
        body.AddComponent<RotateScript>().speed = 20f;

        GameObject menu = MakeText("MenuPanel", "Escape: quit.").gameObject;
        menu.SetActive(false);
        GameObject title = MakeText("TitlePanel", "Recruit the planets against Phaeton").gameObject;
        title.SetActive(false);
        DelayThenSwitch titleSwitch = title.AddComponent<DelayThenSwitch>();
        titleSwitch.duration = 2f;
        titleSwitch.nextObj = menu;
        // Only the splash panel is active at load, so only its text is printed at first. Its
        // DelayThenSwitch names the title as the next panel, and the title's switch names the
        // menu. Their durations are 60 and 120 frames at 1/60 s.
        GameObject splash = MakeText("SplashPanel", "A small space game").gameObject;
        splash.AddComponent<CanvasGroup>();
        DelayThenSwitch splashSwitch = splash.AddComponent<DelayThenSwitch>();
        splashSwitch.duration = 1f;
        splashSwitch.doFade = true;
        splashSwitch.nextObj = title;

        Make("Menu").AddComponent<QuitGame>();
        MakeMusic();
    }

    static void BuildEnding(string message)
    {
        // The controls are spelled out in the text because this message is the only thing the
        // scene prints; ReturnToMenu and QuitGame are on the same object.
        GameObject ending = MakeText("Message", message + " Detatch: back to the menu. Escape: quit.").gameObject;
        ending.AddComponent<ReturnToMenu>();
        ending.AddComponent<QuitGame>();
    }
}
