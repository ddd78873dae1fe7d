using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What MainLevel does, run in the level as the example builds it.</summary>
public class GameTests : EngineTest
{
    [Fact]
    public void ScreenFade_opens_black_then_fades_each_way()
    {
        MainLevel();
        var fade = Tagged<ScreenFade>("Canvas");
        // The panel is switched off first. The test then checks that it is on and nearly opaque
        // after one step.
        Tagged<Image>("BlackoutPanel").gameObject.SetActive(false);
        Engine.Step();
        Assert.True(PanelAlpha > 0.9f);
        Engine.Run(0.5f);
        Near(0, PanelAlpha);
        // The default fade takes 0.5 s, so alpha is halfway at 0.25 s.
        fade.FadeIn();
        Engine.Run(0.25f);
        Near(0.5f, PanelAlpha);
        Engine.Run(0.25f);
        Near(1, PanelAlpha);
        // The custom length is in seconds: 2 s gives 0.5 after 1 s.
        fade.FadeOutCustom(2);
        Engine.Run(1);
        Near(0.5f, PanelAlpha);
        Engine.Run(1);
        Near(0, PanelAlpha);
        fade.FadeInCustom(1);
        Engine.Run(1);
        Near(1, PanelAlpha);
    }

    [Fact]
    public void IntroCutscene_flies_the_shuttle_crashes_behind_a_fade_and_hands_over()
    {
        var player = MainLevel();
        var intro = Named<IntroCutscene>("IntroCutscene");
        var music = Tagged<AudioSource>("MusicPlayer");
        Engine.Step();
        Assert.False(player.activeSelf);
        Assert.False(music.isPlaying || music.loop);
        // At 5.75 s the shuttle is about halfway along its path.
        Engine.Run(5.75f);
        Vector3 half = intro.Shuttle.transform.position;
        Near(new Vector3(0, 20, -64), half, 1.01f);
        Assert.Equal(System.Math.Round(half.y), half.y);
        // At 9.45 s the screen is still clear and no crash has sounded. By 9.65 s the fade and the
        // crash sound have both started.
        Engine.Run(3.7f);
        Near(0, PanelAlpha);
        Assert.Empty(Played(Tagged<AudioSource>("SceneEvents")));
        Engine.Run(0.2f);
        Assert.True(PanelAlpha > 0);
        Assert.False(Named<AudioSource>("ShuttleAmbient").isPlaying);
        Assert.Equal(new[] { "PlanetWind" }, Played(Named<AudioSource>("Ambient")));
        Assert.Equal(new[] { "ShipCrash" }, Played(Tagged<AudioSource>("SceneEvents")));
        Engine.Run(2);
        // Tolerance 0: the shuttle ends exactly on the end point.
        Near(intro.ShuttleEndPoint.transform.position, intro.Shuttle.transform.position, 0);
        // The player must appear between 14.45 s and 14.55 s, and the shuttle is hidden at the
        // same moment.
        Engine.Run(2.8f);
        Assert.False(player.activeSelf);
        Engine.Run(0.1f);
        Assert.True(player.activeSelf);
        Assert.False(intro.Shuttle.activeSelf);
        // The screen clears over about 3 s after the handover.
        Engine.Run(1.5f);
        Near(0.5f, PanelAlpha);
        Engine.Run(1.5f);
        Near(0, PanelAlpha);
    }

    [Fact]
    public void DiscoverBody_fades_the_DiscoveryText_out_after_5s()
    {
        MainLevel();
        Engine.Run(0.1f);
        var discovery = Tagged<Text>("DiscoveryText");
        discovery.color.a = 1;
        Named<IntroCutscene>("IntroCutscene").DiscoverBody(1);
        // The text stays fully shown for about 5 s. It then fades over about half a second, with a
        // midpoint near 5.2 s.
        Engine.Run(4.96f);
        Near(1, discovery.color.a);
        Engine.Run(0.28f);
        Near(0.5f, discovery.color.a, 0.1f);
        Engine.Run(0.35f);
        Near(0, discovery.color.a);
    }

