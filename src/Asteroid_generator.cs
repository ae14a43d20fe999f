/*
 * Spawns asteroid copies around this object on a repeating countdown and keeps a list of
 * "Kostka"-tagged bodies that have not been captured. Each Update ticks the timer, rebuilds the
 * list from each body's Kolize.srazka flag, and only then tries to spawn, so the maxPocet cap is
 * checked against this frame's count. asteroid_deleter calls DeleteAsteroid when it destroys a
 * body. How large spawned bodies are and how far away they appear both scale with this object's
 * localScale.x.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Asteroid_generator : MonoBehaviour {

    /// <summary>
    /// Countdown in seconds. It is reset to doba after every spawn attempt, including attempts that
    /// spawn nothing.
    /// </summary>
    float cas;
    public GameObject asteriod, asteriod1;    
    public float doba;
    public int maxPocet;
    public float maxRozloha;
    public float maxVelikost;
    public float minVelikost;

    public ArrayList asteroids = new ArrayList();
    private ArrayList asteroidsexample = new ArrayList();

    // Use this for initialization
    void Start () {
        cas = doba;
        // Index 0 and 1 are the two prefabs chosen from at spawn time, so Start must run before
        // any spawn.
        asteroidsexample.Add(asteriod);
        asteroidsexample.Add(asteriod1);
    }

    void OnGUI() {
        GUI.Label(new Rect(10, 30, 200, 20), "Object count" + asteroids.Count);
    }

    public void DeleteAsteroid(GameObject obj) {
        asteroids.Remove(obj);
    }
	
	// Update is called once per frame
	void Update () {
        
        if (cas > 0)
        {
            cas -= Time.deltaTime;
        }

        GameObject[] gb = GameObject.FindGameObjectsWithTag("Kostka");
        foreach(GameObject g1 in gb){
            if (!g1.GetComponent<Kolize>().srazka && !asteroids.Contains(g1))
            {
                asteroids.Add(g1);
            }
            else if (g1.GetComponent<Kolize>().srazka && asteroids.Contains(g1))
            {
                asteroids.Remove(g1);
            } 
        }
             

        //vygeneruj new asteroid
        if(cas <= 0.1f && asteroids.Count < maxPocet)
        {    
            // The spawn point is offset by up to ±maxRozloha on x and y from this object, and z is
            // forced to 0 so bodies stay on the play plane.
            float x = Random.Range(-maxRozloha, maxRozloha);
            Vector3 umisteni = transform.position;
            umisteni.x += x;

            float y = Random.Range(-maxRozloha, maxRozloha);
            umisteni.y += y;
            umisteni.z = 0;

            float dist = Vector3.Distance(transform.position, umisteni);
            // Points within 50 units of the generator are skipped, but the timer still resets, so
            // that tick spawns nothing.
            if(dist > 50)
            {
                // Random.Range with int bounds excludes the upper bound, so the index is 0 or 1.
                GameObject vzor = (GameObject)asteroidsexample[Random.Range(0, 2)];
                GameObject new_object = Instantiate(vzor); //vytvoření nového asteroidu
                new_object.SetActive(true);//povoli jeho aktivitu

                //výpočet velikostí asteroidu
                Vector3 Scale;
                maxVelikost = transform.localScale.x * 200;
                minVelikost = transform.localScale.x * 3;
                // Example: with localScale.x 1 the size falls in [3, 200), which after the
                // division by 100 is a uniform scale between 0.03 and 2.
                float rnd = Random.Range(minVelikost, maxVelikost);

                //nastavení velikostí a umístění
                Scale.x = rnd/100;
                Scale.y = rnd/100;
                Scale.z = rnd/100;

                //přiblíeny nebo oddálení vzhledem k velikosti hráče
                maxRozloha = transform.localScale.x * 100;

                new_object.transform.localScale = Scale;
                new_object.transform.position = umisteni;                
                new_object.GetComponent<Rigidbody>().AddForce(Vector3.up * 50 * Time.deltaTime);
            }
            cas = doba;
        }
    }
}
