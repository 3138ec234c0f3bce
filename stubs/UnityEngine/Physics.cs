// Stand-in for the engine's input and 2D physics queries (UnityEngine: Input, Collider2D,
// BoxCollider2D, Physics2D). The host sets the mouse through Engine.Press/Move/Release.
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool held, prev, down;
        internal static Vector3 pos;
        public static Vector3 mousePosition { get { return pos; } }
        /// <summary>True only in the frame the press began.</summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Rect Area() { return new Rect(transform.position.x, transform.position.y, 0, 0); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>The box in world units, scaled by the object's scale (its sign ignored).</summary>
        internal override Rect Area()
        {
            Vector3 s = transform.lossyScale, p = transform.position;
            float w = size.x * System.Math.Abs(s.x), h = size.y * System.Math.Abs(s.y);
            return new Rect(p.x + offset.x * s.x - w / 2, p.y + offset.y * s.y - h / 2, w, h);
        }
    }

    public static class Physics2D
    {
        /// <summary>Enabled colliders of active objects under the point, front-most (lowest z) first.</summary>
        public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results)
        {
            var hits = Engine.Hits(point).Take(results.Length).ToList();
            for (int i = 0; i < hits.Count; i++) results[i] = hits[i];
            return hits.Count;
        }
    }
}
