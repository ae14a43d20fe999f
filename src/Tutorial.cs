/*
 * Shows each of three tutorial panels once, freezes time when a panel appears, and saves a flag in
 * Main so the panel is not shown again; the second panel waits for getBody above 200 and the third
 * for vlna above 1.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public GameObject Tuto1;
    public GameObject Tuto2;
    public GameObject Tuto3;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	Main me = (Main)GetComponent(typeof(Main));
            if (me.LoadInt("tuto1") == 0)
            {
                Tuto1.SetActive(true);
                me.save("tuto1",1);
                Time.timeScale = 0;
            }
            if ((me.txt.getBody() > 200) && (me.LoadInt("tuto2") == 0))
            {
                Time.timeScale = 0;
                Tuto2.SetActive(true);
                me.save("tuto2", 1);
            }
            if ((me.vlna > 1) && (me.LoadInt("tuto3") == 0))
            {
                Time.timeScale = 0;
                Tuto3.SetActive(true);
                me.save("tuto3", 1);
            }
	}
}
