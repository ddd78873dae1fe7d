// The host's level builders: the objects, tags, names and inspector values that the game's scenes
// hold, built in code. The tests reuse them.
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
    /// <summary>
    /// Picks the builder by exact level name; any other name builds nothing, so the loaded scene
    /// stays empty. Program hands each loaded level name here.
    /// </summary>
    public static void Build(string level)
    {
        if (level == "Splash") Splash();
        else if (level == "Title") Title();
        else if (level == "MainLevel") MainLevel();
    }

    /// <summary>
    /// The tag defaults to Unity's built-in "Untagged". Position is set after parenting, so it is a
    /// world position even for children: Feet ends at world y 0.1 while Player stands at y 1.
    /// </summary>
    public static GameObject Make(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }

    /// <summary>
    /// Each box gets a fresh root object. The trigger boxes below are the zones that hold
    /// TutorialText, DeathFinder, Checkpoint and EndingCutscene.
    /// </summary>
    public static BoxCollider Box(string name, Vector3 position, Vector3 size, bool trigger)
    {
        var box = Make(name, position).AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A Canvas tagged Canvas with a ScreenFade and its BlackoutPanel.</summary>
    public static GameObject Canvas()
    {
        // Program.Watch finds the panel by its BlackoutPanel tag and reads its Image alpha to
        // report fades.
        var canvas = Make("Canvas", tag: "Canvas");
        canvas.AddComponent<ScreenFade>();
        Make("BlackoutPanel", parent: canvas.transform, tag: "BlackoutPanel").AddComponent<Image>();
        return canvas;
    }

    static AudioSource Source(string name, string tag = "Untagged") => Make(name, tag: tag).AddComponent<AudioSource>();

    static void Splash()
    {
        var canvas = Canvas();
        // Splash drives the same ScreenFade that sits on its own canvas.
        canvas.AddComponent<Splash>().panel = canvas.GetComponent<ScreenFade>();
    }

    static void Title()
    {
        // Called for the tagged Canvas, ScreenFade and BlackoutPanel it creates, which the title
        // scene needs like the others.
        Canvas();
        var menu = Make("Menu");
        menu.AddComponent<StartMenu>();
        menu.AddComponent<UnlockMouse>();
    }

    static void MainLevel()
    {
        var canvas = Canvas();
        // Program.Watch finds these two texts by tag, but finds TutorialText by its name.
        Make("DiscoveryText", parent: canvas.transform, tag: "DiscoveryText").AddComponent<Text>();
        Make("DetailText", parent: canvas.transform, tag: "DetailText").AddComponent<Text>();
        var tutorial = Make("TutorialText", parent: canvas.transform).AddComponent<Text>();
        tutorial.text = "Hold forward to hop. Press Jump in the air for the jetpack.";
        // Alpha 0 keeps the tutorial hidden for Program.ShowText until something raises it.
        tutorial.color.a = 0;

        // MusicPlayer and SceneEvents are tagged so they can be found by tag. Ambient is the only
        // one left untagged.
        Source("MusicPlayer", "MusicPlayer").loop = true;
        Source("SceneEvents", "SceneEvents");
        Source("Ambient");
        var shuttleAmbient = Source("ShuttleAmbient");
        shuttleAmbient.clip = new AudioClip("ShipAmbient");
        shuttleAmbient.loop = true;
        // Plays at build time, so the ship ambience is heard as the level loads.
        shuttleAmbient.Play();

        Make("Respawn", new Vector3(0, 1, 0), tag: "Respawn");
        // Centre z 300 and depth 640 make the floor span z -20 to 620, with its top at y 0. This
        // covers every trigger below, the farthest being the ending at z 540.
        Box("Ground", new Vector3(0, -0.5f, 300), new Vector3(20, 1, 640), false);

        // The player starts on the Respawn point at (0, 1, 0).
        var player = Make("Player", new Vector3(0, 1, 0), tag: "Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        var tank = player.AddComponent<TankController3>();
        tank.feet = Make("Feet", new Vector3(0, 0.1f, 0), player.transform);
        tank.JetpackLight = Make("JetpackLight", new Vector3(0, 1, -0.5f), player.transform);
        tank.JetpackLight.AddComponent<Light>().intensity = 0;
        tank.HopPower = 0.1f;
        tank.Gravity = 1;
        tank.JumpPowerMax = 0.3f;
        tank.sfxHop = new AudioClip("Hop");
        tank.sfxLand = new AudioClip("Land");
        tank.sfxJetpack = new AudioClip("Jetpack");
        player.AddComponent<Spawning>().RespawnSound = new AudioClip("Respawn");
        var anim = player.AddComponent<PlayerAnimation>();
        // Each pose is a child of the player at world (0, 1, 0) that carries only a local rotation
        // Euler(x, 0, z). PlayerAnimation reads its limbs and their target rotations from these
        // objects.
        GameObject Pose(string name, float x, float z)
        {
            var pose = Make(name, new Vector3(0, 1, 0), player.transform);
            pose.transform.localRotation = Quaternion.Euler(x, 0, z);
            return pose;
        }
        anim.lArm = Pose("LeftArm", 0, 0);
        anim.rArm = Pose("RightArm", 0, 0);
        anim.lLeg = Pose("LeftLeg", 0, 0);
        anim.rLeg = Pose("RightLeg", 0, 0);
        // Left and right limbs mirror each other: arms turn ±150 degrees about Z when jumping and
        // ±60 when falling, and legs turn ±30 about X.
        anim.lArmJumpingPosition = Pose("LeftArmJumping", 0, 150);
        anim.rArmJumpingPosition = Pose("RightArmJumping", 0, -150);
        anim.lArmFallingPosition = Pose("LeftArmFalling", 0, 60);
        anim.rArmFallingPosition = Pose("RightArmFalling", 0, -60);
        anim.lLegJumpingPosition = Pose("LeftLegJumping", 30, 0);
        anim.rLegJumpingPosition = Pose("RightLegJumping", -30, 0);
        // The MainCamera tag is what Camera.main looks up. The camera sits at eye height 1.6 and
        // follows the player as its child.
        var camera = Make("MainCamera", new Vector3(0, 1.6f, 0), player.transform, "MainCamera");
        camera.AddComponent<Camera>();
        Make("Particles_DustStep1", new Vector3(-0.3f, 0, 0), player.transform).AddComponent<ParticleSystem>();
        Make("Particles_DustStep2", new Vector3(0.3f, 0, 0), player.transform).AddComponent<ParticleSystem>();

        var intro = Make("IntroCutscene").AddComponent<IntroCutscene>();
        intro.Player = player;
        intro.Shuttle = Make("Shuttle");
        // The shuttle's path runs from (0, 40, -120) down to (0, 0, -8), just behind the player's
        // start.
        intro.ShuttleStartPoint = Make("ShuttleStartPoint", new Vector3(0, 40, -120));
        intro.ShuttleEndPoint = Make("ShuttleEndPoint", new Vector3(0, 0, -8));
        intro.normalAmbient = new AudioClip("PlanetWind");
        intro.shipAmbient = new AudioClip("ShipAmbient");
        intro.shipCrash = new AudioClip("ShipCrash");

        Box("TutorialTrigger", new Vector3(0, 1, 4), new Vector3(20, 4, 1), true).gameObject.AddComponent<TutorialText>();
        var cheats = Make("Cheats").AddComponent<Cheats>();
        var positions = new GameObject[5];
        // Traced: finder i sits at z 10 for i 0, then at 120·i − 20 (100, 220, 340, 460). Each
        // Position(i+1) sits 2 units before its finder (8, 98, 218, 338, 458). Encounters 0 and 4
        // use RadioCue, and 1 to 3 use PilotCue1 to PilotCue3.
        for (int i = 0; i < 5; i++)
        {
            var finder = Box("DeathFinder" + i, new Vector3(0, 1, i == 0 ? 10 : 120 * i - 20), new Vector3(20, 4, 2), true).gameObject.AddComponent<DeathFinder>();
            finder.Encounter = i;
            finder.IntroSoundCue = new AudioClip("DiscoveryCue");
            finder.SoundCue = new AudioClip(i == 0 || i == 4 ? "RadioCue" : "PilotCue" + i);
            positions[i] = Make("Position" + (i + 1), new Vector3(0, 1, i == 0 ? 8 : 120 * i - 22));
        }
        cheats.Position1 = positions[0];
        cheats.Position2 = positions[1];
        cheats.Position3 = positions[2];
        cheats.Position4 = positions[3];
        cheats.Position5 = positions[4];

        // The respawn point sits at the same z 30 as the checkpoint's trigger box.
        var checkpoint = Box("Checkpoint", new Vector3(0, 1, 30), new Vector3(20, 4, 2), true).gameObject.AddComponent<Checkpoint>();
        checkpoint.MyRespawnPoint = Make("CheckpointRespawn", new Vector3(0, 1, 30));

        // The ending trigger at z 540 lies inside the ground. The ship waits 6 units to the side,
        // at z 546.
        var ending = Box("EndingTrigger", new Vector3(0, 1, 540), new Vector3(20, 4, 2), true).gameObject.AddComponent<EndingCutscene>();
        ending.Ship = Make("Ship", new Vector3(6, 0, 546));
        ending.PlayerInShip = Make("PlayerInShip", new Vector3(6, 1, 546), ending.Ship.transform);
        // Hidden until the ending shows the player seated in the ship.
        ending.PlayerInShip.SetActive(false);
        ending.ShipParticles = Make("ShipParticles", new Vector3(6, 0, 543), ending.Ship.transform);
        ending.ShipParticles.AddComponent<ParticleSystem>().Play();
        ending.BodyToShake = Make("ShipBody", new Vector3(6, 0, 546), ending.Ship.transform);
        // The ship's flight target is high and far ahead, at (6, 80, 800), pitched up 30 degrees
        // by the negative X angle.
        ending.ShuttleEndPoint = Make("ShipEndPoint", new Vector3(6, 80, 800));
        ending.ShuttleEndPoint.transform.rotation = Quaternion.Euler(-30, 0, 0);
        ending.JetLoop = new AudioClip("JetLoop");
        ending.JetStart = new AudioClip("JetStart");
        ending.JetStall = new AudioClip("JetStall");
        ending.JetBurstTakeOff = new AudioClip("JetBurstTakeOff");

        var blinking = Make("BeaconLamp", new Vector3(3, 2, 530));
        // The beacon starts dark; Blinking fades it with a 0.5 s fade time.
        blinking.AddComponent<Light>().intensity = 0;
        blinking.AddComponent<Blinking>().BlinkFadeTime = 0.5f;
        var lamp = Make("Lamp", new Vector3(-3, 2, 180));
        lamp.AddComponent<Light>().range = 5;
        // Program.Watch sends this lamp OnBecameVisible and OnBecameInvisible as it enters or
        // leaves the camera's view.
        lamp.AddComponent<TurnOnWhenVisible>();
    }
}
