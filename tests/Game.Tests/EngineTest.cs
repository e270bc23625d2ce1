using System;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in static fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine and builds the objects its scripts look up.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest() { EngineHost.Reset(); }

    /// <summary>What a script threw is logged by the engine; here it fails the test.</summary>
    public virtual void Dispose() { Assert.Empty(EngineHost.Errors); }

    /// <summary>A scene object with a name, a tag, a position and components of the given types.</summary>
    protected static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, params Type[] components)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>A scene object with a BoxCollider of the given kind and the given components.</summary>
    protected static GameObject Box(string name, string tag, float x, float y, bool trigger, params Type[] components)
    {
        GameObject g = Make(name, tag, x, y, components);
        g.AddComponent<BoxCollider>().isTrigger = trigger;
        return g;
    }

    /// <summary>An opening has walked the player 2 up and sealed the entrance; a second later it hands over control and music.</summary>
    protected static void AssertOpeningHandsOver(GameObject player, GameObject entrance)
    {
        AssertAt(0, -3, player, 0.05f);
        Assert.Equal("crumbledWall", entrance.GetComponent<SpriteRenderer>().sprite.name);
        Assert.False(player.GetComponent<ArrowKeyMovement>().enabled);
        EngineHost.Run(1f);
        Assert.True(player.GetComponent<Collider>().enabled);
        Assert.True(player.GetComponent<ArrowKeyMovement>().enabled);
        Assert.Contains("music", EngineHost.Played);
    }

    protected static void AssertAt(float x, float y, GameObject g, float tolerance = 0.01f)
    {
        Vector3 p = g.transform.position;
        Assert.True(Math.Abs(p.x - x) <= tolerance && Math.Abs(p.y - y) <= tolerance, $"{g.name} is at {p}, expected ({x}, {y})");
    }
}
