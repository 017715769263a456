// Stand-in for Unity's rendering, animation and sound components (Animator, AudioSource, Canvas, CanvasGroup,
// Camera, Renderer, SpriteRenderer, ParticleSystem) and assets (Sprite, Texture, Material, AnimationClip, AudioClip):
// each holds the state the game sets and reads; nothing is drawn, animated or heard, but a clip that a state or a trigger
// plays raises its events and shows or hides the objects it animates.
using System.Collections.Generic;

namespace UnityEngine {
    public class RuntimeAnimatorController : Object {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public class AnimationClip : Object {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        // The objects (paths from the animator's) whose active state the clip animates, and the state it gives each.
        internal Dictionary<string, bool> m_Shows = new Dictionary<string, bool>();
    }

    public enum AnimatorControllerParameterType { Trigger = 9 }

    public class AnimatorControllerParameter {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public class AnimationEvent {
        public string functionName { get; set; }
    }

    public class AudioClip : Object {
        public float length { get; set; }
    }

    public class Material : Object { }

    public class Texture : Object {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    // A blank sprite (a placeholder for the art) is a 100x100 blank texture.
    public class Sprite : Object {
        public Texture2D texture { get; private set; } = new Texture2D(100, 100);
        public Rect rect { get; private set; } = new Rect(0f, 0f, 100f, 100f);
        public Vector2 pivot { get; private set; } = new Vector2(0.5f, 0.5f);
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
            if (rect.x < 0f || rect.y < 0f || rect.xMax > texture.width || rect.yMax > texture.height)
                throw new System.ArgumentException("Could not create sprite: the rect is outside the texture.");
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public sealed class Animator : Behaviour {
        readonly Dictionary<string, bool> m_Triggers = new Dictionary<string, bool>();
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>The state last played, for tests.</summary>
        public string playing { get; private set; }

        public void Play(string stateName) { Play(stateName, 0, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { playing = stateName; Run(stateName); }
        // The state a trigger leads to plays its clip (named like the trigger).
        public void SetTrigger(string name) {
            m_Triggers[name] = true;
            Run(name);
        }
        // A state's clip (named like it) shows and hides the objects it animates, and its events reach the object's scripts.
        void Run(string clipName) {
            foreach (AnimationClip clip in runtimeAnimatorController?.animationClips ?? new AnimationClip[0])
                if (clip.name == clipName) {
                    foreach (KeyValuePair<string, bool> shown in clip.m_Shows) transform.Find(shown.Key).gameObject.SetActive(shown.Value);
                    foreach (AnimationEvent e in clip.events) gameObject.SendMessage(e.functionName);
                }
        }
        // Each clip's trigger (named like the clip) is a parameter of the controller.
        public AnimatorControllerParameter[] parameters => System.Array.ConvertAll(runtimeAnimatorController?.animationClips ?? new AnimationClip[0],
            clip => new AnimatorControllerParameter { name = clip.name, type = AnimatorControllerParameterType.Trigger });
        public void ResetTrigger(string name) { m_Triggers[name] = false; }
        public bool GetBool(string name) { bool v; return m_Triggers.TryGetValue(name, out v) && v; }
    }

    public sealed class AudioSource : Behaviour {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { isPlaying = false; }
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public sealed class Canvas : Behaviour {
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public RenderMode renderMode { get; set; }
    }

    public sealed class CanvasGroup : Behaviour {
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Camera : Behaviour {
        public bool orthographic { get; set; } = true;
    }

    public class Renderer : Component {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer {
        public Sprite sprite { get; set; }
    }

    public sealed class ParticleSystemRenderer : Renderer { }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component {
        bool m_Loop, m_EmissionEnabled = true;
        float m_Duration = 5f, m_SimulationSpeed = 1f, m_StartLifetime = 5f;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct MainModule {
            readonly ParticleSystem m_System;
            internal MainModule(ParticleSystem system) { m_System = system; }
            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
            public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
            public float simulationSpeed { get { return m_System.m_SimulationSpeed; } set { m_System.m_SimulationSpeed = value; } }
            public float startLifetimeMultiplier { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
        }

        public struct EmissionModule {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
        }
    }
}
