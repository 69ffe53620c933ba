/*
 * On Start, picks a random clip from extinguishSounds and plays it on this object's AudioSource.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class SmokeParticles : MonoBehaviour
    {
        public AudioClip[] extinguishSounds;


        // Use this for initialization
        void Start()
        {
            // The integer Random.Range excludes its upper bound, so the index stays within the
            // array.
            GetComponent<AudioSource>().clip = extinguishSounds[Random.Range(0, extinguishSounds.Length)];
            GetComponent<AudioSource>().Play();
        }
    }
}
