using UnityEngine;

/// <summary>
/// After deadTime in seconds, this object delete. 
/// </summary>
public class EVTAVAN_DeadTime : MonoBehaviour {

    /// Time to destroy
    public float deadTime;
    
    /// Destroy with delay
     void Awake () {
        //destroy after N seconds
        Destroy(gameObject, deadTime);	
	}
	
	/// <summary>
	/// deadTime is read once in Awake, so changing it later has no effect.
	/// </summary>
	void Update () {}
}
