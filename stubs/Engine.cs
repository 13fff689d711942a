// Stand-in for the Unity engine's frame loop (not Unity itself). The host makes objects, registers a
// builder for each scene name with SceneManager, sets Input.keys and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<GameObject> doomed = new List<GameObject>();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

    internal static List<GameObject> Live() => objects.Where(o => o.activeSelf).ToList();
    static List<MonoBehaviour> Scripts() => Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    /// <summary>Unity's messages may be private, so they are found by reflection.</summary>
    internal static MethodInfo Method(MonoBehaviour s, string name) =>
        s.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    internal static object Call(MonoBehaviour s, string name, object arg = null)
    {
        MethodInfo m = Method(s, name);
        return m?.Invoke(s, m.GetParameters().Length == 0 ? null : new[] { arg });
    }

    /// <summary>Runs the routine to its next yield; a WaitForSeconds holds it for that much scaled time.</summary>
    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
    }

    /// <summary>One frame: Start for new scripts; FixedUpdate and the physics step unless time stands; Update;
    /// due coroutines; then destroyed objects go, and a requested scene loads.</summary>
    public static void Frame()
    {
        foreach (MonoBehaviour s in Scripts().Where(s => !s.started))
        {
            s.started = true;
            if (Call(s, "Start") is IEnumerator routine) StartCoroutine(s, routine);
        }
        if (Time.timeScale > 0f)
        {
            Scripts().ForEach(s => Call(s, "FixedUpdate"));
            Physics2D.Step();
        }
        Scripts().ForEach(s => Call(s, "Update"));
        foreach (var c in coroutines.Where(c => c.at <= Time.time).ToList())
        {
            coroutines.Remove(c);
            if (c.owner) StartCoroutine(c.owner, c.routine);
        }
        Time.time += Time.deltaTime;
        Input.keys.Clear();
        doomed.ForEach(Remove);
        doomed.Clear();
        string scene = SceneManager.loading;
        if (scene == null) return;
        SceneManager.loading = null;
        objects.ToList().ForEach(Remove);
        coroutines.Clear();
        Physics2D.contacts.Clear();
        SceneManager.activeScene = scene;
        Console.WriteLine($"scene {scene} loaded");
        if (SceneManager.builders.TryGetValue(scene, out Action build)) build();
    }

    static void Remove(GameObject o)
    {
        o.destroyed = true;
        o.components.ForEach(c => c.destroyed = true);
        objects.Remove(o);
    }

    /// <summary>What the editor's Scene view does: OnDrawGizmos and OnDrawGizmosSelected on every script.</summary>
    public static void DrawGizmos() => Scripts().ForEach(s => { Call(s, "OnDrawGizmos"); Call(s, "OnDrawGizmosSelected"); });
}
