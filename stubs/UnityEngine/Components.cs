// Stand-in for Unity's renderer, sound, animation, camera, text, terrain and GUI. Nothing is drawn or
// heard: each keeps its state so that a result can be read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads a PNG's width and height.</summary>
        public bool LoadImage(byte[] data)
        {
            // Unity decodes the image into the texture's pixels; this stub only reads width and
            // height from the PNG header, checks no signature, and returns false for data under 24
            // bytes.
            if (data.Length < 24) return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new(), scales = new();

        public Texture mainTexture;
        public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
        public void SetTextureScale(string property, Vector2 scale) => scales[property] = scale;
        public Vector2 GetTextureOffset(string property) => offsets.GetValueOrDefault(property);
        public Vector2 GetTextureScale(string property) => scales.GetValueOrDefault(property, new Vector2(1, 1));
    }

    public class Renderer : Component
    {
        Material own;
        public Material material => own ??= new Material();
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip played, in order.</summary>
        public readonly List<AudioClip> played = new();
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() { played.Add(clip); isPlaying = true; }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public enum PlayMode { StopSameLayer, StopAll }

    public class Animation : Behaviour
    {
        string current;

        public void Play(string animation, PlayMode mode = PlayMode.StopSameLayer) => current = animation;
        /// <summary>
        /// Unity blends over time; here the named clip, whether the component has it or not,
        /// becomes current at once, and IsPlaying is true for it alone.
        /// </summary>
        public void CrossFade(string animation) => current = animation;
        /// <summary>True for the clip last played or faded to.</summary>
        public bool IsPlaying(string animation) => current == animation;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>Whether RenderSettings.fog was on while this camera rendered, last frame.</summary>
        public bool renderedWithFog;

        public static Camera main => Engine.Scene.Where(o => o.tag == "MainCamera")
            .SelectMany(o => o.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
        public static Camera mainCamera => main;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = Screen.height / 2 / (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
            return p.z == 0 ? new Vector3(Screen.width / 2, Screen.height / 2, 0)
                : new Vector3(Screen.width / 2 + p.x / p.z * scale, Screen.height / 2 + p.y / p.z * scale, p.z);
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class TerrainData : Object
    {
        public Vector3 size;
    }

    public class Terrain : Component
    {
        public TerrainData terrainData;
        public static Terrain activeTerrain => Engine.Scene.SelectMany(o => o.components.OfType<Terrain>()).FirstOrDefault();
    }

    public enum ScaleMode { StretchToFill, ScaleToFit }

    public class GUISkin : Object { }

    public class GUIStyle { }

    /// <summary>Records what each OnGUI drew this frame; Button answers the caller's click.</summary>
    public static class GUI
    {
        public record Drawn(string text, Texture texture, Color color);

        /// <summary>What was drawn in the last frame, in order.</summary>
        public static readonly List<Drawn> drawn = new();
        /// <summary>The caller's click for the next frame: the text of the button clicked.</summary>
        public static string click;
        public static Color color = Color.white;
        public static GUISkin skin;

        internal static void Reset() { drawn.Clear(); click = null; color = Color.white; skin = null; }

        public static void Label(Rect position, string text, GUIStyle style = null) => drawn.Add(new(text, null, color));

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0)
            => drawn.Add(new(null, image, color));

        public static bool Button(Rect position, string text)
        {
            drawn.Add(new(text, null, color));
            return click == text;
        }
    }
}
