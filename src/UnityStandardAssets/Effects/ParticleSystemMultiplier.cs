using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        // a simple script to scale the size, speed and lifetime of a particle system
        public float multiplier = 1;


        private void Start()
        {
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
                
                ParticleSystem.MainModule ma = system.main;

                ma.startSizeMultiplier *= multiplier;
                ma.startSpeedMultiplier *= multiplier;
                // Lifetime is scaled by the multiplier moved halfway towards 1: 3 gives 2, and 0.5 gives 0.75.
                ma.startLifetimeMultiplier *= Mathf.Lerp(multiplier, 1, 0.5f);
                // Clear and replay so every particle starts with the new multipliers.
                system.Clear();
                system.Play();
            }
        }
    }
}