    [Fact]
    public void TankController3_turns_hops_forward_and_jetpacks()
    {
        var player = MainLevel(intro: false);
        var tank = player.GetComponent<TankController3>();
        var audio = player.GetComponent<AudioSource>();
        var light = tank.JetpackLight.GetComponent<Light>();
        Engine.Step();
        Assert.True(tank.isGrounded);
        TurnsFor1s(player, 30, 0.7f);

        Input.SetAxis("Vertical", 1);
        float highest = 0, cameraHighest = 0;
        // A fixed 100 steps keeps the hop count exact: four hops.
        for (int i = 0; i < 100; i++)
        {
            Engine.Step();
            highest = System.Math.Max(highest, player.transform.position.y);
            cameraHighest = System.Math.Max(cameraHighest, Camera.main.transform.localPosition.y);
        }
        int hops = Played(audio).Count(c => c == "Hop");
        Assert.Equal(4, hops);
        Assert.True(Played(audio).Count(c => c == "Land") >= hops);
        Assert.True(highest > 1.2f && player.transform.position.z > 2);
        // The camera's local height must pass 2.2 during the hops.
        Assert.True(cameraHighest > 0.6f + 1.6f);
        Assert.True(Named<ParticleSystem>("Particles_DustStep1").isPlaying && Named<ParticleSystem>("Particles_DustStep2").isPlaying);

        Input.SetAxis("Vertical", 0);
        Engine.Run(1);
        Input.SetButton("Jump", true);
        Engine.Step();
        Assert.Equal("Jetpack", Played(audio).Last());
        // The jetpack light is near 3 at 0.1 s and back to 0 by 0.95 s.
        Engine.Run(0.1f);
        Near(3, light.intensity, 0.6f);
        Assert.True(player.transform.position.y > 1.5f && !tank.isGrounded);
        Engine.Run(0.85f);
        Near(0, light.intensity);
    }

    [Fact]
    public void TankController3_jetpack_fires_once_per_airborne_stretch_and_is_grounded_by_the_feet_ray()
    {
        var player = MainLevel(intro: false);
        var tank = player.GetComponent<TankController3>();
        var audio = player.GetComponent<AudioSource>();
        Engine.Run(0.5f);
        Input.SetButton("Jump", true);
        Engine.Run(0.1f);
        Input.SetButton("Jump", false);
        Engine.Step();
        Input.SetButton("Jump", true);
        // Releasing and pressing Jump again in the air must not fire a second jetpack.
        Engine.Run(0.1f);
        Assert.Equal(1, Played(audio).Count(c => c == "Jetpack"));
        Engine.Run(1.5f);
        Assert.True(tank.isGrounded);
        Input.SetButton("Jump", false);
        // After landing, a fresh press fires it again.
        Engine.Step();
        Input.SetButton("Jump", true);
        Engine.Step();
        Assert.Equal(2, Played(audio).Count(c => c == "Jetpack"));

        player.SetActive(false);
        // At y 1.15 the body's bottom is 0.15 above the ground, so it starts airborne.
        player.transform.position = new Vector3(0, 1.15f, 0);
        player.SetActive(true);
        // In the stub a zero move reports no landing, which clears the controller's own
        // isGrounded. Only the raised position then decides the next check.
        player.GetComponent<CharacterController>().Move(Vector3.zero);
        Engine.Step();
        Assert.False(tank.isGrounded);
        Engine.Run(2);
        Assert.True(tank.isGrounded);
        player.transform.position = new Vector3(500, 1, 0);
        Engine.Step();
        Assert.False(tank.isGrounded);
    }

    [Fact]
    public void PlayerAnimation_poses_the_limbs_for_jump_fall_and_landing()
    {
        var player = MainLevel(intro: false);
        var anim = player.GetComponent<PlayerAnimation>();
        var cc = player.GetComponent<CharacterController>();
        Engine.Run(0.2f);
        Input.SetButton("Jump", true);
        Engine.Run(0.2f);
        float arm = Signed(anim.lArm.transform.localRotation.eulerAngles.z), leg = anim.lLeg.transform.localRotation.eulerAngles.x;
        Assert.True(arm > 5 && arm < 150, $"arm {arm}");
        Assert.True(leg > 1 && leg < 30, $"leg {leg}");
        while (cc.velocity.y >= -1) Engine.Step();
        Engine.Run(0.2f);
        arm = Signed(anim.lArm.transform.localRotation.eulerAngles.z);
        Assert.True(arm > 60 && arm < 140, $"arm {arm}");
        Near(30, anim.lLeg.transform.localRotation.eulerAngles.x, 0.5f);
        Engine.Run(2);
        foreach (var limb in new[] { anim.lArm, anim.rArm, anim.lLeg, anim.rLeg })
            Near(Vector3.zero, new Vector3(Signed(limb.transform.localRotation.eulerAngles.x), 0, Signed(limb.transform.localRotation.eulerAngles.z)), 0.5f);
    }

