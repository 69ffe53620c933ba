/*
 * On Start, collects every particle system on this object and its children, and Extinguish turns
 * off emission on all of them. Extinguish relies on Start having filled m_Systems.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExtinguishableParticleSystem : MonoBehaviour
    {
        public float multiplier = 1f;

        private ParticleSystem[] m_Systems;

        // Use this for initialization
        void Start()
        {
            m_Systems = GetComponentsInChildren<ParticleSystem>();
        }

        // Called to extinguish fire
        public void Extinguish()
        {
            foreach (ParticleSystem ps in m_Systems)
            {
                // Turning off emission stops new particles, while particles already alive play
                // out.
                var emission = ps.emission;
                emission.enabled = false;
            }
        }
    }
}
