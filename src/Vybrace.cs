using UnityEngine;

public class Vybrace : MonoBehaviour {


    Vector3 pozice;
    public float rozkmit; //vzdalenost pohybu 
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        pozice = transform.position;
        pozice.y += rozkmit;
        transform.position = pozice;
        // Flipping the sign each frame returns the object every second frame, shaking around its
        // start height.
        rozkmit *= -1; // negace 
    }
}
