/*
 * Static helpers for camera-shake math: per-axis angle smoothing of Euler rotations and
 * component-wise vector multiplication, with no shared state.
 */
using UnityEngine;

namespace EZCameraShake
{
    public class CameraUtilities
    {
        public static Vector3 SmoothDampEuler(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            Vector3 result = new Vector3();

            // SmoothDampAngle takes the shorter way around, so 350 to 10 degrees moves 20 degrees,
            // not 340; each velocity component is updated through ref for the next call.
            result.x = Mathf.SmoothDampAngle(current.x, target.x, ref velocity.x, smoothTime);
            result.y = Mathf.SmoothDampAngle(current.y, target.y, ref velocity.y, smoothTime);
            result.z = Mathf.SmoothDampAngle(current.z, target.z, ref velocity.z, smoothTime);

            return result;
        }

        public static Vector3 MultiplyVectors(Vector3 v, Vector3 w)
        {
            v.x *= w.x;
            v.y *= w.y;
            v.z *= w.z;

            return v;
        }
    }
}
