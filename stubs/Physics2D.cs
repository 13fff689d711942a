// Stand-in for Unity's 2D physics (not Unity itself): colliders are boxes centred on their object, bodies move
// by their velocity; no gravity, no push.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Collider2D : Component
{
    public Vector2 size = new(1f, 1f);
    public bool isTrigger;
}

public class Collision2D
{
    public GameObject gameObject;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    /// <summary>
    /// Mass is not used here, as if every body weighed 1, and the change is applied at once; Unity
    /// divides by mass and applies it at the next physics step.
    /// </summary>
    public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
}

public static class Physics2D
{
    internal static HashSet<(Collider2D, Collider2D)> contacts = new();

    static List<Collider2D> Colliders() => Engine.Live().SelectMany(o => o.components.OfType<Collider2D>()).ToList();

    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Colliders().Where(c =>
        (layerMask & 1 << c.gameObject.layer) != 0 && Gap(c, point, 0f, 0f) is var g && g.x * g.x + g.y * g.y <= radius * radius).ToArray();

    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

    static Vector2 Gap(Collider2D c, Vector2 point, float width, float height)
    {
        Vector3 o = c.transform.position;
        return new Vector2(Math.Max(Math.Abs(point.x - o.x) - (c.size.x + width) / 2, 0f), Math.Max(Math.Abs(point.y - o.y) - (c.size.y + height) / 2, 0f));
    }

    /// <summary>Bodies move; contacts begun or ended since the last step are told to both sides.</summary>
    internal static void Step()
    {
        foreach (Rigidbody2D body in Engine.Live().Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
        List<Collider2D> all = Colliders();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < all.Count; i++)
            for (int j = i + 1; j < all.Count; j++)
                if (Gap(all[i], all[j].transform.position, all[j].size.x, all[j].size.y) is { x: 0f, y: 0f }) now.Add((all[i], all[j]));
        // Pairs in which neither side has a Rigidbody2D get messages here too, whereas Unity sends
        // them only when a body is involved.
        foreach (var pair in now.Except(contacts)) Tell(pair, "Enter");
        foreach (var pair in contacts.Except(now)) Tell(pair, "Exit");
        contacts = now;
    }

    static void Tell((Collider2D a, Collider2D b) pair, string phase)
    {
        bool trigger = pair.a.isTrigger || pair.b.isTrigger;
        foreach (var (self, other) in new[] { pair, (pair.b, pair.a) })
            self.gameObject.SendMessage((trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
    }
}
