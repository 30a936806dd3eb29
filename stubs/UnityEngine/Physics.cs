// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, Physics2D, LayerMask):
// not Unity itself. No solid collisions and no forces: a body moves by its velocity, colliders are
// boxes around the position, and overlaps drive triggers and IsTouching.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool freezeRotation;

        public Vector2 position { get { return transform.position; } }

        public bool IsTouching(Collider2D collider)
        {
            foreach (Component c in gameObject.components)
            {
                if (c is Collider2D own && Physics2D.Overlap(own, collider))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsTouchingLayers(int layerMask)
        {
            foreach (Collider2D other in Physics2D.colliders)
            {
                if ((layerMask & (1 << other.gameObject.layer)) != 0 && IsTouching(other))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Size { get { return Vector2.zero; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 Size
        {
            get
            {
                Vector3 scale = transform.localScale;
                return new Vector2(size.x * System.Math.Abs(scale.x), size.y * System.Math.Abs(scale.y));
            }
        }
    }

    public static class Physics2D
    {
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore)
            {
                ignored.Add((collider1, collider2));
                ignored.Add((collider2, collider1));
            }
            else
            {
                ignored.Remove((collider1, collider2));
                ignored.Remove((collider2, collider1));
            }
        }

        internal static bool Live(Collider2D c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            if (!Live(a) || !Live(b) || a.gameObject == b.gameObject || ignored.Contains((a, b)))
            {
                return false;
            }
            Vector2 d = (Vector2)a.transform.position - (Vector2)b.transform.position;
            Vector2 reach = (a.Size + b.Size) / 2f;
            return System.Math.Abs(d.x) < reach.x && System.Math.Abs(d.y) < reach.y;
        }
    }

    public struct LayerMask
    {
        // The project's layers: Unity's built-in ones and the user layer Lava.
        private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Lava" };

        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
