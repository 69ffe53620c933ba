// Stand-in for Unity's engine (Unity is not here): audio, animation, lights, particles, physics and
// the UI texts and images, with only the members the project calls. What a player would see or
// hear is printed as one line.
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip;
            Debug.Log(name + " plays " + (clip ? clip.name : "nothing"));
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log(name + " stops");
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log(name + " sounds " + clip.name); }
    }

    public class Animator : Behaviour
    {
        // The state last played.
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
            Debug.Log(name + " plays " + stateName);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    // No particles are simulated: the settings are kept and Play is told.
    public class ParticleSystem : Component
    {
        public float startSize = 1f, startSpeed = 5f, startLifetime = 5f;
        internal bool emitting = true;

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }

        public void Clear() { }
        public void Play() { Debug.Log(name + " particles play"); }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }
    }

    public static class Physics
    {
        // Colliders on active objects whose position lies within the radius.
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return GameObject.Active().OfType<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }
    }

    public class Collider : Component
    {
        // The Rigidbody on this object or the nearest parent.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>()) return t.GetComponent<Rigidbody>();
                return null;
            }
        }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        // Pushes away from the point lowered by upwardsModifier, at full force at the point and
        // none at the radius; an impulse changes the velocity by force over mass.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            float falloff = 1 - Vector3.Distance(transform.position, explosionPosition) / explosionRadius;
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            if (falloff > 0) velocity += (transform.position - from).normalized * (explosionForce * falloff / mass);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string shown;
        public Color color;

        public string text
        {
            get { return shown; }
            set { shown = value; Debug.Log(name + ": " + value); }
        }
    }

    public class Image : MonoBehaviour
    {
        Sprite shown;
        public float fillAmount = 1f;

        public Sprite sprite
        {
            get { return shown; }
            set { shown = value; Debug.Log(name + " shows " + (value ? value.name : "nothing")); }
        }
    }
}
