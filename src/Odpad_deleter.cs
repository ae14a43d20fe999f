using UnityEngine;

public class Odpad_deleter : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (name.Contains("Clone"))
        {
            // Only clones are scheduled; the integer range gives a delay of 1 or 2 seconds.
            Destroy(gameObject, Random.Range(1, 3));
        }
        
	}
}
