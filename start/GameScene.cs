using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene built in code, as the engine would load it from the scene file: every object
/// and inspector field that the scripts read. The track runs along +z; the four lanes stand at
/// x = -15, -5, 5 and 15.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Lane centres 10 apart. Hurdle widths, marker spreads and the tests' expected x values all
    /// assume this spacing.
    /// </summary>
    static readonly float[] laneX = { -15, -5, 5, 15 };

    public static void Build()
    {
        Transform[] lanes = new Transform[4];
        // Lanes are root objects at z 0. Horses and the grass generator hold them as transforms,
        // not as x values.
        for (int i = 0; i < 4; i++) lanes[i] = Make("Lane" + (i + 1), null, laneX[i], 0, 0).transform;

        // The camera, with the two view objects GUIManager moves and the obstacles generator,
        // whose lane markers travel forward with it level with the horse.
        GameObject camera = Make("MainCamera", null, 0, 35, -40);
        camera.tag = "MainCamera";
        camera.AddComponent<SmoothFollow>().enabled = false;
        GameObject twoHorseCam = Make("TwoHorseCam", camera.transform);
        GameObject singleCam = Make("SingleCam", camera.transform);

        GameObject obstacles = Make("ObstaclesGenerator", camera.transform);
        obstacles.SetActive(false);
        // Trigger level with the camera, 40 behind the horse. It is 100 wide, so it covers every
        // lane. Centred at local y -35 under a camera at y 35, it sits on the ground at world y 0.
        // Grass reaching it is destroyed.
        Box(obstacles, "Untagged", new Vector3(0, -35, 0), new Vector3(100, 40, 10));
        ObstaclesGenerator generator = obstacles.AddComponent<ObstaclesGenerator>();
        generator.timeStep = 4;
        // Each "Two" field shares the same array as its plain field, so both modes draw from one
        // set of markers.
        generator.singleLaneObstaclePosSingle = generator.singleLaneObstaclePosSingleTwo = Markers(obstacles, -15, -5, 5, 15);
        // Midpoints of adjacent lanes. A two-lane hurdle at x -10 covers the lanes at -15 and -5.
        generator.doubleLaneObstaclePosSingle = generator.doubleLaneObstaclePosSingleTwo = Markers(obstacles, -10, 0, 10);
        generator.triLaneObstaclePosSingle = generator.triLaneObstaclePosSingleTwo = Markers(obstacles, -5, 5);
        generator.fullPathObstaclePosSingle = generator.fullPathObstaclePosSingleTwo = Markers(obstacles, 0);
        // How many lanes each of the 24 hurdles blocks, by the index ranges the generator draws.
        int[] blocked = { 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 3, 3, 4, 4, 4, 2, 2, 2, 2, 2, 1, 1, 1 };
        // Indexed by the blocked count, which runs 1 to 4, so index 0 is never read.
        string[] markerTags = { "", "Single", "Double", "Tripple", "Forth" };
        generator.randomallobstacles = new GameObject[blocked.Length];
        for (int i = 0; i < blocked.Length; i++)
        {
            GameObject hurdle = Make("Hurdle" + i, null);
            // Width 10 per lane less 2. A one-lane hurdle spans ±4 around its lane centre. A
            // four-lane one at x 0 is 38 wide, spanning -19 to 19.
            Box(hurdle, "hurdle", new Vector3(0, 1.5f, 0), new Vector3(10 * blocked[i] - 2, 3, 4));
            // Marker 10 past the hurdle, so a horse meets it only after getting by. It is 100 wide
            // and high, so any horse passing gets it. Its tag sets the score: 10, 25, 50 or 100 in
            // the tests.
            Box(Make("Marker", hurdle.transform, 0, 0, 10), markerTags[blocked[i]], Vector3.zero, new Vector3(100, 100, 4));
            generator.randomallobstacles[i] = Engine.Prefab(hurdle);
        }

        // Horses: two Player horses with two lanes each, and one Player1 horse on four lanes.
        GameObject horseObjects = Make("HorseObjects", null);
        // position1 is the outer lane and position2 the inner one. The right horse lists its lanes
        // mirrored: 15 and then 5.
        Player left = Horse<Player>("LeftHorse", horseObjects, 0, camera);
        left.position1 = lanes[0];
        left.position2 = lanes[1];
        Player right = Horse<Player>("RightHorse", horseObjects, 1, camera);
        right.position1 = lanes[3];
        right.position2 = lanes[2];
        // The two-horse and single-horse groups start inactive. GUIManager receives both and
        // chooses between them.
        horseObjects.SetActive(false);
        GameObject singleHorse = Make("SingleHorse", null);
        Player1 horse = Horse<Player1>("Horse", singleHorse, 0, camera);
        horse.position1 = lanes[0];
        horse.position2 = lanes[1];
        horse.position3 = lanes[2];
        horse.position4 = lanes[3];
        singleHorse.SetActive(false);

        GameObject grassPrefab = Make("Grass", null);
        Box(grassPrefab, "Grass", Vector3.zero, new Vector3(4, 4, 4));
        GameObject grassObject = Make("GrassGenerator", null);
        grassObject.SetActive(false);
        GrassGeneratorScript grass = grassObject.AddComponent<GrassGeneratorScript>();
        // Grass is placed at lane transforms, so it always lands on a lane centre.
        grass.grassPosition = lanes;
        grass.grass = new[] { Engine.Prefab(grassPrefab) };
        grass.Horse1 = horse.gameObject;
        grass.Horse2 = left.gameObject;
        grass.timeStep = 3;

        // The track: a first segment under the horses' start, and four kinds to chain after it.
        SegmentGeneratorScript segments = Make("SegmentGenerator", null).AddComponent<SegmentGeneratorScript>();
        // At z -50 the first piece spans -50 to 350. That covers both the horse's start at 0 and
        // the camera at -40.
        segments.leafGameObject = TrackPiece("Segment", -50);
        GameObject snowSegment = TrackPiece("SnowSegment", 0);
        // Covers 100 to 300 along the piece, its middle half.
        Box(Make("SnowZone", snowSegment.transform), "snow", new Vector3(0, 10, 200), new Vector3(60, 20, 200));
        GameObject bridgeSegment = TrackPiece("BridgeSegment", 0);
        Box(Make("Bridge", bridgeSegment.transform), "Bridge", new Vector3(0, 10, 200), new Vector3(60, 20, 200));
        // In lane 1 at z 150, inside the bridge zone.
        Box(Make("BridgeHurdle", bridgeSegment.transform, -15, 0, 150), "bridgehurdles", new Vector3(0, 1.5f, 0), new Vector3(8, 3, 4));
        GameObject resetSegment = TrackPiece("GrassResetSegment", 0);
        Box(Make("GrassReset", resetSegment.transform, 0, 0, 200), "grassreset", new Vector3(0, 10, 0), new Vector3(60, 20, 4));
        // The tests index this order: 1 is snow, 2 bridge, 3 grass reset.
        segments.segmentArray = new[] { Engine.Prefab(TrackPiece("PlainSegment", 0)), Engine.Prefab(snowSegment), Engine.Prefab(bridgeSegment), Engine.Prefab(resetSegment) };

        GameObject audioManager = Make("AudioManager", null);
        AudioManagerScript audio = audioManager.AddComponent<AudioManagerScript>();
        audio.backGroundMusic = Source("Music", audioManager);
        audio.runSounds = new[] { Source("Gallop", audioManager) };
        audio.backGroundMusic.loop = audio.runSounds[0].loop = true;
        audio.whinnySounds = new[] { Source("Whinny0", audioManager), Source("Whinny1", audioManager) };
        audio.jumpSounds = new[] { Source("Jump0", audioManager), Source("Jump1", audioManager) };
        audio.dieSounds = new[] { Source("Die0", audioManager), Source("Die1", audioManager) };
        audio.collectSounds = new[] { Source("Collect0", audioManager), Source("Collect1", audioManager) };
        // Every source except backGroundMusic, which has its own field.
        audio.audioSources = new[] { audio.runSounds[0], audio.whinnySounds[0], audio.whinnySounds[1], audio.jumpSounds[0], audio.jumpSounds[1],
            audio.dieSounds[0], audio.dieSounds[1], audio.collectSounds[0], audio.collectSounds[1] };
        // Inactive at start. The tests expect it woken after about one second.
        audioManager.SetActive(false);
        Make("AdsManager", null).AddComponent<AdsManager>();

        GameObject canvas = Make("Canvas", null);
        GUIManager gui = Make("GUIManager", null).AddComponent<GUIManager>();
        // Made with Make rather than Panel, so it is the one menu left active at start.
        gui.mainMenu = Make("MainMenu", canvas.transform);
        gui.gamePanel = Panel("GamePanel", canvas);
        gui.DoubleScoretxt = Label("DoubleScore", gui.gamePanel);
        gui.doubleGrasstxt = Label("DoubleGrass", gui.gamePanel);
        gui.gamePanelSingle = Panel("GamePanelSingle", canvas);
        gui.SingleScoretxt = Label("SingleScore", gui.gamePanelSingle);
        gui.singleGrasstxt = Label("SingleGrass", gui.gamePanelSingle);
        gui.pauseMenu = Panel("PauseMenu", canvas);
        gui.pauseScoretxt = Label("PauseScore", gui.pauseMenu);
        gui.pauseGrasstxt = Label("PauseGrass", gui.pauseMenu);
        gui.gameOver = Panel("GameOver", canvas);
        gui.scoreText = Label("Score", gui.gameOver);
        gui.BestScoreText = Label("BestScore", gui.gameOver);
        // Score and grass labels default to the two-horse panel. Single mode points them at the
        // single panel instead.
        gui.txt = gui.DoubleScoretxt;
        gui.grassText = gui.doubleGrasstxt;
        gui.dUALHtP = Panel("TwoHorseHowToPlay", canvas);
        gui.singleHtP = Panel("SingleHorseHowToPlay", canvas);
        gui.InstructionPanel = Panel("Instructions", canvas);
        gui.quit = Panel("QuitDialog", canvas);
        gui.musicoffbutton = Panel("MusicOff", canvas);
        gui.soundoffbutton = Panel("SoundOff", canvas);
        gui.snow = Panel("Snow", canvas);
        gui.otherLight = Make("OtherLight", null);
        gui.horseObjects = horseObjects;
        gui.SingleHorse = singleHorse;
        gui.obstaclesGeneration = obstacles;
        gui.grassGenerator = grassObject;
        gui.audioManager = audioManager;
        gui.TwoHorse = left.transform;
        gui.Horse = horse.transform;
        gui.TwoHorseCame = twoHorseCam;
        gui.Singlecam = singleCam;
        gui.camFollow = twoHorseCam;
    }

    /// <summary>
    /// Local position is set after parenting, so x, y and z are relative to the parent, or to the
    /// world when the parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static void Box(GameObject go, string tag, Vector3 center, Vector3 size)
    {
        go.tag = tag;
        Collider box = go.AddComponent<Collider>();
        box.center = center;
        box.size = size;
        // Every box is a trigger, so horses pass through hurdles and markers and detect them
        // rather than being stopped.
        box.isTrigger = true;
    }

    /// <summary>Lane markers 35 below the camera and 40 ahead of it, level with the horse.</summary>
    static Transform[] Markers(GameObject generator, params float[] xs)
    {
        Transform[] markers = new Transform[xs.Length];
        for (int i = 0; i < xs.Length; i++) markers[i] = Make("ObstacleLane", generator.transform, xs[i], -35, 40).transform;
        return markers;
    }

    /// <summary>A horse tagged Player on the ground, with its run model, ragdoll, pause camera and animator.</summary>
    static T Horse<T>(string name, GameObject parent, int horseNum, GameObject camera) where T : MonoBehaviour, new()
    {
        GameObject go = Make(name, parent.transform);
        go.tag = "Player";
        CharacterController controller = go.AddComponent<CharacterController>();
        // Centre 3 with height 6 puts the bottom of the capsule at y 0, on the ground.
        controller.center = new Vector3(0, 3, 0);
        controller.radius = 2;
        controller.height = 6;
        GameObject ragdoll = Make("Ragdoll", go.transform);
        ragdoll.SetActive(false);
        GameObject animator = Make("Animator", go.transform);
        // The tests find the animator by this tag.
        animator.tag = "animator";
        animator.AddComponent<horseAnimatorScript>();
        T script = go.AddComponent<T>();
        // Player and Player1 share these field names, but no common type is shown. A dynamic
        // binding resolves them by name when Build runs, so a renamed field fails only then.
        dynamic horse = script;
        horse.horseRun = Make("RunModel", go.transform);
        horse.horsesaddleregdoll = ragdoll;
        horse.pauseCamera = Make("PauseCamera", go.transform);
        horse.anim = animator.AddComponent<Animator>();
        horse.horseNum = horseNum;
        horse.cam = camera;
        horse.jumpspeed = 20f;
        return script;
    }

    /// <summary>A track piece 400 long with its trigger and the end where the next one goes.</summary>
    static GameObject TrackPiece(string name, float z)
    {
        GameObject segment = Make(name, null, 0, 0, z);
        // Centre 200 and length 400 cover the piece from 0 to 400.
        Box(segment, "Untagged", new Vector3(0, 10, 200), new Vector3(60, 20, 400));
        // The next piece goes at End, 400 on. In the tests the newest segment moves from 350 to
        // 750.
        segment.AddComponent<Segment>().end = Make("End", segment.transform, 0, 0, 400);
        return segment;
    }

    static AudioSource Source(string name, GameObject audioManager)
    {
        return Make(name, audioManager.transform).AddComponent<AudioSource>();
    }

    static GameObject Panel(string name, GameObject canvas)
    {
        // Every panel starts inactive.
        GameObject panel = Make(name, canvas.transform);
        panel.SetActive(false);
        return panel;
    }

    static Text Label(string name, GameObject panel)
    {
        return Make(name, panel.transform).AddComponent<Text>();
    }
}
