// Stand-in for the Unity engine (not Unity's code): the components, the drawing and the UI and
// pointer types that the game's scripts call. Nothing is rendered.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>Within radius times the world scale of the object's world position.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            return Vector2.Distance(transform.position, point) < radius * transform.lossyScale.x;
        }
    }

    /// <summary>Moved by its velocity under gravity at each frame's end.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Renderer : Component
    {
        public Material material = new Material(null);
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color;

        public Material(Shader shader) { }

        public bool SetPass(int pass) { return true; }
    }

    /// <summary>Draws nothing; it keeps the colour of the quad drawn in the last frame, for the host.</summary>
    public static class GL
    {
        public const int QUADS = 7;
        public static Color? quadColor;
        static Color color;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void Color(Color c) { color = c; }
        public static void Vertex3(float x, float y, float z) { }
        public static void End() { quadColor = color; }
    }

    public class AudioSource : Behaviour
    {
        public void Play() { Console.WriteLine("sound " + gameObject.name); }
    }

    public class Sprite : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
