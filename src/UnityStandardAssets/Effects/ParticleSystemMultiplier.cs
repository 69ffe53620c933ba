using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system
        public float multiplier = 1;

        void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
                system.startSize *= multiplier;
                system.startSpeed *= multiplier;
                // Lifetime scales half as much as size, e.g. a multiplier of 3 gives a factor of
                // 2.
                system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
                // Clearing drops particles emitted at the old scale before replaying.
                system.Clear();
                system.Play();
            }
        }
    }
}
