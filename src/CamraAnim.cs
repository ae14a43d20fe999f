/*
 * Pans the camera sideways while the mouse is within 200 pixels of the left or right screen edge.
 * It moves at 2.5 units per second, between x=3 and x=12. Each pan is limited to 2 seconds.
 */
using UnityEngine;

public class CamraAnim : MonoBehaviour
{

    public Camera cam;
    /// <summary>
    /// This is the pan budget in seconds. It refills to 2 when the cursor is back in the middle
    /// band or the camera reaches a limit.
    /// </summary>
    float cas = 2;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.mousePosition.x > Screen.width - 200 && cas >0)
        {
            if (cam.transform.position.x < 12)
            {
                cam.transform.Translate(Vector3.right * Time.deltaTime * 2.5f);
                cas -= Time.deltaTime;
            }
            else
            {
                cas = 2;
            }
        }
        else if (Input.mousePosition.x >= 200 && Input.mousePosition.x <= Screen.width - 200)
        {
            cas = 2;
        }

        if (Input.mousePosition.x < 200 && cas > 0)
        {
            if (cam.transform.position.x > 3)
            {

                cam.transform.Translate(Vector3.left * Time.deltaTime * 2.5f);
                cas -= Time.deltaTime;
            }
            else
            {
                cas = 2;
            }
        }
        else if (Input.mousePosition.x >= 200 && Input.mousePosition.x <= Screen.width - 200)
        {
            cas = 2;
        }
    }
}
