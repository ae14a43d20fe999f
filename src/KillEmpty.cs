/*
 * Destroys its game object in the first frame it has no children.
 */
using UnityEngine;

public class KillEmpty : MonoBehaviour
{
    void Update()
    {
        if (transform.childCount == 0)
        {
            Destroy(gameObject);
        }
    }
}
