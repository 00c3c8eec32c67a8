/*
 * Runs the tunnel scene frame by frame with xUnit and checks its one-line summary and what was
 * written to the console. Engine state is static, so each test's constructor empties the object
 * list and input before building a fresh scene. It then captures console writes and takes a
 * zero-length step, so Awake and Start run before any assertion without moving anything. Input
 * fields and Send feed keys, touches and collisions.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static TunnelScene;
using static UnityEngine.TouchPhase;

public class GameTests
{
    TunnelScene s;
    StringWriter output = new();

    public GameTests()
    {
        Engine.objects.Clear();
        Input.keys.Clear();
        Input.touches = [];
        s = new();
        Console.SetOut(output);
        Engine.Step(0f);
    }

    string Said => output.ToString().Trim();

    [Fact]
    public void PlayerSpinsWhileKeysAndTouchTurnTheTrack()
    {
        s.track.transform.position = Vector3.right;
        Input.keys.Add(KeyCode.A);
        Engine.Step(0.5f);
        Assert.StartsWith("track 30°, player 45°,", $"{s}");
        // The track at (1,0,0) orbits 30° about the vertical axis through the origin and lands at
        // (0.866, 0, -0.5), so z is -sin 30°.
        Assert.Equal(-0.5f, s.track.transform.position.z, 3);
        Input.keys = [KeyCode.D];
        Engine.Step(0.25f);
        Input.keys.Clear();
        // The angles start at 15 after D undoes half of A's 30. Each 10-pixel leftward drag of
        // finger 0 adds 5°, while finger 1's events and a Moved after Ended leave the angle alone.
        foreach (var (phase, x, finger, turn) in new[] { (Began, 100f, 0, 15), (Moved, 90f, 0, 20), (Began, 50f, 1, 20),
            (Moved, 80f, 0, 25), (Moved, 10f, 1, 25), (Ended, 10f, 1, 25), (Moved, 70f, 0, 30), (Ended, 70f, 0, 30), (Moved, 10f, 0, 30) })
        {
            Touch(phase, x, finger);
            Engine.Step(0.25f);
            Assert.StartsWith($"track {turn}°", $"{s}");
        }
    }

    [Fact]
    public void ObstacleRunsFromItsSideToTheDestroyer()
    {
        Transform obstacle = s.Obstacles()[0];
        Assert.Equal(60f, obstacle.GetComponent<Obstacle>().rotationDegrees);
        // Yaw must be a multiple of 60: 100 fails, because round(100/60)·60 is 120.
        Assert.Equal(MathF.Round(Yaw(obstacle) / 60f) * 60f, Yaw(obstacle), 2);
        Engine.Step(0.5f);
        // The obstacle moves from z 3 at speed 2 for 0.5 s, which ends at z 2.
        Assert.Equal(new Vector3 { z = 2f }, obstacle.position);
        Send(obstacle, "OnTriggerExit", s.pipe);
        Send(obstacle, "OnTriggerExit", s.player);
        // Of the two exits only one scores, giving 1 point and a single score sound.
        Assert.Contains("score 1, tokens 0, obstacles z 2 40,", $"{s}");
        Assert.Equal("sound: score", Said);
        Send(s.destroyer, "OnTriggerEnter", obstacle);
        Assert.Contains("obstacles z 40,", $"{s}");
    }

    [Fact]
    public void TokenIsCollected()
    {
        Send(s.player, "OnTriggerEnter", s.token);
        Assert.Contains("tokens 1,", $"{s}");
        Assert.Equal("sound: token", Said);
        Assert.EndsWith("objects 18", $"{s}");
        Engine.Step(1f);
        // A one-second step expires any pending timed Destroy of up to 1 s, dropping the count by
        // one.
        Assert.EndsWith("objects 17", $"{s}");
    }

    [Fact]
    public void CrashEndsTheRunAndContinueUndoesIt()
    {
        Send(s.player, "OnTriggerEnter", s.pipe);
        Send(s.player, "OnTriggerEnter", s.Obstacles()[0]);
        Engine.Step(0.5f);
        // The obstacle stays at z 3 over the same 0.5 s that moved it to 2 in the other test.
        Assert.EndsWith("z 3, end panel True, steering False, particle False, visible False, collider False, game over True, objects 19", $"{s}");
        Assert.Equal("sound: death\nad: asked for, none shown", Said);
        s.player.reActivate();
        Engine.Step(0.5f);
        Assert.EndsWith("z 2, end panel True, steering True, particle True, visible True, collider True, game over False, objects 18", $"{s}");
    }

    [Fact]
    public void PipeTakesOneMeshFromItsPool()
    {
        Mesh mesh = s.pipe.GetComponent<MeshFilter>().mesh;
        Assert.Contains(mesh, s.pipe.meshes1);
        Assert.Same(mesh, s.pipe.GetComponent<MeshCollider>().sharedMesh);
        s.pipe.obstType = 4;
        s.pipe.meshes1 = null;
        s.pipe.RandomMesh();
        // With obstType 4 and no pool, the mesh is expected to stay as it was, with no failure.
        Assert.Same(mesh, s.pipe.GetComponent<MeshFilter>().mesh);
    }
}
