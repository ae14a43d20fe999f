/*
 * Places this camera at cam_pos's x and y, pulled back on z by zPos plus the player's x scale, so
 * a larger player sees more. The scroll wheel changes zPos by 3 per frame of input.
 */
using UnityEngine;

public class Ship_cam : MonoBehaviour {

    public GameObject cam_pos;

    public float speed;
    public GameObject player;
    float zPos = 30;

    GameObject pozicekamery;

    // Use this for initialization
    void Start () {
        pozicekamery = new GameObject();
    }
	
	// Update is called once per frame
	void Update () {
	
        if(Input.GetAxis("Mouse ScrollWheel") > 0) {

            // The limit check uses last frame's camera z. Example: cam_pos z 0, zPos 30, player
            // scale 1 gives z -31, so scrolling up is still allowed.
            if (pozicekamery.transform.position.z < -30)
            {
                zPos -= 3;
            }
        }

        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            if (pozicekamery.transform.position.z > -100)
            {
                zPos += 3;
            }           
        }

        //vyreseni pozice kamera + zmena pozice pres kolecko
        Vector3 poz = cam_pos.transform.position;
        // The player's x scale adds to the pull-back distance.
        poz.z = poz.z - zPos - player.transform.localScale.x;
        pozicekamery.transform.position = poz;

        transform.position = pozicekamery.transform.position;
    }
}
