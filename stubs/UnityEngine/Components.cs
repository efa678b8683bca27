// Stand-in for Unity: renderers, sprites, text, sound, 2D colliders and bodies, and the
// immediate-mode GUI. Nothing is drawn or heard: Host.Picture shows sprites and texts as text,
// and sounds and device calls are noted as a line on the console.
using System;

namespace UnityEngine
{
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Texture : Object { public Texture(string name) { this.name = name; } }
    public class Font : Object { public Font(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; }
        /// <summary>
        /// Only the color is blended here; Unity's Material.Lerp also blends the materials' float
        /// properties.
        /// </summary>
        public void Lerp(Material start, Material end, float t) { color = Color.Lerp(start.color, end.color, t); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material mat;
        bool ownMaterial;

        /// <summary>As in Unity, reading the material gives this renderer its own copy.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial) { mat = mat == null ? new Material("Default") : new Material(mat); ownMaterial = true; }
                return mat;
            }
            set { mat = value; ownMaterial = false; }
        }

        internal override Component CloneComponent() { var c = (Renderer)base.CloneComponent(); c.ownMaterial = false; return c; }
    }

    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// Centered on the position with the raw size, ignoring scale and offset, whereas Unity
        /// gives the collider's world-space box.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class Rigidbody2D : Component { public Vector2 velocity; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { Note("sound: " + (clip != null ? clip.name : "(no clip)")); }
        internal static void Note(string line) { Host.played.Add(line); Console.WriteLine("[" + line + "]"); }
    }

    public static class AudioListener
    {
        static float vol = 1f;
        public static float volume { get { return vol; } set { vol = value; AudioSource.Note("volume " + value.ToString("0.0")); } }
        internal static void Reset() { vol = 1f; }
    }

    public static class Handheld
    {
        public static void Vibrate() { AudioSource.Note("vibrate"); }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        public static GUISkin skin;
        public static Color contentColor = Color.white;

        public static void DrawTexture(Rect position, Texture image) { }
        public static void Label(Rect position, string text) { Host.guiLabels.Add(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Host.guiLabels.Add(text); }

        /// <summary>Takes the text typed this frame (Backspace removes a character).</summary>
        public static string TextField(Rect position, string text, int maxLength)
        {
            text = text ?? "";
            if (Input.GetKeyDown(KeyCode.Backspace) && text.Length > 0) text = text.Substring(0, text.Length - 1);
            text += Input.typed;
            Input.typed = "";
            if (text.Length > maxLength) text = text.Substring(0, maxLength);
            Host.guiLabels.Add("[" + text + "]");
            return text;
        }
    }
}
