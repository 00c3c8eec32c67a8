// Plays the Unity editor's scene and physics.
using System;
using System.Linq;
using UnityEngine;
using static TunnelScene;

// Building the scene fills Engine.objects but runs no script except the obstacle copy; the first
// Engine.Step runs Awake and Start for the rest.
TunnelScene s = new();

// Advances count frames of a quarter second each, so count 3 covers 0.75 s, then prints the scene
// summary.
void Frames(string what, int count = 1)
{
    for (int i = 0; i < count; i++) Engine.Step(0.25f);
    Console.WriteLine($"{what}: {s}");
}

Input.keys.Add(KeyCode.A);
Frames("hold A", 2);
Input.keys = [KeyCode.D];
Frames("hold D");
Input.keys.Clear();
// A touch set here stays in Input.touches across frames until the next Touch call replaces it.
Touch(TouchPhase.Began, 200f);
Frames("touch at 200");
Touch(TouchPhase.Moved, 170f);
Frames("drag to 170");
// The Ended touch lingers for later frames; in the tests such a finished touch no longer turns the
// track.
Touch(TouchPhase.Ended, 170f);
Frames("release");
Send(s.Obstacles()[0], "OnTriggerExit", s.player);
Frames("player passes the obstacle");
Send(s.player, "OnTriggerEnter", s.token);
Frames("token enters the player");
Send(s.player, "OnTriggerEnter", s.pipe);
Frames("pipe enters the player");
Send(s.player, "OnTriggerEnter", s.Obstacles()[1]);
Frames("obstacle hits the player");
// In the tests a hit stops the obstacles and turns steering off, so these frames should change
// neither.
Frames("frozen", 3);
s.player.reActivate();
Frames("continue", 2);
Send(s.destroyer, "OnTriggerEnter", s.Obstacles()[0]);
Frames("passed obstacle enters the destroyer");

public class TunnelScene
{
    /// <summary>
    /// The end panel starts inactive so the summary shows when it is turned on; the tagged particle
    /// starts active, and the tests expect a crash to hide it.
    /// </summary>
    public GameObject endPanel = Prefab("EndPanel"), particle = new GameObject("BasicParticle") { tag = "BasicParticle" };
    public Collider token = Add<Collider>("Token");
    public ScoreManager score = Add<ScoreManager>();
    public Collision player = Add<Collision>("Player");
    public ObstacleRotation track = Add<ObstacleRotation>();
    public Pipe pipe = Add<Pipe>();
    public ObjectDestroyer destroyer = Add<ObjectDestroyer>();

    public TunnelScene()
    {
        Add<GameManager>().endPanel = endPanel;
        AudioManager audio = Add<AudioManager>();
        audio.deathSound = Sound("death");
        audio.tokenSound = Sound("token");
        audio.scoreSound = Sound("score");
        Add<AdManager>();
        player.rotationSpeed = 90f;
        player.tokenParticle = player.collisionParticle = Prefab("Effect");
        player.gameObject.AddComponent<Renderer>();
        player.gameObject.AddComponent<Collider>();
        track.computerSpeed = 30f;
        track.movementSpeed = 2f;
        pipe.obstType = 1;
        pipe.meshes1 = [new Mesh { name = "pipe1a" }, new Mesh { name = "pipe1b" }];
        pipe.gameObject.AddComponent<MeshFilter>();
        pipe.gameObject.AddComponent<MeshCollider>();
        Obstacle obstacle = Add<Obstacle>("Obstacle");
        // The prototype stays inactive, so Engine.Step skips its scripts and Obstacles() leaves it
        // out.
        obstacle.gameObject.activeSelf = false;
        obstacle.gameObject.AddComponent<Collider>();
        obstacle.numberOfSides = 6;
        obstacle.movementSpeed = 2f;
        // The copy is active and its Awake runs now, before any other script's Awake in the first
        // Step.
        GameObject.Instantiate(obstacle.gameObject, new Vector3 { z = 3f }, Quaternion.identity);
        Spawner spawner = Add<Spawner>();
        // Spawn places copies at this z, which is the 40 the tests see among the obstacle
        // positions.
        spawner.transform.position = new Vector3 { z = 40f };
        spawner.obstacle = obstacle.gameObject;
    }

    static T Add<T>(string tag = "Untagged") where T : Component, new() =>
        new GameObject(typeof(T).Name) { tag = tag }.AddComponent<T>();

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();

    static GameObject Prefab(string name) => new GameObject(name) { activeSelf = false };

    /// <summary>
    /// The player angle is the roll about the x axis read from transform.up: a 45° roll gives up
    /// (0, 0.707, 0.707), and atan2 gives 45°.
    /// </summary>
    public override string ToString() =>
        $"track {Yaw(track.transform):F0}°, player {MathF.Atan2(player.transform.up.z, player.transform.up.y) * 180f / MathF.PI:F0}°, " +
        $"mesh {pipe.GetComponent<MeshFilter>().mesh.name}, score {score.score}, tokens {score.tokens}, " +
        $"obstacles z {string.Join(" ", Obstacles().Select(o => o.position.z))}, " +
        $"end panel {endPanel.activeSelf}, steering {track.enabled}, particle {particle.activeSelf}, " +
        $"visible {player.GetComponent<Renderer>().enabled}, collider {player.GetComponent<Collider>().enabled}, " +
        $"game over {player.gameIsOver}, objects {Engine.objects.Count}";

    public Transform[] Obstacles() => Engine.objects.Where(o => o.activeSelf && o.tag == "Obstacle").Select(o => o.transform).ToArray();

    /// <summary>
    /// This is the turn about the vertical axis: forward (1,0,0) gives 90°, and (0,0,1) gives 0°.
    /// </summary>
    public static float Yaw(Transform t) => MathF.Atan2(t.forward.x, t.forward.z) * 180f / MathF.PI;

    /// <summary>
    /// The argument is the sender's first Collider, such as the pipe's MeshCollider. Every script
    /// on the target that has a method of that name receives it.
    /// </summary>
    public static void Send(Component to, string message, Component from) =>
        to.gameObject.SendMessage(message, from.GetComponent<Collider>());

    public static void Touch(TouchPhase phase, float x, int finger = 0) =>
        Input.touches = [new Touch { phase = phase, position = new Vector2 { x = x }, fingerId = finger }];
}
