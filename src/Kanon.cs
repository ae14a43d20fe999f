/*
 * Keeps a target object under the mouse on the z = 0 plane and turns every gun toward it, but only
 * while the point is right of x = -11.27 and above y = 0.
 */
using UnityEngine;

public class Kanon : MonoBehaviour {

	public GameObject target;
	public GameObject[] Guns;
	private Camera mainCamera;

	private Vector3 mousepos;

	// Use this for initialization
	void Start () {
		mainCamera = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		mousepos = Input.mousePosition;
		// This z is the distance in front of the camera at which ScreenToWorldPoint projects the
		// cursor.
		mousepos.z = 24.0f;
		Vector3 v3 = mainCamera.ScreenToWorldPoint(mousepos);
		v3.z = 0;
        if (v3.x > -11.27f && v3.y > 0f) {
            target.transform.position = v3;
            for (int x = 0; x<Guns.Length; x++) {
                Guns[x].transform.LookAt(target.transform.position);
            }
        }
    }
}
