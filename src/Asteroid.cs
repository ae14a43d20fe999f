/*
 * Sets the pitch of each looping AudioSource on this object from its x scale at start, and again
 * whenever Kolize calls updatePith after growth.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour {

	void Start () {
        updatePith();
	}

    public void updatePith()
    {
        AudioSource[] list = gameObject.GetComponents<AudioSource>();
        foreach(AudioSource source in list)
        {
            // Only looping sources are retuned; one-shot sounds keep their pitch.
            if (source.loop)
            {
                // Bigger bodies sound lower: x scale 20 gives pitch 0.8.
                float zmena = this.transform.localScale.x * 0.01f;
                source.pitch = 1 - zmena;
            }
        }
    }
}
