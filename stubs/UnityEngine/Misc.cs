// Stand-in for the Unity engine: Animation, AudioSource/AudioClip, Camera, ParticleSystem, Rigidbody,
// Material, Shader, Handheld. Nothing is drawn or heard; each component keeps the state that the game sets
// and reads: an Animation's clips (never imported) last 1 s, an AudioSource keeps its clip and whether it
// plays, a Camera projects between world and screen like Unity's, a Rigidbody moves by the forces pushed
// into it.

namespace UnityEngine
{
    /// <summary>Plays clips by name; nothing is drawn, so playing changes nothing.</summary>
    public sealed class Animation : Behaviour
    {
        /// <summary>The clip of that name.</summary>
        public AnimationState this[string name] { get { return new AnimationState(); } }

        /// <summary>Fades to the clip; nothing is drawn here.</summary>
        public void CrossFade(string animation) { }
    }

    public sealed class AnimationState
    {
        /// <summary>Seconds that the clip lasts.</summary>
        public float length { get; } = 1f;
    }

    /// <summary>A sound. Resources.Load gives one named after its file; it lasts 1 s.</summary>
    public sealed class AudioClip : Object
    {
        public float length { get; } = 1f;
    }

    /// <summary>Plays clips; remembers the clip and whether it is playing.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        bool playing;
        double startedAt;   // real seconds
        float playedBefore; // seconds already played before a pause

        bool CanPlay()
        {
            if (enabled && gameObject.activeInHierarchy) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        /// <summary>Plays the clip from its start, or on from where Pause left it.</summary>
        public void Play()
        {
            if (clip == null || !CanPlay()) return;
            startedAt = Time.realtimeSinceStartup - (playing ? 0f : playedBefore);
            playedBefore = 0f;
            playing = true;
        }

        public void Stop()
        {
            playing = false;
            playedBefore = 0f;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            playedBefore = (float)(Time.realtimeSinceStartup - startedAt);
            playing = false;
        }

        /// <summary>True while the clip plays: a looping clip until Stop/Pause, another until its length has passed.</summary>
        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null || !enabled || !gameObject.activeInHierarchy) return false;
                return loop || Time.realtimeSinceStartup - startedAt < clip.length;
            }
        }

        /// <summary>Plays the clip once over whatever plays; nothing is heard here, a disabled source only warns.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            CanPlay();
        }
    }

    /// <summary>Looks along its transform's forward axis; projects between world and screen pixels as Unity does.</summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>Vertical field of view in degrees (perspective).</summary>
        public float fieldOfView = 60f;
        /// <summary>Host setting: orthographic projection (as NGUI's UI camera), half height orthographicSize.</summary>
        public bool orthographic;
        public float orthographicSize = 5f;

        float Aspect { get { return (float)Screen.width / Screen.height; } }

        float HalfHeightAt(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        /// <summary>Screen pixels (origin bottom left); z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeightAt(local.z);
            float nx = h == 0f ? 0f : local.x / (h * Aspect);
            float ny = h == 0f ? 0f : local.y / h;
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
        }

        /// <summary>The world point at screen pixels x, y and distance z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float nx = position.x / Screen.width * 2f - 1f;
            float ny = position.y / Screen.height * 2f - 1f;
            float h = HalfHeightAt(position.z);
            Vector3 local = new Vector3(nx * h * Aspect, ny * h, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    /// <summary>Emits nothing visible; keeps whether it plays.</summary>
    public sealed class ParticleSystem : Component
    {
        bool playing;

        public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    /// <summary>
    /// A body moved by forces: AddForce changes its velocity as one physics step of 0.02 s would (mass 1),
    /// and each frame moves it by velocity * deltaTime. There is no gravity or contact here (no physics world).
    /// </summary>
    public sealed class Rigidbody : Component
    {
        Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity += force * 0.02f;
        }

        internal void Move(float dt)
        {
            if (velocity != Vector3.zero) transform.position += velocity * dt;
        }
    }

    public sealed class Material : Object
    {
    }

    public sealed class Shader : Object
    {
        /// <summary>The highest shader level of detail used; the stand-in draws nothing, so it is only kept.</summary>
        public static int globalMaximumLOD = int.MaxValue;
    }

    public static class Handheld
    {
        /// <summary>Vibrates the phone; there is none here.</summary>
        public static void Vibrate() { }
    }
}
