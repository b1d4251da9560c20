using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The stand-in's scene is one for the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the host's part for a test: a fresh scene, objects built in code as a Unity scene would
/// hold them, and the log.
/// </summary>
public abstract class Host : IDisposable
{
    protected readonly List<string> log = new List<string>();

    protected Host()
    {
        Engine.Reset();
        Application.logMessageReceived += Collect;
    }

    void Collect(string message, string stackTrace, LogType type) => log.Add(message);

    public virtual void Dispose() => Application.logMessageReceived -= Collect;

    protected static GameObject Go(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, z);
        go.transform.parent = parent;
        return go;
    }

    // Adds a component and sets its fields by name, as the scene would hold them.
    protected static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.Set(c, (string)fields[i], fields[i + 1]);
        }
        return c;
    }

    protected static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    // A Player-tagged body with a box collider, moving at the given velocity.
    protected static Rigidbody Player(float x, float y, float z, Vector3 velocity)
    {
        GameObject go = Go("Player", x, y, z, "Player");
        Add<BoxCollider>(go);
        return Add<Rigidbody>(go, "useGravity", false, "velocity", velocity);
    }

    protected static GameObject Ground(float top = 0, string layer = "Default")
    {
        GameObject ground = Go("Ground", 0, top - 0.5f, 0);
        ground.layer = LayerMask.NameToLayer(layer);
        Add<BoxCollider>(ground, "size", V(100, 1, 100));
        return ground;
    }
}
