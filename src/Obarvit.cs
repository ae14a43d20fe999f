/*
 * Gives every descendant, depth first, the material mat and sets both lives and fullLives of its
 * Interakce to lives; each descendant needs a Renderer and an Interakce.
 */
using UnityEngine;

public class Obarvit : MonoBehaviour {

    public Material mat;
    public int lives = 1;

    // Use this for initialization
    void Start()
    {
        GetDeti(transform);
    }

    void GetDeti(Transform parent)
    {
        foreach (Transform dite in parent.transform)
        {
            if (dite != null)
            {
                dite.GetComponent<Renderer>().material = mat;
                dite.GetComponent<Interakce>().lives = lives;
                dite.GetComponent<Interakce>().fullLives = lives;
                GetDeti(dite.transform);
            }
        }
    }
}
