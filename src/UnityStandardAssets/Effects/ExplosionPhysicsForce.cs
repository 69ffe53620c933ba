/*
 * Waits one frame after spawning, then pushes each rigidbody within 10 × multiplier units of this
 * object with an impulse explosion force. The multiplier is read from ParticleSystemMultiplier on
 * the same object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4.0f;

        // Use this for initialization
        System.Collections.IEnumerator Start()
        {
            // wait one frame because some explosions instantiate debris which should then
            // be pushed by physics force
            yield return null;

            float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;
            float r = 10 * multiplier;
            var colliders = Physics.OverlapSphere(transform.position, r);
            List<Rigidbody> rigidbodies = new List<Rigidbody>();
            // A rigidbody with several colliders would otherwise be collected, and pushed, once
            // per collider.
            foreach (Collider c in colliders)
            {
                if (c.attachedRigidbody != null && !rigidbodies.Contains(c.attachedRigidbody))
                {
                    rigidbodies.Add(c.attachedRigidbody);
                }
            }
            foreach (Rigidbody rb in rigidbodies)
            {
                // With multiplier 2, the radius is 20, the force is 8 and the upward modifier is
                // 2.
                rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1.0f * multiplier, ForceMode.Impulse);
            }
        }
    }
}
