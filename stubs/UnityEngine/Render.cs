// Stand-in for the engine's screen, camera and 2D rendering (UnityEngine: Screen, SleepTimeout,
// Camera, Renderer, SpriteRenderer, Sprite, Texture2D, Font). Nothing is drawn: renderers keep
// their state, and the camera maps world and screen points through its viewport rect.
using System.Linq;

namespace UnityEngine
{
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        /// <summary>Set by the host.</summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; }
    }

    /// <summary>Orthographic camera. rect is the viewport, in fractions of the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        Rect _rect = new Rect(0, 0, 1, 1);
        public Rect rect { get { return _rect; } set { _rect = value; } }

        public static Camera main
        {
            get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        float HalfWidth { get { return orthographicSize * (rect.width * Screen.width) / (rect.height * Screen.height); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float hw = HalfWidth, hh = orthographicSize;
            return new Vector3(rect.x * Screen.width + (p.x - c.x + hw) / (2 * hw) * rect.width * Screen.width,
                               rect.y * Screen.height + (p.y - c.y + hh) / (2 * hh) * rect.height * Screen.height, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            float hw = HalfWidth, hh = orthographicSize;
            return new Vector3(c.x - hw + (s.x - rect.x * Screen.width) / (rect.width * Screen.width) * 2 * hw,
                               c.y - hh + (s.y - rect.y * Screen.height) / (rect.height * Screen.height) * 2 * hh, c.z + s.z);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public virtual Bounds bounds { get { return new Bounds(transform.position, new Vector3(0, 0, 0)); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>The sprite's size in world units times the scale, placed by its pivot.</summary>
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Vector3 s = transform.lossyScale;
                var size = new Vector3(sprite.rect.width / sprite.pixelsPerUnit * System.Math.Abs(s.x), sprite.rect.height / sprite.pixelsPerUnit * System.Math.Abs(s.y), 0);
                var c = transform.position + new Vector3((0.5f - sprite.pivot.x) * size.x, (0.5f - sprite.pivot.y) * size.y, 0);
                return new Bounds(c, size);
            }
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit = 100;

        /// <summary>pivot is a fraction of the rect, as in the engine.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Font : Object { }
}
