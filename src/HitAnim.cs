/*
 * Shows the integer hodnota on this object's UI Text, which Update refreshes each frame, and Ukaz
 * spawns short-lived visible copies of it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitAnim : MonoBehaviour {
    private Text bodyanim;
    public int hodnota;
    public GameObject platno;

    void Start () {
        bodyanim = gameObject.GetComponent<Text>();
        
    }

    void Update () {
        bodyanim.text = "" + hodnota;
    }

    public void Ukaz() {
        // The whole game object is cloned, so the copy carries this script and its current
        // hodnota; it is enabled, parented under platno, placed here and destroyed after 0.41
        // seconds.
        GameObject vizitka = Object.Instantiate(gameObject);
        Text text = vizitka.GetComponent<Text>();
        text.enabled = true;
        vizitka.transform.SetParent(platno.transform);
        vizitka.transform.position = transform.position;
        Object.Destroy(vizitka, 0.41f);
    }

    public int Hodnota
    {
        get { return hodnota; }
        set { hodnota = value; }
    }
}
