using UnityEngine;
using EZCameraShake;

public class ShakeByDistance : MonoBehaviour
{
    public GameObject Player;
    public float Distance = 10f;

    private CameraShakeInstance _shakeInstance;

    private void Start()
    {
        // There is no fade-in, so only ScaleMagnitude sets the strength; distance 5 with Distance
        // 10 gives half.
        _shakeInstance = CameraShaker.Instance.StartShake(2f, 14f, 0);
    }

    private void Update()
    {
        var distance = Vector3.Distance(Player.transform.position, transform.position);

        // Scale our shake between 0 and 1. That way, the closer we are to the origin the stronger the shake.
        _shakeInstance.ScaleMagnitude = 1 - Mathf.Clamp01(distance / Distance);
    }
}
