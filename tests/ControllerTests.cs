using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The author's earlier player controllers, each on a body standing on a ground box.</summary>
public class ControllerTests : EngineTest
{
    /// <summary>
    /// The ground's top face is at y 0: centre -0.5, height 1. The 2-high controller centred at y 1
    /// therefore starts standing on it.
    /// </summary>
    static GameObject Body()
    {
        Levels.Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), false);
        var body = Levels.Make("Player", new Vector3(0, 1, 0), tag: "Player");
        body.AddComponent<CharacterController>();
        return body;
    }

    /// <summary>
    /// The returned height includes the starting y, so a body that never rises still returns its
    /// start height.
    /// </summary>
    static float Run(GameObject body, float seconds)
    {
        float highest = body.transform.position.y;
        // The 0.5 rounds the step count to the nearest whole step, so float error cannot add one
        // more. With a 0.02 s step, 1 s gives i < 49.5, which is 50 steps.
        for (int i = 0; i < seconds / Time.fixedDeltaTime - 0.5f; i++)
        {
            Engine.Step();
            highest = System.Math.Max(highest, body.transform.position.y);
        }
        return highest;
    }

    [Fact]
    public void TankController_turns_walks_hops_backs_stops_and_jumps()
    {
        var body = Body();
        body.AddComponent<TankController>().TurnSpeed = 90;
        Engine.Step();
        TurnsFor1s(body, 90, 1);
        Input.SetAxis("Vertical", 1);
        // Walking forward must lift the body above 1.05, so it hops while it moves.
        Assert.True(Run(body, 1) > 1.05f);
        Near(1, body.transform.position.z);
        Input.SetAxis("Vertical", -1);
        Engine.Run(1);
        // Backing for 1 s undoes only half of the 1 unit gained.
        Near(0.5f, body.transform.position.z);
        Input.SetAxis("Vertical", 0);
        Engine.Run(0.5f);
        Vector3 stopped = body.transform.position;
        Engine.Run(0.5f);
        Near(stopped, body.transform.position, 0.001f);
        Input.SetButton("Jump", true);
        Assert.True(Run(body, 1) > 2);
        Engine.Run(2);
        Near(1, body.transform.position.y, 0.001f);
        // z 500 is past the ground's edge at ±100, so nothing catches the body during this step.
        body.transform.position = new Vector3(0, 1, 500);
        Engine.Step();
        Near(0.7f, body.transform.position.y);
    }

    [Fact]
    public void TankController2_eases_charges_a_jump_and_hops_on_landing()
    {
        var body = Body();
        var tank = body.AddComponent<TankController2>();
        var cc = body.GetComponent<CharacterController>();
        Engine.Run(0.04f);
        Input.SetButton("Jump", true);
        Engine.Step();
        Input.SetButton("Jump", false);
        Input.SetAxis("Vertical", 1);
        Engine.Run(2);
        float z = body.transform.position.z;
        Engine.Run(0.5f);
        Near(1, body.transform.position.z - z, 0.02f);
        Input.SetAxis("Vertical", 0);
        Engine.Run(1);
        z = body.transform.position.z;
        Engine.Run(0.5f);
        Near(z, body.transform.position.z, 0.01f);
        body.transform.position = new Vector3(0, 1, 500);
        Engine.Step();
        Near(0.7f, body.transform.position.y);
        body.transform.position = new Vector3(0, 1, z);

        Input.SetButton("Jump", true);
        Engine.Run(2);
        Near(1, body.transform.position.y, 0.001f);
        Input.SetButton("Jump", false);
        Engine.Run(0.04f);
        // Velocity times the step gives the rise per step: 0.02 × 3 after the default charge.
        Near(0.02f * 3, cc.velocity.y * Time.fixedDeltaTime, 0.002f);
        Input.SetButton("Jump", true);
        while (!cc.isGrounded) Engine.Step();
        float y = Run(body, 1);
        Assert.True(y > 1.05f && y < 1.5f, $"hop to {y}");
    }

    [Fact]
    public void TankController2_charge_stops_at_JumpPowerMax()
    {
        var body = Body();
        body.AddComponent<TankController2>().JumpPowerMax = 2;
        var cc = body.GetComponent<CharacterController>();
        Engine.Run(0.5f);
        Input.SetButton("Jump", true);
        Engine.Run(3);
        Input.SetButton("Jump", false);
        Engine.Run(0.04f);
        // With JumpPowerMax 2 the charge stops at 0.02 × 2 per step, even though Jump was held for
        // 3 s.
        Near(0.02f * 2, cc.velocity.y * Time.fixedDeltaTime, 0.001f);
    }

    [Fact]
    public void RigidBodyTankController_turns_pushes_and_hops_with_sounds_and_dust()
    {
        Levels.Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), false);
        // This body is a solid 1×2×1 box with its bottom at y 0. Slide skips the body's own box,
        // so the body rests on the ground and not on itself.
        var body = Levels.Box("Player", new Vector3(0, 1, 0), new Vector3(1, 2, 1), false).gameObject;
        body.AddComponent<Rigidbody>();
        var audio = body.AddComponent<AudioSource>();
        var tank = body.AddComponent<RigidBodyTankController>();
        // The feet sit 0.05 above the body's bottom, inside its own box. The stub's Raycast skips
        // a box that holds the ray's origin, so a ray cast from there can reach the ground.
        tank.feet = Levels.Make("Feet", new Vector3(0, 0.05f, 0), body.transform);
        tank.hop = new AudioClip("Hop");
        tank.land = new AudioClip("Land");
        tank.HopPower = 4;
        var dust = new[] { "Particles_DustStep1", "Particles_DustStep2" }.Select(n => Levels.Make(n).AddComponent<ParticleSystem>()).ToArray();
        TurnsFor1s(body, 30, 1);
        Assert.Equal(new[] { "Land" }, Played(audio));
        Input.SetAxis("Vertical", 1);
        Assert.InRange(Run(body, 2), 1.5f, 1.8f);
        Assert.True(body.transform.position.z > 0.01f);
        Assert.True(Played(audio).Count(c => c == "Hop") >= 2);
        Assert.True(Played(audio).Count(c => c == "Land") >= 2);
        Assert.All(dust, d => Assert.True(d.isPlaying));
        Input.SetAxis("Vertical", 0);
        Engine.Run(2);
        Input.SetButton("Jump", true);
        Assert.True(Run(body, 1) > 2);
        Engine.Run(2);
        Input.SetAxis("Vertical", 1);
        // z 500 is off the ground, so after 1 s the body must have fallen below the ground's top.
        body.transform.position = new Vector3(500, 1, 0);
        Engine.Run(1);
        Assert.True(body.transform.position.y < 0);
    }

    [Fact]
    public void PlayerController_speeds_along_the_body_turns_toward_the_head_and_jumps()
    {
        var body = Body();
        var pc = body.AddComponent<PlayerController>();
        pc.PlayerBody = Levels.Make("PlayerBody", new Vector3(0, 1, 0), body.transform);
        pc.PlayerHead = Levels.Make("PlayerHead", new Vector3(0, 2, 0), body.transform);
        Cursor.visible = true;
        Engine.Step();
        Assert.False(Cursor.visible);
        pc.PlayerHead.transform.localRotation = Quaternion.Euler(0, 40, 0);
        Engine.Run(0.5f);
        Near(40, pc.PlayerBody.transform.eulerAngles.y, 0.01f);
        Input.SetAxis("Vertical", 1);
        Engine.Run(1);
        Vector3 from = body.transform.position;
        Engine.Run(0.5f);
        // Forward speed is 3 per second along the body's facing, not the head's.
        Near(pc.PlayerBody.transform.forward * 3, body.transform.position - from, 0.05f);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        // Steering moves the body on from the head's 40° to about 65° in 0.5 s.
        Near(65, pc.PlayerBody.transform.eulerAngles.y, 1);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Engine.Run(3);
        from = body.transform.position;
        Engine.Run(0.5f);
        Assert.True(Vector3.Distance(from, body.transform.position) < 0.05f);
        Input.SetButton("Jump", true);
        Assert.True(Run(body, 1) > 1.5f);
        Engine.Run(2);
        Near(1, body.transform.position.y, 0.001f);
    }

    [Fact]
    public void PlayerController2_moves_along_the_camera_axes_and_turns_the_body_after_it()
    {
        var body = Body();
        var pc = body.AddComponent<PlayerController2>();
        pc.Speed = 2;
        pc.PlayerBody = Levels.Make("PlayerBody", new Vector3(0, 1, 0), body.transform);
        pc.PlayerCamera = Levels.Make("PlayerCamera", new Vector3(0, 2, 0), body.transform);
        Engine.Step();
        foreach (float yaw in new[] { 0f, 90f })
        {
            pc.PlayerCamera.transform.localRotation = Quaternion.Euler(0, yaw, 0);
            // The axes are read after the camera is turned, so each pair matches the current yaw.
            foreach (var (horizontal, vertical, axis) in new[] { (0, 1, pc.PlayerCamera.transform.forward), (1, 0, pc.PlayerCamera.transform.right) })
            {
                Input.SetAxis("Horizontal", horizontal);
                Input.SetAxis("Vertical", vertical);
                Vector3 from = body.transform.position;
                Engine.Run(1);
                // Speed 2 gives 2 units per second along the camera axis.
                Near(axis * 2, body.transform.position - from, 0.01f);
            }
            // At yaw 0 the body already faces the camera, so the turn is only checked after 90°.
            if (yaw == 0) continue;
            Near(90, pc.PlayerBody.transform.eulerAngles.y, 0.01f);
        }
        pc.PlayerCamera.transform.localRotation = Quaternion.Euler(0, 180, 0);
        Engine.Run(0.5f);
        // The body reaches only 140° of the way from 90° to 180° in 0.5 s, so it follows the
        // camera gradually rather than snapping.
        Near(140, pc.PlayerBody.transform.eulerAngles.y, 1);
    }
}
