// Stand-in of Unity's asset and scene types (text, textures, materials, sprites, sounds, camera, canvas).
// No rendering and no sound output: what is played is logged. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public Rect grabbedRect { get; private set; }
        /// <summary>
        /// Only records the source rectangle and copies no pixels, unlike Unity, which reads pixels
        /// from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { grabbedRect = source; }
        public void Apply() { }
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active { get; set; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
        public void SetTextureOffset(string propertyName, Vector2 value) { }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public static readonly List<string> played = new List<string>();
        /// <summary>
        /// No sound plays here: the clip's name is recorded and logged, unlike Unity.
        /// </summary>
        public void Play() { played.Add(clip?.name); Debug.Log("[sound] " + clip?.name); }
        public void PlayOneShot(AudioClip clip) { played.Add(clip?.name); }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    public class CircleCollider2D : Behaviour
    {
        public float radius;
        public Vector2 offset;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public List<Sprite> sprites = new List<Sprite>();
        public Sprite GetSprite(string name) => sprites.FirstOrDefault(s => s.name == name);
    }
}
