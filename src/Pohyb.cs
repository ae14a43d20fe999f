using UnityEngine;

/// <summary>
/// Moves an enemy left each frame at the wave speed from the Loader's Main plus its own zrychleni.
/// A Uhybny enemy also bounces vertically between the heights of the "start" and "end" objects at
/// the wave speed. Main must be present, or Update has no speed to read.
/// </summary>
public class Pohyb : MonoBehaviour {

    public GameObject gui;
    private Texty txt;
    private Main m;
    private GameObject loader;

	public bool Uhybny;
    public float zrychleni;
    private GameObject spodek;
    private GameObject vrsek;
    private bool nahoru;

    // Use this for initialization
    void Start () {
        spodek = GameObject.Find("start");
        vrsek = GameObject.Find("end");
        loader = GameObject.FindGameObjectWithTag("Loader");
        if (loader)
        {
            m = (Main)loader.GetComponent(typeof(Main));
        }    	
		gui = GameObject.FindGameObjectWithTag("GUI");
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.left * Time.deltaTime * (m.GetRychlost()+zrychleni));
        if (Uhybny) {
            // nahoru only flips at a bound, so the direction holds between them; it starts false,
            // so the first vertical move is down.
            if (transform.position.y <= spodek.transform.position.y) {
                nahoru = true;
            }
            if (transform.position.y >= vrsek.transform.position.y) {
                nahoru = false;
            }
            if (!nahoru) {
                transform.Translate(Vector3.down * Time.deltaTime * m.GetRychlost());
            } else {
                transform.Translate(Vector3.up * Time.deltaTime * m.GetRychlost());

            }
        }
    }
}
