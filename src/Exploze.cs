using UnityEngine;

/// <summary>
/// Holds no behaviour; calling Vybuchni has no effect.
/// </summary>
public class Exploze : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Vybuchni()
    {

    }
}
