/*
 * Drives each script by hand through the stubbed engine: a test places objects, sets
 * Time.deltaTime and held keys itself, and sends Start, Update, LateUpdate, FixedUpdate or
 * OnTriggerStay directly, never Physics.Simulate. Results are mostly compared as Vector3 strings,
 * so two-decimal rounding absorbs float error. AddComponent also files every component in the
 * engine's static list and nothing removes it, so colliders from earlier tests stay visible to
 * later ones.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is shared: one class runs the tests one at a time.
public class ScriptTests
{
    /// <summary>
    /// Parents before positioning, so x, y and z are world coordinates even for a child.
    /// </summary>
    private static GameObject Place(float x, float y, float z, GameObject parent = null)
    {
        GameObject gameObject = new GameObject("object");
        gameObject.transform.SetParent(parent?.transform);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    [Fact]
    public void ParallaxController_adds_direct_children_after_set_entries()
    {
        // set is in the list before Start; root's direct children sky and hills must follow it,
        // and the object under sky must not appear.
        GameObject root = Place(0, 0, 0), set = Place(0, 0, 0), sky = Place(0, 0, 0, root), hills = Place(0, 0, 0, root);
        Place(0, 0, 0, sky);
        ParallaxController parallax = root.AddComponent<ParallaxController>();
        parallax.backgrounds.Add(set);
        root.SendMessage("Start");
        Assert.Equal(new[] { set, sky, hills }, parallax.backgrounds);
    }

    [Fact]
    public void camera_follow_closes_on_the_offset_without_passing_and_faces_the_player()
    {
        Time.deltaTime = 0.2f;
        GameObject camera = Place(0, 0, 0);
        camera_follow follow = camera.AddComponent<camera_follow>();
        follow.player = Place(0, 0, 10).transform;
        // Each LateUpdate must raise the camera strictly without passing y 5; the loop stops
        // within 0.001 of it.
        for (float y = 0; y < 4.999f; y = camera.transform.position.y)
        {
            camera.SendMessage("LateUpdate");
            Assert.InRange(camera.transform.position.y, y + 1e-6f, 5f);
            Assert.Equal((follow.player.position - camera.transform.position).normalized.ToString(), camera.transform.forward.ToString());
        }

        TextWriter output = Console.Out;
        StringWriter console = new StringWriter();
        // The warning is written to the console, captured here and restored before the asserts.
        Console.SetOut(console);
        follow.player = null;
        camera.transform.position = Vector3.zero;
        camera.SendMessage("LateUpdate");
        Console.SetOut(output);
        Assert.Contains("Player Transform not assigned!", console.ToString());
        Assert.Equal(Vector3.zero, camera.transform.position);
    }

    [Fact]
    public void fps_cont_saves_the_rounded_frame_rate()
    {
        Time.deltaTime = 0.02f;
        Place(0, 0, 0).AddComponent<fps_cont>().gameObject.SendMessage("Update");
        // 1 / 0.02 = 50 frames per second.
        Assert.Equal("50", PlayerPrefs.GetString("current_fps"));
    }

    [Fact]
    public void playerGravity_accelerates_the_body_toward_the_source()
    {
        Time.deltaTime = 0.1f;
        Rigidbody body = Place(0, 0, 0).AddComponent<Rigidbody>();
        // The source at (3, 4, 0) lies 5 away, so its unit direction is (0.6, 0.8, 0), the
        // velocity expected after one 0.1 s step.
        body.gameObject.AddComponent<playerGravity>().gravitySource = Place(3, 4, 0).transform;
        body.gameObject.SendMessage("Start");
        body.gameObject.SendMessage("FixedUpdate");
        Assert.Equal("(0.60, 0.80, 0.00)", body.velocity.ToString());
    }

    [Theory]
    [InlineData(1f)]
    [InlineData(4f)]
    public void squish_thins_the_mesh_along_the_motion_and_stretches_it_within_the_clamp(float speed)
    {
        Time.deltaTime = 0.2f;
        GameObject player = Place(0, 0, 0), mesh = Place(0, 0, 0, player);
        // From (2, 2, 2), speeds 1 and 4 must both give (1, 3, 2): halved along x, the motion, 1.5
        // times taller, z unchanged.
        mesh.transform.localScale = new Vector3(2, 2, 2);
        player.AddComponent<Rigidbody>().velocity = new Vector3(speed, 0, 0);
        player.AddComponent<squish>().mesh = mesh;
        player.SendMessage("Start");
        player.SendMessage("Update");
        Assert.Equal("(1.00, 3.00, 2.00)", mesh.transform.localScale.ToString());
    }

    [Fact]
    public void testMovement_walks_along_its_own_axes_and_jumps_once_a_press_on_the_ground()
    {
        Time.deltaTime = 0.1f;
        GameObject ground = Place(0, -0.5f, 0), player = Place(0, 0.5f, 0);
        ground.layer = 8;
        ground.AddComponent<Collider>();
        // Facing +x makes the player's right world -z, so holding D for 0.1 s must move it 0.5
        // along -z.
        player.transform.rotation = Quaternion.LookRotation(Vector3.right);
        Rigidbody body = player.AddComponent<Rigidbody>();
        testMovement movement = player.AddComponent<testMovement>();
        // Placed at world (0, 0, 0), 0.5 below the player on the ground's top face, which spans y
        // from -1 to 0.
        movement.groudCheck = Place(0, 0, 0, player).transform;
        movement.groundLayer = 1 << 8;
        player.SendMessage("Start");
        void Frame(params KeyCode[] keys)
        {
            Input.BeginFrame(keys);
            player.SendMessage("Update");
        }

        Frame(KeyCode.D);
        Assert.Equal("(0.00, 0.50, -0.50)", body.position.ToString());
        Frame(KeyCode.Space);
        // Space held a second frame is no new press, so velocity.y stays 5.
        Frame(KeyCode.Space);
        Assert.Equal(5f, body.velocity.y);
        // Far above the ground, with Space released first, a fresh press must leave velocity.y at
        // 5.
        body.position = new Vector3(0, 5, 0);
        Frame();
        Frame(KeyCode.Space);
        Assert.Equal(5f, body.velocity.y);
    }

    [Theory]
    [InlineData(0f, 1f, 0f, 5.6f, true)]
    [InlineData(0f, 1f, 5.6f, 5.2f, false)]
    [InlineData(1f, 0f, 5.6f, 5.2f, true)]
    [InlineData(0f, -1f, 0f, 4.4f, true)]
    [InlineData(0f, -1f, 0f, 5.6f, false)]
    public void tp_fix_teleports_only_what_is_wholly_past_the_wall_along_its_facing(float facingX, float facingZ, float x, float z, bool teleported)
    {
        GameObject wall = Place(5, 0, 5);
        // Teleports come at 0.6 past the wall's centre along its facing, whatever the sideways
        // offset, not at 0.2 past or 0.6 behind; teleportDestination is never set, so the collider
        // lands at zero.
        wall.transform.rotation = Quaternion.LookRotation(new Vector3(facingX, 0, facingZ));
        wall.AddComponent<tp_fix>();
        Collider other = Place(x, 0, z).AddComponent<Collider>();
        wall.SendMessage("Start");
        wall.SendMessage("OnTriggerStay", other);
        Assert.Equal(teleported ? Vector3.zero : new Vector3(x, 0, z), other.transform.position);
    }
}
