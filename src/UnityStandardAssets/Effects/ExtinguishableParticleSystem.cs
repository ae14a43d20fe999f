/*
 * Stops new particles in this object and its children when Extinguish is called. Particles already
 * emitted still play out.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExtinguishableParticleSystem : MonoBehaviour
    {
        public float multiplier = 1;

        private ParticleSystem[] m_Systems;


        private void Start()
        {
            m_Systems = GetComponentsInChildren<ParticleSystem>();
        }


        public void Extinguish()
        {
            foreach (ParticleSystem system in m_Systems)
            {
                // The emission module gives access to the system, so setting enabled on this copy
                // changes the system itself.
                ParticleSystem.EmissionModule em = system.emission;
                em.enabled = false;
            }
        }
    }
}