    [Fact]
    public void Spawning_puts_the_Player_on_the_marker_on_load_and_on_Respawn()
    {
        Levels.Build("MainLevel");
        var marker = GameObject.FindGameObjectWithTag("Respawn").transform;
        marker.position = new Vector3(2, 1, 5);
        marker.rotation = Quaternion.Euler(0, 90, 0);
        GameObject.Find("IntroCutscene").SetActive(false);
        var player = GameObject.FindGameObjectWithTag("Player");
        Engine.Step();
        Near(new Vector3(2, 1, 5), player.transform.position);
        Engine.Run(1);
        player.transform.position = new Vector3(0, 1, 50);
        Camera.main.transform.localRotation = Quaternion.Euler(20, 30, 0);
        player.GetComponent<Spawning>().Respawn();
        // At 0.2 s the screen is dark and the Player has not yet moved. By 0.3 s the Player is on
        // the marker with its yaw copied and the camera's tilt cleared.
        Engine.Run(0.2f);
        Assert.True(PanelAlpha > 0.7f);
        Near(50, player.transform.position.z);
        Engine.Run(0.1f);
        Near(new Vector3(2, 1, 5), player.transform.position, 0.1f);
        Near(90, player.transform.eulerAngles.y, 0.01f);
        Near(Vector3.zero, Camera.main.transform.eulerAngles, 0.01f);
        Engine.Run(0.3f);
        Near(0, PanelAlpha);
    }

    [Fact]
    public void Checkpoint_moves_the_Respawn_marker_when_the_Player_enters()
    {
        var player = MainLevel(intro: false);
        var marker = GameObject.FindGameObjectWithTag("Respawn").transform;
        var target = Named<Checkpoint>("Checkpoint").MyRespawnPoint.transform;
        target.rotation = Quaternion.Euler(0, 45, 0);
        Engine.Step();
        player.transform.position = new Vector3(0, 1, 30);
        Engine.Step();
        // Tolerance 0: the marker takes the respawn point's exact position and yaw.
        Near(target.position, marker.position, 0);
        Near(45, marker.eulerAngles.y, 0.01f);
    }

    [Fact]
    public void Checkpoint_works_the_first_time_and_for_the_Player_only()
    {
        var player = MainLevel(intro: false);
        var marker = GameObject.FindGameObjectWithTag("Respawn").transform;
        var later = Levels.Box("LaterCheckpoint", new Vector3(0, 1, 60), new Vector3(20, 4, 2), true).gameObject.AddComponent<Checkpoint>();
        later.MyRespawnPoint = Levels.Make("LaterRespawn", new Vector3(0, 1, 60));
        // A solid crate with no gravity stays inside the first checkpoint at z 30. It must not
        // move the marker.
        var crate = Levels.Box("Crate", new Vector3(0, 1, 30), Vector3.one, false).gameObject.AddComponent<Rigidbody>();
        crate.useGravity = false;
        Engine.Run(0.1f);
        Near(new Vector3(0, 1, 0), marker.position, 0);
        // After 60, entering 30 again must leave the marker there, because each checkpoint works
        // only once.
        foreach (float z in new[] { 30f, 60f, 0f, 30f })
        {
            player.transform.position = new Vector3(0, 1, z);
            Engine.Step();
        }
        Near(new Vector3(0, 1, 60), marker.position, 0);
    }

