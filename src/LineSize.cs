using UnityEngine;

public class LineSize : MonoBehaviour {

    TrailRenderer tr;
    // Use this for initialization
    void Start () {
        tr = GetComponent<TrailRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        // Trail start width tracks x scale, so the trail widens as the body grows.
        tr.startWidth = transform.localScale.x;
	}
}
