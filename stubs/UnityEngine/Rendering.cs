// Stand-in for Unity's rendering types, written for this project. Nothing is drawn: sprites and
// textures are blank images with a size, renderers keep what the game sets and know from the
// orthographic main camera whether they are seen, and the camera converts screen and world points.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Texture sizes default to 100 by 100, sprite bounds come from the rect divided by pixels per
    /// unit, and visibility and screen conversions are recomputed from the main camera's position
    /// and the screen size on every call.
    /// </summary>
    public class Texture : Object
    {
        public virtual int width { get; set; } = 100;
        public virtual int height { get; set; } = 100;
    }

    public class Texture2D : Texture
    {
        private Color[] m_Pixels;

        internal Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        public void SetPixels(Color[] colors)
        {
            m_Pixels = (Color[])colors.Clone();
        }

        public void Apply()
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Gives a blank array of width times height and ignores the source rect and
            // destination, unlike Unity, which copies pixels from the active render target.
            m_Pixels = new Color[width * height];
        }

        public byte[] EncodeToPNG()
        {
            // Always empty here, unlike Unity, which returns the PNG-encoded image.
            return new byte[0];
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        public Bounds bounds
        {
            // Centred on the origin whatever the pivot, unlike Unity, where the pivot shifts the
            // centre.
            get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture == null ? string.Empty : texture.name };
        }

        internal static Sprite Placeholder(string name)
        {
            var texture = new Texture2D(100, 100) { name = name };
            Sprite sprite = Create(texture, new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }
    }

    public class Font : Object
    {
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        private bool m_Enabled = true;
        [NonSerialized] internal bool m_WasVisible;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public int sortingOrder;
        public string sortingLayerName = "Default";

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        /// <summary>True when the renderer is on an active object and its bounds meet the main camera's view.</summary>
        public bool isVisible
        {
            // Only the main camera counts here, unlike Unity, where any camera that renders the
            // object makes it visible.
            get
            {
                Camera cam = Camera.main;
                if (cam == null || !m_Enabled || gameObject == null || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                Bounds b = bounds;
                Rect view = cam.WorldView;
                return b.max.x >= view.xMin && b.min.x <= view.xMax && b.max.y >= view.yMin && b.min.y <= view.yMax;
            }
        }

        /// <summary>Sends OnBecameInvisible to the objects whose renderer has just left the camera's view.</summary>
        internal static void UpdateVisibility()
        {
            foreach (Renderer r in EngineHost.Live<Renderer>())
            {
                bool visible = r.isVisible;
                if (r.m_WasVisible && !visible)
                {
                    r.m_WasVisible = false;
                    EngineHost.SendToObject(r.gameObject, "OnBecameInvisible");
                }
                r.m_WasVisible = visible;
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public SpriteMaskInteraction maskInteraction;

        public override Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null ? Vector3.zero : sprite.bounds.size;
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0f));
            }
        }
    }

    public sealed class SpriteMask : Renderer
    {
        public Sprite sprite;
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 1f, 0f) };

        public Vector3 GetPosition(int index)
        {
            return m_Positions[index];
        }

        public void SetPosition(int index, Vector3 position)
        {
            m_Positions[index] = position;
        }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get { return EngineHost.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.CompareTag("MainCamera")); }
        }

        public float aspect
        {
            get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; }
        }

        internal Rect WorldView
        {
            get
            {
                Vector3 p = transform.position;
                float h = orthographicSize;
                float w = h * aspect;
                return new Rect(p.x - w, p.y - h, 2f * w, 2f * h);
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect view = WorldView;
            return new Vector3(view.xMin + position.x / Screen.width * view.width, view.yMin + position.y / Screen.height * view.height, transform.position.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Rect view = WorldView;
            return new Vector3((position.x - view.xMin) / view.width * Screen.width, (position.y - view.yMin) / view.height * Screen.height, position.z - transform.position.z);
        }

        public void Render()
        {
        }
    }
}