    static KillFloor Floor(KillFloor.Type type, float z)
    {
        // The volume spans y -1 to 3, so a body at y 1 standing on the ground overlaps it.
        var floor = Levels.Box("KillFloor", new Vector3(0, 1, z), new Vector3(20, 4, 2), true).gameObject.AddComponent<KillFloor>();
        floor.type = type;
        return floor;
    }

    [Fact]
    public void KillFloor_KillOnTouch_respawns_the_Player()
    {
        var player = MainLevel(intro: false);
        Floor(KillFloor.Type.KillOnTouch, 50);
        Engine.Step();
        player.transform.position = new Vector3(0, 1, 50);
        Engine.Run(0.4f);
        // The Player is back at the start marker within 0.4 s.
        Near(new Vector3(0, 1, 0), player.transform.position, 0.1f);
    }

    [Fact]
    public void KillFloor_KillWhenLand_spares_the_Player_and_both_types_destroy_other_bodies()
    {
        var player = MainLevel(intro: false);
        Floor(KillFloor.Type.KillWhenLand, 50);
        Floor(KillFloor.Type.KillOnTouch, 70);
        // The crates fall from y 5 through the trigger volumes, which are not solid, and land on
        // the ground.
        var crates = new[] { 50f, 70f }.Select(z => Levels.Box("Crate", new Vector3(0, 5, z), Vector3.one, false).gameObject.AddComponent<Rigidbody>()).ToArray();
        Engine.Step();
        player.transform.position = new Vector3(0, 1, 50);
        Engine.Run(1);
        Near(50, player.transform.position.z, 0.5f);
        // A destroyed object converts to false.
        Assert.All(crates, c => Assert.False(c.gameObject));
    }

    [Fact]
    public void DeathFinder_volume_1_shows_the_first_pilot()
    {
        var player = MainLevel(intro: false);
        var discovery = Tagged<Text>("DiscoveryText");
        var detail = Tagged<Text>("DetailText");
        var music = Tagged<AudioSource>("MusicPlayer");
        Engine.Step();
        Engine.Step();
        Assert.Equal(0, discovery.color.a);
        Assert.Equal(0, detail.color.a);
        player.transform.position = new Vector3(0, 1, 100);
        // The title shows at 0.56 s. The detail text follows between 2.46 s and 2.81 s.
        Engine.Run(0.56f);
        Assert.Equal("1st Pilot Discovered", discovery.text);
        Near(1, discovery.color.a);
        Assert.Equal(new[] { "DiscoveryCue" }, Played(music));
        Assert.True(music.volume == 0.5f && music.priority == 128);
        Engine.Run(1.9f);
        Near(0, detail.color.a);
        Engine.Run(0.35f);
        Assert.Equal("Found Dead\nCause of Death: Hypothermia; Preceeded by Low Suit Battery", detail.text);
        Near(1, detail.color.a);
        Assert.Equal("PilotCue1", Played(music).Last());
        // The title holds until at least 8.71 s and is gone by 9.31 s. The detail outlasts it and
        // is gone by 10.81 s.
        Engine.Run(5.9f);
        Near(1, discovery.color.a);
        Engine.Run(0.6f);
        Near(0, discovery.color.a);
        Near(1, detail.color.a);
        Engine.Run(1.5f);
        Near(0, detail.color.a);
    }

