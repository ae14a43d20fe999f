/*
 * Turns the Rigidbody's collision detection on after 0.5 s, then sets it again every frame. Kolize
 * disables this component on captured bodies, which stops the re-enabling.
 */
using UnityEngine;

public class Spoustec : MonoBehaviour {

    float cas;

    void Start()
    {
        cas = 0.5f;
    }
    
    void Update()
    {
        if (cas >= 0)
        {
            cas -= Time.deltaTime;
        }
        if (cas <= 0)
        {
            this.gameObject.GetComponent<Rigidbody>().detectCollisions = true;
        }
    }
    
}
