using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine and builds its level in code, as a scene would hold it.</summary>
public abstract class Escena
{
    protected Escena() => Engine.Reset();

    /// <summary>Registers the level and loads it, as the engine does at the start.</summary>
    protected static void Cargar(Action build, int level = 0, string name = "")
    {
        Engine.Level(level, name, build);
        Engine.Load(level);
    }

    protected static GameObject Objeto(string name, Vector3 position, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    protected static BoxCollider Caja(GameObject go, Vector3 size, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }
}