    [Fact]
    public void DeathFinder_each_volume_shows_its_message_once_for_the_Player_only()
    {
        var player = MainLevel(intro: false);
        var detail = Tagged<Text>("DetailText");
        var music = Tagged<AudioSource>("MusicPlayer");
        // Encounter 7 gives no cue and no text, as the final checks show.
        var odd = Levels.Box("DeathFinder7", new Vector3(0, 1, 600), new Vector3(20, 4, 2), true).gameObject.AddComponent<DeathFinder>();
        odd.Encounter = 7;
        // The crate lands in the z 10 volume before the Player gets there. No cue may play for it.
        Levels.Box("Crate", new Vector3(0, 5, 10), Vector3.one, false).gameObject.AddComponent<Rigidbody>();
        Engine.Run(1);
        Assert.Empty(music.played);
        // Each length is how long the detail text stays visible. It is checked 0.3 s before that
        // time and 0.1 s after.
        var expected = new[]
        {
            (10, "Objective: Confirm the whereabouts of the three missing pilots.", 12.75f),
            (220, "Found Dead\nCause of Death: Suffocation; Caused by Tear In Suit", 10.75f),
            (340, "Found Dead\nCause of Death: Dehydration; Accellerated by Exhaustion", 10.75f),
            (460, "Distress beacon origin discovered.", 6.75f),
        };
        foreach (var (z, text, length) in expected)
        {
            player.transform.position = new Vector3(0, 1, z);
            Engine.Run(length - 0.3f);
            Assert.Equal(text, detail.text);
            Assert.True(detail.color.a > 0.3f);
            Engine.Run(0.4f);
            Near(0, detail.color.a);
        }
        int cues = music.played.Count;
        // Revisiting a volume, or entering the Encounter 7 one, must not add a cue.
        foreach (float z in new[] { 0f, 10f, 600f })
        {
            player.transform.position = new Vector3(0, 1, z);
            Engine.Run(0.5f);
        }
        Assert.Equal(cues, music.played.Count);
        Near(0, detail.color.a);
    }

    [Fact]
    public void EndingCutscene_flies_the_Player_off_and_returns_to_the_Title()
    {
        string loaded = null;
        // The level name is recorded instead of a scene being built.
        Engine.SceneBuilder = level => loaded = level;
        var player = MainLevel(intro: false);
        var ending = Named<EndingCutscene>("EndingTrigger");
        var music = Tagged<AudioSource>("MusicPlayer");
        var events = Tagged<AudioSource>("SceneEvents");
        var shuttleAmbient = Named<AudioSource>("ShuttleAmbient");
        var particles = ending.ShipParticles.GetComponent<ParticleSystem>();
        Engine.Step();
        Assert.False(particles.isPlaying);
        player.transform.position = new Vector3(0, 1, 540);
        Engine.Run(0.3f);
        Assert.True(PanelAlpha > 0.4f);
        Engine.Run(1.8f);
        Assert.False(player.activeSelf);
        Assert.True(ending.PlayerInShip.activeSelf);
        Engine.Run(1);
        Near(0.15f, music.volume);
        Near(0, PanelAlpha);
        Assert.Equal(new[] { "JetStall" }, Played(events));
        Engine.Run(3);
        Assert.NotNull(ending.BodyToShake.GetComponent<Shake>());
        Assert.True(particles.isPlaying && shuttleAmbient.isPlaying && !Named<AudioSource>("Ambient").isPlaying);
        Assert.Equal(ending.JetLoop, shuttleAmbient.clip);
        Assert.Equal("JetStart", Played(events).Last());
        Vector3 parked = ending.Ship.transform.position;
        // At 15.75 s the ship is halfway to the end point in both position and pitch.
        Engine.Run(4);
        Assert.Equal("JetBurstTakeOff", Played(events).Last());
        Engine.Run(5.65f);
        Vector3 flown = ending.Ship.transform.position - parked, toEnd = ending.ShuttleEndPoint.transform.position - parked;
        Near(toEnd * 0.5f, flown, 1);
        Near(Signed(ending.ShuttleEndPoint.transform.eulerAngles.x) / 2, Signed(ending.Ship.transform.eulerAngles.x), 1);
        Engine.Run(1);
        Near(1, PanelAlpha);
        Engine.Run(1.5f);
        Near(0, shuttleAmbient.volume);
        Near(0.75f, music.volume);
        Engine.Run(3);
        Assert.Equal("Operation Completed", Tagged<Text>("DiscoveryText").text);
        Assert.Equal("All pilots identified. No survivors.", Tagged<Text>("DetailText").text);
        Assert.True(Tagged<Text>("DiscoveryText").color.a > 0.5f);
        // Title loads between 37.25 s and 37.75 s after the Player enters.
        Engine.Run(16);
        Assert.Null(loaded);
        Engine.Run(0.5f);
        Assert.Equal("Title", loaded);
    }

