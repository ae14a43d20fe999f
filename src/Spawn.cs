/*
 * Spawns a random enemy from Main's current list each time a countdown runs out. Start caches the
 * spawn point and reads the first interval and enemy list from Main. Update subtracts frame time
 * and, unless pozemni is set, calls MySpawn, which refreshes the list, places the clone and
 * restarts the countdown from Main.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    
    GameObject[] lodicky;

    public GameObject startPos;
    public GameObject start;
    public GameObject end;

    public bool pohyblive;
    public bool pozemni;
    public GameObject pozemniLodicka;

    public float TimeBetweenWaves = 10f;
    Vector3 poziceSpawnu;
    Random rnd;
    Random rndPos;
    public float CurrFrekvence;
    public bool upDown;

    private Main m;
    private GameObject loader;
    void Start()
    {
        poziceSpawnu = startPos.transform.position;

        loader = GameObject.FindGameObjectWithTag("Loader");
        m = (Main) loader.GetComponent(typeof(Main));

        CurrFrekvence = m.GetFrekvence();
        lodicky = m.GetEnemy();

    }

    void SpawnPozition2()
    {
        // Random.Range with ints excludes the upper bound, so the height is a whole number from 3
        // to 17.
        poziceSpawnu.y = Random.Range(3, 18);
        startPos.transform.position = poziceSpawnu;
    }

    /// <summary>
    /// Moves the spawn point up and down at 10 units per second, reversing at the end and start
    /// heights.
    /// </summary>
    void SpawnPozition()
    {


        if (startPos.transform.position.y >= end.transform.position.y)
        {
            upDown = true;
        }
        if (startPos.transform.position.y <= start.transform.position.y)
        {
            upDown = false;
        }


        if (upDown)
        {
            startPos.transform.Translate(Vector3.down * Time.deltaTime * 10);
        }
        if (!upDown)
        {
            startPos.transform.Translate(Vector3.up * Time.deltaTime * 10);
        }


    }

    void MySpawn()
    {
        lodicky = m.GetEnemy();

        if (pohyblive)
        {
            SpawnPozition2();
        }
        // With no enemy list the countdown is not reset, so a spawn is tried again every frame.
        if (lodicky != null)
        {
            int randomInt = Random.Range(0, lodicky.Length);

            //kód vkládání lodičky
            GameObject newBoat = Instantiate(lodicky[randomInt], startPos.transform.position, startPos.transform.rotation);

            newBoat.gameObject.tag = "Enemy";
            // Adds Pohyb only when the prefab lacks it, so an instance never carries two.
            if (!newBoat.GetComponent("Pohyb"))
            {
                newBoat.AddComponent<Pohyb>();
            }
            CurrFrekvence = m.GetFrekvence();
        }
    }

    void Update()
    {
        CurrFrekvence = CurrFrekvence - Time.deltaTime;

        if ((CurrFrekvence <= 0f) && !pozemni)
        {
            MySpawn();
        
        }


    }

   
}
