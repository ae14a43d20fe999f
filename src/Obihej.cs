/*
 * Each frame, pushes this Rigidbody toward, or away from, nearby "Kostka" bodies. GetNearest keeps
 * atraktors to the uncaptured bodies within 20 times this body's x scale. Update then applies a
 * force per attractor, scaled by that body's size and its gravity value. Bodies that share
 * odpudit_id repel each other when Povolit_odpuzovani is on. Mass follows x scale, and Attract is
 * a separate helper for 2D bodies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Obihej : MonoBehaviour {

    public Vector3 gravityUp;
    public Vector3 localUp;

    public float gravity;
    public float pritazliva_sila;
    public float ovlivnujici_vzdalenost = 10;
    public int odpudit_id;
    public bool Povolit_odpuzovani;
    public bool ovlivnit;
    public GameObject atraktor;
    public bool ovlivniJeho;
    Rigidbody rg;
    /// <summary>
    /// Kept between frames; GetNearest adds and removes entries rather than rebuilding the list.
    /// </summary>
    public ArrayList atraktors = new ArrayList();
    

    // Use this for initialization
    void Start () {        
        rg = GetComponent<Rigidbody>();
    }

    void Update () {
        GetNearest(); //najdi nejblizsi objekty
        // Mass is set from scale before any force is applied this frame.
        rg.mass = transform.localScale.x; //nastav kolik bude mit objekt hmotnosti

        //cyklus pro všechny objekty, které se nacházejí v dosahu
        foreach (GameObject g in atraktors){
            // Destroyed objects compare equal to null under Unity's overloaded ==, so they are
            // skipped.
            if (g != null)
            {
                //kod k obíhání cyklu
                float dist = Vector3.Distance(transform.position, g.transform.position);
                Vector3 direction = g.transform.position - gameObject.transform.position;
                gravityUp = direction;

                //nastavení odpuzování a přitahování --pohyb
                Obihej obihejDruheho = (Obihej)g.GetComponent(typeof(Obihej));
                // The force uses the other body's gravity, not this body's.
                float sila = obihejDruheho.gravity;
                if (odpudit_id == obihejDruheho.odpudit_id && Povolit_odpuzovani == true)
                {
                    sila *= -1f;
                }
                // The resulting force magnitude is gravity·scale²·0.5/dist, because direction has
                // length dist. Example: gravity 1, scale 2, dist 4 gives sila 0.5 and a force of
                // 0.5.
                sila = (sila * (g.transform.localScale.x) / dist);
                // The force is added every Update, so the total push depends on frame rate.
                GetComponent<Rigidbody>().AddForce(direction * ((g.transform.localScale.x) * 0.5f) / dist * sila);
                Debug.DrawRay(transform.position, direction * ((g.transform.localScale.x) * 0.5f) / dist * sila, Color.yellow);
            }
        }
    }

    //funkce pro najití nejbluzšího objektu
    void GetNearest()
    {
        // Holds the attractor count from before this refresh, that is, last frame's count.
        pritazliva_sila = atraktors.Count;
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Kostka");
        foreach(GameObject go in gos) {
            //pokud jsou v dosahu zatáhni je do arraylist
            float dist = Vector3.Distance(transform.position, go.transform.position);
            Kolize temp = go.gameObject.GetComponent<Kolize>();
            // Range is 20 × x scale, so a body of scale 1 attracts within 20 units. Every tagged
            // object must carry Kolize.
            if (transform.localScale.x * 20 > dist && go != gameObject && temp.srazka == false)
            {
                if(atraktors.Contains(go) == false) { 
                atraktors.Add(go);
                }
            }
            else
            {                
                // ArrayList.Remove does nothing when the item is absent.
                atraktors.Remove(go);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
       //canged to Update
    }

    void OnTriggerStay(Collider other)
    {
        //canged to Update
    }

    void OnTriggerExit(Collider other)
    {
    }

    /// <summary>
    /// Pushes body toward this object with gravity and turns its up axis to face this object. The
    /// body needs a Rigidbody2D. Slerp clamps t to 1, so at 50 fps or lower the turn happens at
    /// once.
    /// </summary>
    public void Attract(Transform body)
    {
        gravityUp = (body.position - transform.position).normalized;
        localUp = body.up;
        body.GetComponent<Rigidbody2D>().AddForce(gravityUp * gravity);
        Quaternion targetRotation = Quaternion.FromToRotation(localUp, gravityUp) * body.rotation;
        body.rotation = Quaternion.Slerp(body.rotation, targetRotation, 50 * Time.deltaTime);
    }
}
