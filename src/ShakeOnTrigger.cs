/*
 * Keeps one camera shake that fades in while the Player is inside this trigger and fades out after
 * the Player leaves.
 */
using UnityEngine;
using EZCameraShake;

public class ShakeOnTrigger : MonoBehaviour
{
    private CameraShakeInstance _shakeInstance;

    private void Start()
    {
        _shakeInstance = CameraShaker.Instance.StartShake(2f, 15f, 2f);
        // The shake is silenced at once and kept after it goes quiet, so the trigger can fade it
        // back in later.
        _shakeInstance.StartFadeOut(0f);
        _shakeInstance.DeleteOnInactive = false;
    }

    private void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Player"))
            _shakeInstance.StartFadeIn(1);
    }

    private void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("Player"))
            _shakeInstance.StartFadeOut(3);
    }
}
