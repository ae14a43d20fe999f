/*
 * Handles a projectile hitting something. A normal bullet kills any Interakce target it hits and
 * plays an effect there. It is destroyed unless it is piercing. A rocket explodes once, kills
 * nearby "EnemyPart" objects, throws "Kostka" rigidbodies outward and shakes the camera.
 */
using UnityEngine;
using EZCameraShake;

public class Bullet : MonoBehaviour
{

    //zabiti
    public GameObject exploze;
    GameObject ex;

    public bool prurazna;
    public bool rocket;
    public float rocketRange = 5;

    bool vybouchla;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(true);
        // The blast radius scales with the object's size. A scale of 0.5 gives a radius of 5.
        rocketRange = transform.localScale.x * 10;
    }




    void OnCollisionEnter(Collision collision)
    {
        //destrukce
        if (collision.gameObject.tag == "Destroy")
        {
            // Destroy takes effect at the end of the frame, so the checks below still run for this
            // collision.
            Destroy(gameObject);
        }


        //cil
        GameObject cil = collision.gameObject;
        Interakce inter = cil.GetComponent<Interakce>();

        if (inter != null && (!rocket))
        {
            

            GameObject p = Instantiate(exploze, cil.transform.position, cil.transform.rotation);
            Destroy(p, 0.5f);

            
            inter.Kill(0);

            if (!prurazna)
            {
                Destroy(gameObject);
            }
        }


        //raketa
        if (rocket)
        {
            // This flag makes the rocket explode only once, even if more collisions arrive before
            // it is removed.
            if (!vybouchla)
            {
                RocketExplo(rocketRange);
                ExploWave(rocketRange);
            }
            Destroy(gameObject);
            

        }
    }

    void RocketExplo(float range)
    {
        Collider[] explo = Physics.OverlapSphere(transform.position, range);

        foreach(Collider hit in explo)
        {
            if(hit.tag == "EnemyPart")
            {
                // Every "EnemyPart" collider is expected to carry an Interakce component.
                hit.gameObject.GetComponent<Interakce>().Kill(0);
            }

        }


        CameraShaker.Instance.ShakeOnce(2f, 2f, .5f, .5f);

        vybouchla = true;
    }

    void ExploWave(float range)
    {
        GameObject p = Instantiate(exploze, transform.position, transform.rotation);
        Destroy(p, 5);

        Collider[] hit = Physics.OverlapSphere(transform.position, range);

        

        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].tag == "Kostka")
            {
                float distance = Vector3.Distance(transform.position, hit[i].transform.position);
                Vector3 dirr = hit[i].transform.position - transform.position;
                float force = range - distance;

                // dirr is not normalised, so speed grows with distance times the remaining range.
                // With range 5 and a cube 3 away, force is 2 and speed is 3*2*2=12.
                hit[i].gameObject.GetComponent<Rigidbody>().velocity = dirr * force * 2;
            }

        }



    }
}