    [Fact]
    public void TutorialText_fades_in_at_20s_and_out_when_anything_enters()
    {
        MainLevel(intro: false);
        var hint = Named<Text>("TutorialText");
        Engine.Run(19.9f);
        Assert.Equal(0, hint.color.a);
        // The hint appears between 19.9 s and 20.6 s.
        Engine.Run(0.7f);
        Near(1, hint.color.a);
        // The crate has no gravity, so it stays where it is put, inside the hint's volume.
        var crate = Levels.Box("Crate", new Vector3(5, 1, 4), Vector3.one, false).gameObject.AddComponent<Rigidbody>();
        crate.useGravity = false;
        Engine.Run(0.6f);
        Near(0, hint.color.a);
    }

    [Fact]
    public void Cheats_Shift_and_a_digit_move_the_Player_to_that_position()
    {
        var player = MainLevel(intro: false);
        var cheats = Named<Cheats>("Cheats");
        Engine.Step();
        player.transform.rotation = Quaternion.Euler(0, 70, 0);
        Input.SetKey(KeyCode.LeftShift, true);
        Input.SetKey(KeyCode.Alpha3, true);
        Engine.Step();
        Near(cheats.Position3.transform.position, player.transform.position);
        // Teleporting keeps the Player's own yaw.
        Near(70, player.transform.eulerAngles.y, 0.01f);
        Input.SetKey(KeyCode.LeftShift, false);
        Input.SetKey(KeyCode.RightShift, true);
        Input.SetKey(KeyCode.Alpha5, true);
        Engine.Step();
        Near(cheats.Position5.transform.position, player.transform.position);
        Input.SetKey(KeyCode.RightShift, false);
        // A digit without either Shift key must not move the Player.
        Input.SetKey(KeyCode.Alpha2, true);
        Engine.Step();
        Near(cheats.Position5.transform.position, player.transform.position);
    }

    [Fact]
    public void Blinking_pulses_the_light_forever()
    {
        MainLevel(intro: false);
        var light = Named<Light>("BeaconLamp");
        Engine.Step();
        // The samples fall at 0.5, 1.5, 2, 3, 3.5, 5 and 6.5 s after the first step.
        foreach (var (wait, intensity) in new[] { (0.5f, 1f), (1, 1), (0.5f, 0), (1, 0), (0.5f, 1), (1.5f, 0), (1.5f, 1) })
        {
            Engine.Run(wait);
            Near(intensity, light.intensity);
        }
    }

    [Fact]
    public void TurnOnWhenVisible_keeps_the_lamp_on_when_seen_or_near_and_off_otherwise()
    {
        var player = MainLevel(intro: false);
        var lamp = GameObject.Find("Lamp");
        var light = lamp.GetComponent<Light>();
        lamp.SendMessage("OnBecameVisible");
        Engine.Run(0.1f);
        Assert.True(light.enabled);
        lamp.SendMessage("OnBecameInvisible");
        Engine.Step();
        Assert.False(light.enabled);
        lamp.SendMessage("OnBecameVisible");
        // 19 units away counts as near, so the lamp stays on even while unseen.
        player.transform.position = lamp.transform.position + new Vector3(0, 0, 19);
        Engine.Step();
        lamp.SendMessage("OnBecameInvisible");
        Engine.Step();
        Assert.True(light.enabled);
        // At 100 units away and unseen, the lamp turns off.
        player.transform.position = lamp.transform.position + new Vector3(0, 0, 100);
        Engine.Step();
        Assert.False(light.enabled);
    }

    [Fact]
    public void Shake_jitters_the_object_around_its_parent_origin()
    {
        var body = Levels.Make("Body", new Vector3(0, 0, 0), Levels.Make("Ship", new Vector3(3, 4, 5)).transform);
        body.AddComponent<Shake>();
        var spots = new System.Collections.Generic.HashSet<Vector3>();
        for (int i = 0; i < 20; i++)
        {
            Engine.Step();
            // Every offset stays within 0.05 of the parent's origin.
            Assert.InRange(body.transform.localPosition.magnitude, 0, 0.05f);
            spots.Add(body.transform.localPosition);
        }
        // More than 15 distinct spots in 20 steps shows a new offset on almost every step.
        Assert.True(spots.Count > 15);
    }

    [Fact]
    public void UnlockMouse_frees_and_shows_the_cursor()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        Levels.Make("Menu").AddComponent<UnlockMouse>();
        Engine.Step();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
    }
}
