/*
 * Plays one sound, picked at random from extinguishSounds, on this object's AudioSource when it
 * starts.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class SmokeParticles : MonoBehaviour
    {

        public AudioClip[] extinguishSounds;
        


        private void Start()
        {
            

            // The integer Random.Range leaves out its upper bound, so any index can be picked.
            GetComponent<AudioSource>().clip = extinguishSounds[Random.Range(0, extinguishSounds.Length)];
            GetComponent<AudioSource>().Play();
        }

       

        
    }
}
