/*
 * Moves this object toward a randomly chosen "NavBod"-tagged point and releases enemy ships in
 * bursts. Naviguj picks a new target when the current one is within 1 unit, or when the object
 * leaves a fixed x/y box. Each burst spawns pocetKeSpawnu ships, one every frekvenceSpawnu
 * seconds. A pause of JakCastoSpawnovat seconds follows, and then the count is refilled from the
 * copy saved in Start.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public float rychlost = 5f;

    GameObject[] navbody;
    Transform CurrentNavBod;
    Vector3 smerPohybu;
    public float frekvenceSpawnu;
    float frekvenceSpawnuPom;
    public float JakCastoSpawnovat;
    float JakCastoSpawnovatPom;
    public int pocetKeSpawnu;
    int pocetKeSpawnuPom;
    public GameObject[] lodicky;
    public float Myrotation;
    int Myrotate;

    // Use this for initialization
    void Start()
    {
        pocetKeSpawnuPom = pocetKeSpawnu;
        navbody = GameObject.FindGameObjectsWithTag("NavBod");
        // This sets CurrentNavBod before Update reads it, so the scene needs at least one NavBod.
        Naviguj();
    }

    void Naviguj()
    {        
        CurrentNavBod = navbody[Random.Range(0, navbody.Length)].transform;
        // The offset is not normalised, so movement speed depends on the distance to the target at
        // the moment it was picked.
        smerPohybu = CurrentNavBod.position - transform.position;
        if (Myrotate == 1){
            Myrotate = 2;
        }else{
            Myrotate = 1;
        }        
    }

    void Spawnuj()
    {
        if(Time.time > frekvenceSpawnuPom) {
            pocetKeSpawnu--;
            frekvenceSpawnuPom = Time.time + frekvenceSpawnu;
            int i = Random.Range(0, lodicky.Length);
            GameObject Uni = Instantiate(lodicky[i], transform.position, transform.rotation);
            Uni.gameObject.tag = "Enemy";
            // Pohyb is added only when the prefab does not already carry one.
            if(!Uni.GetComponent("Pohyb")){
                Uni.AddComponent<Pohyb>();
            }         
        }        
    }

    void Update()
    {
        if(Vector3.Distance(transform.position,CurrentNavBod.position) < 1f){
            Naviguj();
        }
        else if(transform.position.y < 2.5f || transform.position.y > 24.5f || transform.position.x < 2.4f || transform.position.x > 31.8f){
            Naviguj(); 
        }

        // When a burst ends, the pause deadline is set and the counter is refilled, so Spawnuj
        // resumes only after JakCastoSpawnovat seconds.
        if (pocetKeSpawnu == 0)
        {
            JakCastoSpawnovatPom = Time.time + JakCastoSpawnovat;
            pocetKeSpawnu = pocetKeSpawnuPom;
        } 

        if(Time.time > JakCastoSpawnovatPom) {
            Spawnuj();   
        }     
   
        // Translate moves in local space, so any rotation of this object bends the path.
        transform.Translate(smerPohybu * Time.deltaTime * rychlost);
    }
}
