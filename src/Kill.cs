/*
 * Acts as the parent of an enemy's parts and awards its price cena once the parts are gone.
 * ShowScore floats an animated copy of the "bodytext" object showing the price, adds cena to the
 * Texty score, plays clip 0, removes the text after one second and destroys this object. Update,
 * once play time passes 5 seconds, checks each frame and scores an object left with no children.
 */
using UnityEngine;

public class Kill : MonoBehaviour {

	public int live;
	public int hit;
	public int cena;
	public GameObject guiS;
	public GameObject BodyText;
    private bool kiled = false;
    private Vector3 posledniPozice;
    
    public float lastCheck;
    private float checkDeath = 5;

	private Texty txt;
    private string retezec = "ahoj";

    // Use this for initialization
    void Start () {
		guiS = GameObject.FindGameObjectWithTag("GUI");
		if (guiS) {
			txt = (Texty)guiS.GetComponent(typeof(Texty));
		}
		BodyText = GameObject.FindGameObjectWithTag("bodytext");
	}

    public void ShowScore () {
        // Interakce calls this before its own deferred Destroy, so a count of 1 means the caller
        // is the last part; with 2 or more nothing happens.
        live = transform.childCount;
        if (transform.childCount > 1)
        {
            return;
        }
        posledniPozice = transform.position;
        GameObject text = Object.Instantiate(BodyText, posledniPozice, transform.rotation);
        Animation animation = text.GetComponent<Animation>();
        animation.Play();
        text.GetComponent<TextMesh>().text = cena.ToString();
        kiled = true;
        txt.setBody(txt.getBody() + cena);
        AudioPlayer audioP = (AudioPlayer)GameObject.FindGameObjectWithTag("AudioManager").GetComponent(typeof(AudioPlayer));
        audioP.PlayCurrentClip(0);
        Destroy(text, 1);
		Destroy(gameObject);
    }
    void Update()
    {
        // checkDeath stays 5, so after the first 5 seconds this check runs every frame; lastCheck
        // is written but not read here.
        if (Time.time > checkDeath ) {
            if (transform.childCount == 0)
            {
                ShowScore();
                Destroy(gameObject);
            }

            lastCheck = Time.time + checkDeath;
        }
    }
}
