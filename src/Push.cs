using UnityEngine;

public class Push : MonoBehaviour {

    /// <summary>
    /// Each collision plays the source's clip once, then gives the source a random pitch of 0.3 to
    /// 1 and volume of 0.1 to 0.5.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
        GetComponent<AudioSource>().pitch = Random.Range(0.3f, 1);
        GetComponent<AudioSource>().volume = Random.Range(0.1f, 0.5f);
    }
}
