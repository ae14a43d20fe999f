using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private Light m_Light;
        private bool m_Burning = true;

        private void Start()
        {
            // A random offset into the noise field keeps several fire lights from flickering in
            // step.
            m_Rnd = Random.value*100;
            m_Light = GetComponent<Light>();
        }


        private void Update()
        {
            if (m_Burning)
            {
                // here we just rely on the perlin noise in order to avoid having to create continually running coroutines.
                // the effect being that the fire light flickers when not extinguished
                m_Light.intensity = 2f*Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1 + Time.time*1f);

                // and also apply a small amount of movement to the light
                float moveBase = Time.time * 2;
                // Each axis samples its own noise offsets, giving roughly -0.5 to 0.5 of wander
                // around one unit above the parent.
                float xMove = (Mathf.PerlinNoise(m_Rnd + moveBase, m_Rnd + 1 + moveBase) - 0.5f) * 1f;
                float yMove = (Mathf.PerlinNoise(m_Rnd + 2 + moveBase, m_Rnd + 3 + moveBase) - 0.5f) * 1f;
                float zMove = (Mathf.PerlinNoise(m_Rnd + 4 + moveBase, m_Rnd + 5 + moveBase) - 0.5f) * 1f;
                transform.localPosition = Vector3.up + new Vector3(xMove,yMove,zMove);
            }
        }


        /// <summary>
        /// Stops both flicker and light; nothing in this class turns it back on.
        /// </summary>
        public void Extinguish()
        {
            m_Burning = false;
            m_Light.enabled = false;
        }
    }
}
