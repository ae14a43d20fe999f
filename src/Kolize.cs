/*
 * Handles a body's collisions. Each one can flash a light, emit particles, scatter debris, and
 * make this body grow when it hits a smaller one. With molekula set, a smaller, not-yet-captured
 * body is parented here, made a kinematic trigger and silenced, and has its field, orbit and
 * emission turned off. Its srazka flag is then set, which Asteroid_generator and Obihej read to
 * stop counting or attracting it. With heat set, every collision also raises a shared termo_reakce
 * heat value.
 */
using UnityEngine;
using System.Collections.Generic;

public class Kolize : MonoBehaviour {

    public AudioClip crash;

    public bool asteroid = true;
    public bool molekula, elektron, proton;
    public GameObject pole;
    public GameObject svetlo;   
    public GameObject myEmiter;
    public List<ParticleSystem> MyEmiters = new List<ParticleSystem>();

    public GameObject player, odpad;
    GameObject srazeny;

    public int citlivost;
    public bool heat;
    /// <summary>
    /// Flash timer; a qualifying hit sets it to 0.1 s.
    /// </summary>
    float cas;
    /// <summary>
    /// Marks this body as captured. Only another body's OnCollisionEnter sets it.
    /// </summary>
    public bool srazka;

    bool blik;
    bool konec;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (svetlo != null)
        {
            Casovac();
        }
	}

    /// <summary>
    /// Keeps the light at intensity 3 while cas is non-negative. At exactly 0 the first branch
    /// drives cas negative and the second branch sets the intensity to 0.
    /// </summary>
    void Casovac()
    {
        if (cas >= 0)
        {
            cas -= Time.deltaTime;
            svetlo.GetComponent<Light>().intensity = 3;
        }
        if (cas <= 0)
        {
            svetlo.GetComponent<Light>().intensity = 0;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // The first contact point is used both for placing debris and for snapping a captured
        // body.
        var contact = col.contacts[0];

        if (heat == true)
        {
            // Needs an object named "Heat" that carries termo_reakce.
            GameObject g = GameObject.Find("Heat");
            termo_reakce reakce = (termo_reakce)g.GetComponent(typeof(termo_reakce));
            reakce.heat = reakce.heat + 1f;
            // Clearing kontrola stops Ship.Update from reading player input on this object.
            if(gameObject.name.Contains("ship"))
            {
                Ship ship = (Ship)gameObject.GetComponent(typeof(Ship));
                ship.kontrola = false;
            }
        }

        // Only hits faster than citlivost against "Kostka" bodies get past here; other contacts
        // stop after the heat step.
        if (col.relativeVelocity.magnitude > citlivost && col.gameObject.tag == "Kostka")
        {
            cas = 0.1f;
            ParticleSystem emiter = (ParticleSystem)myEmiter.GetComponent(typeof(ParticleSystem));
            // Emits 90 particles from myEmiter's system on every qualifying hit.
            emiter.Emit(90);

            // Debris appears when this body is smaller than the other but larger than a fifth of
            // the player. Example: player 1, this 0.5, other 0.8 spawns five pieces.
            if(transform.localScale.x < col.transform.localScale.x && transform.localScale.x > player.transform.localScale.x/5 && asteroid == true)
            {
                for(int i = 0;i<5; i++)
                {
                    GameObject odpad1 = Instantiate(odpad);
                    Vector3 pos_odp = contact.point;
                    pos_odp.z = 0;
                    odpad1.SetActive(true);
                    odpad1.transform.position = pos_odp;
                    // Each piece gets a quarter of this body's scale, has collisions off, and gets
                    // a random impulse of up to ±900 on x and y.
                    odpad1.transform.localScale = this.transform.localScale / 4;
                    odpad1.GetComponent<Rigidbody>().detectCollisions = false;
                    odpad1.GetComponent<Rigidbody>().AddForce(Random.Range(-900, 900), Random.Range(-900, 900), 0);         
                }
            }

            

            // Growth adds 10% of the other body's scale per axis, so 1.0 hitting 0.5 becomes 1.05.
            // Disabling the other body's BoxCollider is what makes asteroid_deleter destroy it.
            if (transform.localScale.x > col.transform.localScale.x && asteroid == true)
            {
                Vector3 Size = this.transform.localScale;
                Size.x += col.transform.localScale.x * 0.1f;
                Size.y += col.transform.localScale.y * 0.1f;
                Size.z += col.transform.localScale.z * 0.1f;
                this.transform.localScale = Size;
                srazeny = col.gameObject;
                col.gameObject.GetComponent<BoxCollider>().enabled = false;
            }

            Kolize kolizeDruheho = (Kolize)col.gameObject.GetComponent(typeof(Kolize));
            // The srazka check on the other body makes capture happen only once per body.
            if (this.transform.localScale.x > col.transform.localScale.x && molekula == true && kolizeDruheho.srazka == false)
            {
                // Capture adds 30% per axis, so 1.0 absorbing 0.5 becomes 1.15.
                Vector3 Size = this.transform.localScale;
                Size.x += col.transform.localScale.x * 0.3f;
                Size.y += col.transform.localScale.y * 0.3f;
                Size.z += col.transform.localScale.z * 0.3f;
                this.transform.localScale = Size;
                
                srazeny = col.gameObject;
                col.gameObject.transform.position = contact.point;
                // Parenting makes the captured body move with this one. Making it a kinematic
                // trigger with detection off stops it from pushing or reacting any further.
                col.transform.parent = gameObject.transform;
                col.collider.isTrigger = true;
                col.rigidbody.isKinematic = true;
                col.gameObject.GetComponent<Rigidbody>().detectCollisions = false;
                gameObject.GetComponent<AudioSource>().Play();

                AudioSource[] list = col.gameObject.GetComponents<AudioSource>();
                foreach(AudioSource source in list)
                {
                    // Only looping sources are stopped, so one-shot sounds play to the end.
                    if (source.loop)
                    {
                        source.Stop();
                    }
                }

                kolizeDruheho.srazka = true; //objekt je sražen

                kolizeDruheho.pole.SetActive(false);//vypnuti gravitacniho pole

                // The captured body must carry Obihej and a ParticleSystem; Spoustec is optional
                // and is checked for null below.
                Obihej obihani = (Obihej)col.gameObject.GetComponent(typeof(Obihej));
                obihani.enabled = false;//vypnutí obíhání

                ParticleSystem castice = (ParticleSystem)col.gameObject.GetComponent(typeof(ParticleSystem));
                castice.enableEmission = false;//vypnutí emisí části

                Spoustec spoustec = (Spoustec)col.gameObject.GetComponent(typeof(Spoustec));//vypnutí detektoru sražek
                // Lowers the pitch of this body's looping sounds to match its new size. This object
                // needs an Asteroid component.
                gameObject.GetComponent<Asteroid>().updatePith();
                if (spoustec != null)
                { 
                    spoustec.enabled = false;
                }
            }        
        }
    }
}
