// Stand-in for Unity's frame loop (not Unity itself): the host builds scenes, sets Input.keys and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<GameObject> doomed = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new();

    internal static List<GameObject> Live() => objects.Where(o => o.activeSelf).ToList();

    /// <summary>Unity's messages may be private, also in a base class, so they are found by reflection.</summary>
    internal static object Call(MonoBehaviour s, string name, object arg = null)
    {
        MethodInfo m = null;
        for (Type t = s.GetType(); m == null && t != null; t = t.BaseType)
            m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return m?.Invoke(s, m.GetParameters().Length == 0 ? null : new[] { arg });
    }

    /// <summary>Runs to the next yield; WaitForSeconds holds it in scaled time.</summary>
    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
    }

    /// <summary>Start; FixedUpdate and physics while fixedTime lags; Update; coroutines; destroys; a scene load.</summary>
    public static void Frame()
    {
        foreach (MonoBehaviour s in Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => !s.started).ToList())
        {
            s.started = true;
            if (Call(s, "Start") is IEnumerator routine) StartCoroutine(s, routine);
        }
        for (; Time.fixedTime < Time.time + Time.deltaTime / 2; Time.fixedTime += Time.fixedDeltaTime)
        {
            Live().ForEach(o => o.SendMessage("FixedUpdate"));
            Physics2D.Step();
        }
        Live().ForEach(o => o.SendMessage("Update"));
        foreach (var c in coroutines.Where(c => c.at <= Time.time + Time.fixedDeltaTime / 2).ToList())
        {
            coroutines.Remove(c);
            if (c.owner.gameObject) StartCoroutine(c.owner, c.routine);
        }
        Time.time += Time.deltaTime;
        Input.keys.Clear();
        string scene = SceneManager.loading;
        if (scene != null) doomed.AddRange(objects);
        doomed.ForEach(o => { o.destroyed = true; objects.Remove(o); });
        doomed.Clear();
        if (scene == null) return;
        SceneManager.loading = null;
        coroutines.Clear();
        Physics2D.contacts.Clear();
        SceneManager.activeScene = scene;
        Console.WriteLine($"scene {scene} loaded");
        if (SceneManager.builders.TryGetValue(scene, out Action build)) build();
    }

    public static void DrawGizmos() => Live().ForEach(o => { o.SendMessage("OnDrawGizmos"); o.SendMessage("OnDrawGizmosSelected"); });
}
