// Stand-in for Unity's 2D physics: gravity, drag and impulses on bodies, boxes centred on their objects, trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each frame moves every active body by gravity, drag and velocity. It then checks each pair
    /// of active boxes with at least one body for axis-aligned overlap and pushes a lone body out
    /// of a solid box. It sends Enter messages for new pairs, and Exit messages for pairs no longer
    /// touching that still exist and are active.
    /// </summary>
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1, drag;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
        }
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        // Boxes this close still touch, so that a body resting on a platform stays in contact
        const float Skin = 0.01f;
        internal static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        internal static void Simulate()
        {
            List<GameObject> active = Engine.ActiveObjects();
            foreach (Rigidbody2D body in active.Select(found => found.GetComponent<Rigidbody2D>()).Where(found => found != null))
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.velocity = body.velocity * (1 / (1 + body.drag * Time.deltaTime));
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }

            List<Collider2D> colliders = active.Select(found => found.GetComponent<Collider2D>()).Where(found => found != null).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool aMoves = a.GetComponent<Rigidbody2D>() != null, bMoves = b.GetComponent<Rigidbody2D>() != null;
                    if (!(aMoves || bMoves) || ignored.Contains((a, b)) || !Touching(a, b))
                    {
                        continue;
                    }
                    // Two bodies are never pushed apart in this stub, while Unity resolves
                    // contacts between bodies too.
                    if (!a.isTrigger && !b.isTrigger && aMoves != bMoves)
                    {
                        PushOut(aMoves ? a : b, aMoves ? b : a);
                    }
                    touching.Add((a, b));
                    if (!contacts.Contains((a, b)))
                    {
                        // No Stay messages are sent here, unlike Unity.
                        Send(a, b, "Enter2D");
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in contacts.Where(pair => !touching.Contains(pair)))
            {
                if (a && b && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Send(a, b, "Exit2D");
                }
            }
            contacts = touching;
        }

        static bool Touching(Collider2D a, Collider2D b)
        {
            Vector3 distance = a.transform.position - b.transform.position;
            return MathF.Abs(distance.x) <= (a.size.x + b.size.x) / 2 + Skin && MathF.Abs(distance.y) <= (a.size.y + b.size.y) / 2 + Skin;
        }

        // Moves a body out of a box that has no body, the shortest way, and stops it going further in
        static void PushOut(Collider2D moving, Collider2D wall)
        {
            Rigidbody2D body = moving.GetComponent<Rigidbody2D>();
            Vector3 distance = moving.transform.position - wall.transform.position;
            float overlapX = (moving.size.x + wall.size.x) / 2 - MathF.Abs(distance.x);
            float overlapY = (moving.size.y + wall.size.y) / 2 - MathF.Abs(distance.y);
            if (overlapX <= 0 || overlapY <= 0)
            {
                return;
            }
            if (overlapX < overlapY)
            {
                float side = distance.x < 0 ? -1 : 1;
                moving.transform.position += new Vector3(side * overlapX, 0, 0);
                body.velocity.x = body.velocity.x * side < 0 ? 0 : body.velocity.x;
            }
            else
            {
                float side = distance.y < 0 ? -1 : 1;
                moving.transform.position += new Vector3(0, side * overlapY, 0);
                body.velocity.y = body.velocity.y * side < 0 ? 0 : body.velocity.y;
            }
        }

        static void Send(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendTo(a.gameObject, "OnTrigger" + phase, b);
                Engine.SendTo(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                Engine.SendTo(a.gameObject, "OnCollision" + phase, new Collision2D { collider = b, gameObject = b.gameObject });
                Engine.SendTo(b.gameObject, "OnCollision" + phase, new Collision2D { collider = a, gameObject = a.gameObject });
            }
        }
    }
}
