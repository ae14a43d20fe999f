using UnityEngine;

/// <summary>
/// Rolls the player's Rigidbody while an arrow key is held: right spins it about -z and moves it
/// right at 5 units per second, left does the mirror. Velocities are set, not added, and Rigidbody
/// clamps the spin to its maxAngularVelocity.
/// </summary>
public class PlayerPohyb : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	void PohybHrace () {
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			Vlevo();
		}
		// With both keys held, Vpravo runs last and wins.
		if (Input.GetKey(KeyCode.RightArrow))
		{
			Vpravo();
		}
	}
		
    // Update is called once per frame
    void Update () {
		PohybHrace();
	}

    public float force = 5000.0f;

    public void Vpravo() {
        gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.back * force;
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.right * 5;           
    }
    public void Vlevo() {
        gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.forward * force;
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.left * 5;
    }
}
