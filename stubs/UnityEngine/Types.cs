// Stand-in for the Unity engine, which can't run here: the maths, audio, animation and texture
// types that the game's scripts call. It is not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Min(Math.Max(value, min), max);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From min up to max, max excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) => Engine.log.Add("sound " + clip.name);
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, (float length, string endEvent)> clips = new Dictionary<string, (float, string)>();

        /// <summary>The scene's clip for a trigger: its length, and the method its end event calls on this object.</summary>
        public void AddClip(string trigger, float length, string endEvent) => clips[trigger] = (length, endEvent);

        public void SetTrigger(string name)
        {
            Engine.log.Add("triggered " + name);
            if (clips.TryGetValue(name, out var clip))
                Engine.After(this, clip.length, clip.endEvent);
        }
    }

    public struct WebCamDevice
    {
    }

    public class WebCamTexture : Texture
    {
        static WebCamDevice[] chosen;

        /// <summary>The machine's cameras (/dev/video*), unless a list was set.</summary>
        public static WebCamDevice[] devices
        {
            get => chosen ?? Directory.GetFiles("/dev", "video*").Select(_ => new WebCamDevice()).ToArray();
            set => chosen = value;
        }

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
