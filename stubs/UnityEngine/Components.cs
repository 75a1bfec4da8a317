// Stand-in for Unity 4: Camera, Animation, AudioSource, ParticleSystem and Renderer, plainly.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static Camera main_;
        public static Camera main
        {
            get
            {
                if (main_ == null || !main_.enabled || !main_.gameObject.activeInHierarchy || main_.tag != "MainCamera")
                {
                    main_ = null;
                    foreach (GameObject go in Scene.Active())
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled && go.tag == "MainCamera") { main_ = c; break; }
                    }
                }
                return main_;
            }
            internal set { main_ = value; }
        }
        public float fieldOfView = 60;
        public Rect rect = new Rect(0, 0, 1, 1);

        float Focal { get { return Screen.height * 0.5f / (float) Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        /// <summary>
        /// Uses the whole Screen size and ignores rect, unlike Unity, where the camera's viewport
        /// rect sets the screen area; ScreenPointToRay does the same.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (Math.Abs(l.z) < 1e-6f) l.z = 1e-6f;
            return new Vector3(Screen.width * 0.5f + l.x / l.z * Focal, Screen.height * 0.5f + l.y / l.z * Focal, l.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 d = new Vector3(s.x - Screen.width * 0.5f, s.y - Screen.height * 0.5f, Focal);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1, normalizedTime, length = 1;
    }

    public class Animation : Behaviour
    {
        [NonSerialized] Dictionary<string, AnimationState> states;
        public string playing;
        /// <summary>
        /// An unknown name gets a new state here, unlike Unity, which gives null for a clip the
        /// Animation lacks; CrossFade also ignores fadeLength.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                if (states == null) states = new Dictionary<string, AnimationState>();
                AnimationState s;
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public void CrossFade(string name, float fadeLength) { if (playing != name) this[name].normalizedTime = 0; playing = name; }
        public void CrossFade(string name) { CrossFade(name, 0.3f); }
        public bool IsPlaying(string name) { return playing == name; }
        // The playing clip advances with the frames.
        internal void Advance() { if (enabled && playing != null) { AnimationState s = this[playing]; s.normalizedTime += Time.deltaTime * s.speed / s.length; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;
        public readonly List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, which clears it when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; if (clip != null) played.Add(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        public float startRotation, startSpeed = 5, startSize = 1, startLifetime = 5, emissionRate = 10;
        public bool enableEmission = true, isPlaying;
        public int emitted;
        public readonly List<Vector3> emittedAt = new List<Vector3>();
        public void Play() { isPlaying = true; }
        public void Emit(int count) { emitted += count; for (int i = 0; i < count; i++) emittedAt.Add(transform.position); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
}
