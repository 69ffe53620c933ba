/*
 * Flickers a light's intensity and jitters its local position around one unit above its parent
 * using Perlin noise. Extinguish stops both and turns the light off.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private bool m_Burning = true;

        private Light m_Light;

        // Use this for initialization
        void Start()
        {
            // A random offset from 0 to 100 keeps several fire lights from flickering in sync.
            m_Rnd = Random.value * 100;
            m_Light = GetComponent<Light>();
        }

        void Update()
        {
            if (m_Burning)
            {
                // Perlin noise is roughly 0 to 1, so intensity ranges roughly from 0 to 2.
                m_Light.intensity = 2 * Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time * 1f);

                // also move the light position for 3d noise
                float rndA = (Mathf.PerlinNoise(m_Rnd + Time.time * 2, (m_Rnd + 1) + Time.time * 2) - 0.5f);
                float rndB = (Mathf.PerlinNoise((m_Rnd + 2) + Time.time * 2, (m_Rnd + 3) + Time.time * 2) - 0.5f);
                float rndC = (Mathf.PerlinNoise((m_Rnd + 4) + Time.time * 2, (m_Rnd + 5) + Time.time * 2) - 0.5f);

                // Each axis is offset by about -0.5 to 0.5 around (0, 1, 0).
                transform.localPosition = Vector3.up + new Vector3(rndA, rndB, rndC) * 1.0f;
            }
        }

        public void Extinguish()
        {
            // Clearing the flag halts Update's changes, so the light stays where it last was.
            m_Burning = false;
            m_Light.enabled = false;
        }
    }
}
