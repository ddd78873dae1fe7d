// Stand-in for Unity's Camera, Light, audio, particles and mesh components: they hold their state
// and AudioSource prints what it plays, since no renderer or sound device is here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public float range = 10;
    }

    /// <summary>A named blank placeholder: no sound data is shipped.</summary>
    public class AudioClip : Object
    {
        /// <summary>Host: makes the placeholder.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public int priority = 128;
        public bool loop;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>Host: every clip this source has played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            Played(clip);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Played(clip);

        void Played(AudioClip c)
        {
            played.Add(c);
            Console.WriteLine($"[audio] {gameObject.name}: {c?.name}");
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Color[] colors;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }
}
