using UnityEngine;
using EZCameraShake;

public class ShakeOnKeyPress : MonoBehaviour
{
    public float Magnitude = 2;
    public float Roughness = 10;
    public float FadeOutTime = 5;

    void Update()
    {
        // Every time we press left shift, the camera will shake once
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            // Zero fade-in starts at full magnitude, then the shake fades over FadeOutTime
            // seconds.
            CameraShaker.Instance.ShakeOnce(Magnitude, Roughness, 0, FadeOutTime);
        }
    }
}
