/*
 * Player ship controller. While kontrola is true, Update steers with the arrow keys and, while the
 * left mouse button is held, toward the cursor placed 30 units in front of the main camera. Speed
 * scales with x scale and velocity is clamped to maxSpeed. Kolize clears kontrola on heat
 * collisions, which stops all input. The object deactivates itself once its collider is disabled.
 */
using UnityEngine;

public class Ship : MonoBehaviour {

    public float speed = 5.0f;
    public float maxSpeed = 20f;

    public bool kontrola = true;

    GameObject pomo;
    GameObject sledovaci;


    // Use this for initialization
    void Start () {
        // Helper objects are created once here and reused for every cursor position.
        pomo = new GameObject();
        sledovaci = new GameObject();
    }

    public void MouseControll()
    {
        if (Input.GetMouseButton(0))
        {
            var cam = Camera.main;
            var pos = Input.mousePosition;
            pos.z = 30.0f; // distance from the camera

            pomo.transform.position = cam.ScreenToWorldPoint(pos);
            sledovaci.transform.position = pomo.transform.position;
            // dir points from the cursor to the ship, so multiplying by -speed pulls the ship
            // toward the cursor, harder when it is farther away.
            var dir = transform.position - sledovaci.transform.position;

            this.GetComponent<Rigidbody>().AddForce(dir * (-speed) * Time.deltaTime);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // There are no braces, so only the mouse call is guarded by this check.
        if(kontrola)
        MouseControll();
	
        //vypne sebe kdyz ztratime kolizi, tehdy endgame
        if(this.gameObject.GetComponent<Collider>().enabled == false){
            this.gameObject.SetActive(false);
        }        

        if(kontrola){
            //nastaveni rychlosti dle sily
            speed = transform.localScale.x * 350;

            //nastavení limitní rychlosti
            if(GetComponent<Rigidbody>().velocity.magnitude > maxSpeed){
                // The clamp keeps the direction and cuts the magnitude to maxSpeed.
                GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
            }

            //Vstup z klavesnice
            if (Input.GetKey(KeyCode.UpArrow))
            { 
                this.GetComponent<Rigidbody>().AddForce(Vector3.up * speed * Time.deltaTime);
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                this.GetComponent<Rigidbody>().AddForce(Vector3.down * speed * Time.deltaTime);
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                this.GetComponent<Rigidbody>().AddForce(Vector3.left * speed * Time.deltaTime);
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                this.GetComponent<Rigidbody>().AddForce(Vector3.right * speed * Time.deltaTime);
            }
        }
	}

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 200, 20), "Speed " + GetComponent<Rigidbody>().velocity.magnitude);
        GUI.Label(new Rect(10, 50, 200, 20), "Size " + transform.localScale.x);
    }

    /// <summary>
    /// Property wrapper around the public kontrola field.
    /// </summary>
    public bool Kontrola
    {
        get
        {
            return kontrola;
        }

        set
        {
            kontrola = value;
        }
    }
}
