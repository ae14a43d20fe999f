/*
 * Gives one impulse explosion push to the rigidbodies near this object, one frame after it
 * appears. The radius, force and upward lift all scale with the multiplier from
 * ParticleSystemMultiplier.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4.0f;

        private IEnumerator Start()
        {
            // Wait one frame before applying the force
            yield return null;

            float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;
            // With multiplier 2, the radius is 20, the force is 8 and the upward modifier is 2.
            float r = 10 * multiplier;
            Collider[] cols = Physics.OverlapSphere(transform.position, r);
            var rigidbodies = new List<Rigidbody>();
            foreach (Collider col in cols)
            {
                // Several colliders can share one rigidbody. Listing each rigidbody once keeps any
                // body from being pushed more than once.
                if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
                {
                    rigidbodies.Add(col.attachedRigidbody);
                }
            }
            foreach (Rigidbody rb in rigidbodies)
            {
                rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1 * multiplier, ForceMode.Impulse);
            }
        }
    }
}
