// Plays the engine's part: one scene with every script in it, a frame for each line of input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

List<GameObject> scene = new List<GameObject>();
// Sets the position after SetParent, so y and z are world coordinates even for children: Mesh at
// 0.5 under Player at 0.5 gets local position zero. The list's order is the order every message
// goes out in.
GameObject Add(string name, float y, float z, GameObject parent = null)
{
    GameObject gameObject = new GameObject(name);
    gameObject.transform.SetParent(parent?.transform);
    gameObject.transform.position = new Vector3(0, y, z);
    scene.Add(gameObject);
    return gameObject;
}

Time.deltaTime = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 0.02f;

GameObject ground = Add("Ground", -0.5f, 0);
ground.layer = 8;
ground.transform.localScale = new Vector3(100, 1, 100);
ground.AddComponent<Collider>();

GameObject player = Add("Player", 0.5f, 0), mesh = Add("Mesh", 0.5f, 0, player);
Rigidbody body = player.AddComponent<Rigidbody>();
player.AddComponent<Collider>();
testMovement movement = player.AddComponent<testMovement>();
movement.groudCheck = Add("GroundCheck", -0.05f, 0, player).transform;
// Layer 8 becomes the mask 1 << 8 = 256, and Ground is the only collider on that layer.
movement.groundLayer = 1 << ground.layer;
player.AddComponent<playerGravity>().gravitySource = Add("GravitySource", -10, 0).transform;
player.AddComponent<squish>().mesh = mesh;

GameObject camera = Add("Camera", 5, -10);
camera.AddComponent<camera_follow>().player = player.transform;

GameObject wall = Add("Wall", 0, 3);
wall.transform.localScale = new Vector3(10, 20, 2);
wall.AddComponent<Collider>().isTrigger = true;
// The destination is the player's start, (0, 0.5, 0).
wall.AddComponent<tp_fix>().teleportDestination = player.transform.position;

GameObject backgrounds = Add("Backgrounds", 0, 0);
ParallaxController parallax = backgrounds.AddComponent<ParallaxController>();
Add("Sky", 0, 0, backgrounds);
Add("Hills", 0, 0, backgrounds);
Add("Trees", 0, 0, backgrounds);
Add("FPS", 0, 0).AddComponent<fps_cont>();

// Start reaches every object before the first frame, so the background list printed next is
// already filled.
scene.ForEach(gameObject => gameObject.SendMessage("Start"));
Console.WriteLine("backgrounds: " + string.Join(", ", parallax.backgrounds.Select(background => background.name)));

string line;
for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
{
    // Each input line is one frame: key names are split on spaces and matched to KeyCode ignoring
    // case, and an unknown name makes Enum.Parse throw and ends the run.
    Input.BeginFrame(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(key => Enum.Parse<KeyCode>(key, true)).ToArray());
    scene.ForEach(gameObject => gameObject.SendMessage("Update"));
    scene.ForEach(gameObject => gameObject.SendMessage("FixedUpdate"));
    // Bodies move only here, after Update and FixedUpdate; LateUpdate comes next so the camera
    // tracks the moved player.
    Physics.Simulate(Time.deltaTime);
    scene.ForEach(gameObject => gameObject.SendMessage("LateUpdate"));
    Console.WriteLine($"frame {frame}: player {player.transform.position} velocity {body.velocity} mesh {mesh.transform.localScale} camera {camera.transform.position} fps {PlayerPrefs.GetString("current_fps")}");
}
