/*
 * Trigger zone that destroys everything entering except "Destroy"-tagged objects; "Kostka" bodies
 * are deactivated instead of destroyed.
 */
using UnityEngine;

public class ClearOdpad : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if(other.tag != "Destroy" && other.tag != "Kostka")
            Destroy(other.gameObject);
        if (other.tag == "Kostka")
            other.gameObject.SetActive(false);
    }
}
