// Stand-in for Unity's rendering, animation, physics and audio components: blank named sprites,
// colours kept for the host to show, colliders that can be switched, and an Animator whose clips
// are what the host tells it (the controllers and clips themselves are engine assets).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public Material[] materials;
    }

    public class Collider2D : Behaviour { }

    public class PolygonCollider2D : Collider2D { }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.WriteLine("sound: " + clip.name);
    }

    // Clips: what a clip does, by "parameter=value" when a parameter takes that value, by a state's
    // name when it is played, and by "" when the object appears. It is carried out a frame later.
    public class Animator : Behaviour
    {
        public Dictionary<string, Action<GameObject>> Clips = new Dictionary<string, Action<GameObject>>();
        private Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => Set(name, value);
        public void SetInteger(string name, int value) => Set(name, value);
        public void Play(string stateName) => Clip(stateName);

        private void Set(string name, object value)
        {
            if (parameters.TryGetValue(name, out object old) && old.Equals(value))
                return;
            parameters[name] = value;
            Clip(name + "=" + value);
        }

        private void Clip(string key)
        {
            if (Clips.TryGetValue(key, out Action<GameObject> clip))
                Engine.Later(gameObject, clip);
        }

        internal override void Wake() => Clip("");

        internal override Component Clone()
        {
            Animator copy = (Animator)base.Clone();
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }
}
