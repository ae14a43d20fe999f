using UnityEngine;

/// <summary>
/// Holds Parrent and Child references; Start and Update are empty.
/// </summary>
public class ShipItegrity : MonoBehaviour {
    public GameObject Parrent;
    public GameObject Child;

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}
}
