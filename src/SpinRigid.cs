using UnityEngine;

public class SpinRigid : MonoBehaviour {

	public float force;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
			// Velocity is overwritten every frame, so physics forces cannot change the drift or
			// spin.
			gameObject.GetComponent<Rigidbody> ().angularVelocity = Vector3.forward * force;
			gameObject.GetComponent<Rigidbody> ().velocity = Vector3.left * 5;
	}
}
