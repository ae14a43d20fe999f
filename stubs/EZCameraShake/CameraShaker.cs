// Replacement for the missing part of the EZCameraShake asset (CameraShaker, CameraShakeInstance),
// written from the game's callers: live shakes move the camera off its rest position.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;
        public Vector3 PositionInfluence = new Vector3(0.15f, 0.15f, 0.15f);
        readonly List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();
        Vector3 offset;

        void Awake()
        {
            Instance = this;
        }

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime) =>
            Begin(new CameraShakeInstance(magnitude, roughness) { fadeOutTime = fadeOutTime }, fadeInTime);

        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime) =>
            Begin(new CameraShakeInstance(magnitude, roughness) { sustain = true }, fadeInTime);

        CameraShakeInstance Begin(CameraShakeInstance shake, float fadeInTime)
        {
            shake.StartFadeIn(fadeInTime);
            shakes.Add(shake);
            return shake;
        }

        /// <summary>
        /// Moves the camera only; EZCameraShake's own CameraShaker also turns it by each shake's
        /// rotation influence.
        /// </summary>
        void Update()
        {
            Vector3 sum = Vector3.zero;
            foreach (CameraShakeInstance shake in shakes.ToArray())
            {
                sum += CameraUtilities.MultiplyVectors(shake.UpdateShake(), PositionInfluence);
                if (shake.Inactive && (!shake.sustain || shake.DeleteOnInactive)) shakes.Remove(shake);
            }
            // Only the shake's own offset is replaced, so other movers of the camera keep their change.
            transform.localPosition += sum - offset;
            offset = sum;
        }
    }

    public class CameraShakeInstance
    {
        public float Magnitude, Roughness;
        public float ScaleMagnitude = 1;
        public bool DeleteOnInactive = true;
        internal bool sustain;
        internal float fadeOutTime;
        float fade, fadeSpeed, tick = Random.Range(-100f, 100f);

        public CameraShakeInstance(float magnitude, float roughness)
        {
            Magnitude = magnitude;
            Roughness = roughness;
        }

        internal bool Inactive => fade <= 0 && fadeSpeed <= 0;

        public void StartFadeIn(float seconds)
        {
            if (seconds <= 0) { fade = 1; fadeSpeed = 0; }
            else fadeSpeed = 1 / seconds;
        }

        public void StartFadeOut(float seconds)
        {
            if (seconds <= 0) { fade = 0; fadeSpeed = 0; }
            else fadeSpeed = -1 / seconds;
        }

        internal Vector3 UpdateShake()
        {
            fade = Mathf.Clamp01(fade + fadeSpeed * Time.deltaTime);
            if ((fade == 1 && fadeSpeed > 0) || (fade == 0 && fadeSpeed < 0)) fadeSpeed = 0;
            // A one-shot shake starts fading out once it has faded in.
            if (!sustain && fade == 1 && fadeSpeed == 0) StartFadeOut(fadeOutTime);
            tick += Time.deltaTime * Roughness;
            var noise = new Vector3(Mathf.PerlinNoise(tick, 0) - 0.5f, Mathf.PerlinNoise(0, tick) - 0.5f, Mathf.PerlinNoise(tick, tick) - 0.5f);
            return noise * Magnitude * fade * ScaleMagnitude;
        }
    }
}
