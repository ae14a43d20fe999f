/*
 * Per-asteroid behaviour. Start sets a random tilt and a random push, and can randomise the speed
 * limits. Update hides the gravity field once the collider has become a trigger, which Kolize does
 * on capture. It destroys the asteroid when its BoxCollider is off or, for clones, when it is
 * beyond 100 × lod's x scale, and tells Asteroid_generator in both cases. Velocity is clamped to
 * maxSpeed.
 */
using UnityEngine;

public class asteroid_deleter : MonoBehaviour {
    public float dalka;
    GameObject[] objekty;
    public float rotace_pom;
    public GameObject GravPole;
    public GameObject lod;

    public float maxVzdalenost;
    GameObject pom;

    public float maxSpeed;
    public bool nahodne;
    public float rychlost;
    Quaternion rotace;
    // Use this for initialization
    void Start () {
        if(nahodne == true)
        {
            // With int bounds the upper value is excluded, so maxSpeed is 6–19 and rychlost is
            // 100–799.
            maxSpeed = Random.Range(6,20);
            rychlost = Random.Range(100, 800);
        }
        // An int from 0 to 199 divided by 10 gives a tilt of 0–19.9 degrees about z.
        rotace = Quaternion.Euler(0, 0, Random.Range(0, 200) / 10f);
        GetComponent<Rigidbody>().AddForce(Random.Range(-rychlost, rychlost), Random.Range(-rychlost, rychlost), Random.Range(-rychlost, rychlost));
        gameObject.transform.localRotation = rotace;
        // This stores the quaternion's z component, not an angle.
        rotace_pom = transform.localRotation.z;        
    }

    void NajdiNejvetsi()
    {
        objekty = GameObject.FindGameObjectsWithTag("Kostka");
        for(int i = 0; i < objekty.Length - 1; i++)
        {
            if(objekty[i].transform.localScale.x > objekty[i+1].transform.localScale.x)
            {
                pom = objekty[i];
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        
        // Example: lod scale 0.5 gives a removal distance of 50 units.
        maxVzdalenost = lod.transform.localScale.x * 100;

        //pokud je asteroid trigger(svítí kolem), vypni gravitační pole
        if (GetComponent<Collider>().isTrigger == true)
        { 
            GravPole.SetActive(false);
        }

        //pokud jsme se srazili, znič asteroid
        if(GetComponent<BoxCollider>().enabled == false)
        {
            // Destroy takes effect at the end of the frame, so DeleteAsteroid still receives a
            // valid reference.
            Destroy(gameObject);
            lod.GetComponent<Asteroid_generator>().DeleteAsteroid(gameObject);
        }
        //nastav omezení rychlosti
        if (GetComponent<Rigidbody>().velocity.magnitude > maxSpeed)
        {
            GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
        }
        float dist = Vector3.Distance(transform.position, lod.transform.position);
        dalka = dist;
        // Unity adds "Clone" to instantiated names, so only spawned copies are removed by
        // distance; the template objects stay.
        if (name.Contains("Clone")){
            // pokud jsme moc daleko, znič asteroid  
            if (dist > maxVzdalenost && lod != null)
            {
                Destroy(gameObject);
                lod.GetComponent<Asteroid_generator>().DeleteAsteroid(gameObject);
            }
        }
    }
}
