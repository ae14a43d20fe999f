/*
 * Fires a player gun each frame while the left mouse button is held, in one of two modes: Kulomet
 * spawns physical bullet clones from each active barrel, and KulometRay casts a piercing beam per
 * barrel that kills what it hits. Start restores the gun's saved upgrades from Main under keys
 * prefixed with NameOfGun, then activates one to three barrels to match pocetStrel. Each shot
 * spends from the shared magazine count unless EndlessMagazine is set, and the GUI counter is
 * refreshed after each spend. Update shows the outOffAmmo object once the count reaches zero.
 */
using UnityEngine;

public class Shot : MonoBehaviour
{
    public bool KulometRay; //když je dráha střely rychlá tak se to nevidí takže to tady začnu rovnou dělat po paprskách y.)
    public GameObject target;                                   // The enemy's target.
    public GameObject bullet;
    public GameObject podvozek;
    // debagovací promení žebych nemusel furt hledat bod střelby...
    public GameObject GunFire;
    public GameObject jiskry;
    public GameObject Kanon;
    public GameObject Kanon2;
    public GameObject Kanon3;


    public bool Kulomet = true;
    public string NameOfGun = "Kanon";
    public int PriceOfGun = 100;

    public int pocetStrel = 1;
    public float bulletScale = 0.1f;
    public int magazine = 100;

    public float VelikostKrok = 0.1f;
    public float FrekvenceKrok = 0.02f;

    public int CenaZaMagazine = 100;
    public int CenaZaFrekvenci = 20;
    public int CenaZaVelikost = 20;
    public int CenaZaPocet = 20;

    public int NasobekCenyFrekvence = 1;
    public int NasobekCenyVelikosti = 1;
    public int NasobekCenyPoctu = 1;

    private bool pauseShot; //pozastavení střelby
    public bool koupeno;
    /// <summary>
    /// Used as the raycast length and as the distance at which the beam is drawn when it does not
    /// stop on a hit.
    /// </summary>
    public float range = 200f;                      // The distance the gun can fire.

    /// <summary>
    /// Seconds between shots; ray mode adds up to 0.1 s of random jitter per barrel.
    /// </summary>
    public float frekvence_stelby;
    private float nextFire;                             // The time after which the gun is able to fire again.
    /// <summary>
    /// Separate fire times for Kanon2 and Kanon3 in ray mode, so each barrel keeps its own cadence
    /// and jitter.
    /// </summary>
    private float nextFire2; 
    private float nextFire3;
    public bool EndlessMagazine;
    public GameObject outOffAmmo;

    public float maxFrekvence;
    public float maxvelikost;

    public string vylepseni1;
    public string vylepseni2;
    public string vylepseni3;

    public bool equiped;

    private GameObject gui;
    private Camera mainCamera;
    private Main m;
    /// <summary>
    /// Layer mask for the Shootable layer, filled in Start; the beam only hits colliders on that
    /// layer.
    /// </summary>
    int shootableMask; 
    

    void Start()
    {
        shootableMask = LayerMask.GetMask("Shootable");
      
        GameObject loader = GameObject.FindGameObjectWithTag("Loader");
        m = loader.GetComponent<Main>();

        mainCamera = Camera.main;

        // A stored value of zero counts as no saved upgrade, so the inspector default stays; the
        // three loads below follow the same rule.
        if (m.LoadInt(NameOfGun + "pocetstrel") != 0)
        {
            pocetStrel = m.LoadInt(NameOfGun + "pocetstrel");
        }

        if (m.LoadFloat(NameOfGun + "Bullet") != 0)
        {
            bulletScale = m.LoadFloat(NameOfGun + "Bullet");
        }
        if (m.LoadFloat(NameOfGun + "Frekvence") != 0)
        {
            frekvence_stelby = m.LoadFloat(NameOfGun + "Frekvence");
        }
        if (m.LoadInt(NameOfGun + "Magazine") != 0)
        {
            magazine = m.LoadInt(NameOfGun + "Magazine");
        }
        Debug.Log("Zjišťuji zda je koupen " + NameOfGun);
        // Only a stored 1 marks the gun as bought; any other value leaves koupeno as it was set in
        // the inspector.
        if (m.LoadInt(NameOfGun + "koupeno") == 1)
        {
            koupeno = true;
            Debug.Log( NameOfGun + " Koupeno = " + koupeno);
        }

        // Runs after pocetStrel is loaded so the active barrels match the saved count.
        CheckNumOfGuns();
      
    }

    /// <summary>
    /// Fires one physical bullet from the given barrel. With a finite magazine a round is spent
    /// first, and nothing spawns once the count is zero; otherwise the barrel animation plays and a
    /// scaled clone is launched, then destroyed after 3 seconds.
    /// </summary>
    void MakeClone(GameObject currKanon)
    {


        if (!EndlessMagazine)
        {
            if (magazine > 0)
            {
                magazine = magazine - 1;
                Texty txt = GameObject.FindGameObjectWithTag("GUI").GetComponent<Texty>();
                txt.RefresMagazine();
            }
            else
            {
                return;
            }
        }


        Vector3 pos = currKanon.transform.position;
        currKanon.GetComponent<Animation>().Play();
        GameObject clone = Instantiate(bullet, pos, currKanon.transform.rotation);
        Vector3 bulletscale = new Vector3(bulletScale, bulletScale, bulletScale);
        clone.transform.localScale = bulletscale;
        clone.GetComponent<Rigidbody>().isKinematic = false;//nevidim velký rozdíl ale je to nutné
        clone.GetComponent<Collider>().isTrigger = false; //nevidim velký rozdíl ale je to nutné

        // Velocity follows the barrel's forward axis at a fixed 40 units per second, not the
        // direction to target.
        clone.GetComponent<Rigidbody>().velocity = clone.transform.forward * 40f;

        clone.GetComponent<Collider>().enabled = true;
        Destroy(clone, 3);
    }

    void DisableEfects()
    {

        LineRenderer laserLine = Kanon.GetComponent<LineRenderer>();
        LineRenderer laserLine2 = Kanon2.GetComponent<LineRenderer>();
        LineRenderer laserLine3 = Kanon3.GetComponent<LineRenderer>();

        // Hides each barrel's beam shortly before that barrel may fire again. With
        // frekvence_stelby 0.3 and a shot at 1.0 s, nextFire lies between 1.3 and 1.4, so the line
        // disappears once time passes 1.22 to 1.32. GunFire is shared, so clearing any one barrel
        // hides the muzzle flash for all of them.
        if (KulometRay && Time.time > nextFire - 0.08f && laserLine.enabled)
        {
            laserLine.enabled = false;
            GunFire.SetActive(false);
        }
        if (KulometRay && Time.time > nextFire2 - 0.08f && laserLine2.enabled)
        {
            laserLine2.enabled = false;
            GunFire.SetActive(false);
        }
        if (KulometRay && Time.time > nextFire3 - 0.08f && laserLine3.enabled)
        {
            laserLine3.enabled = false;
            GunFire.SetActive(false);
        }

    } 


    /// <summary>
    /// Fires one beam from the given barrel if the button is held and the barrel's fire time has
    /// passed, and returns the barrel's new fire time for the caller to store; when no shot
    /// happens, the passed-in time comes back unchanged.
    /// </summary>
    float KulometRayShot(GameObject KanonPos, float nextFireLocal)
    {

     

        if (Input.GetMouseButton(0) && KulometRay && Time.time > nextFireLocal)
        {

            // Set the fire time to the current time plus the interval between shots.
            

            LineRenderer laserLine = KanonPos.GetComponent<LineRenderer>();
            Ray laser;

            laser = new Ray();
            

            if (!EndlessMagazine)
            {
                if (magazine > 0)
                {
                    PlayShotAudio(1);
                    magazine = magazine - 1;
              
                    Texty txt = GameObject.FindGameObjectWithTag("GUI").GetComponent<Texty>();
                    txt.RefresMagazine();
                }
                else
                {
                    // An empty magazine returns 0, so the stored fire time is already past and the
                    // check runs again next frame.
                    return 0;
                }
            }

            GunFire.transform.position = KanonPos.transform.position;
            GunFire.SetActive(true);

            // The random extra of up to 0.1 s desynchronises barrels that share the same interval.
            nextFireLocal = Time.time + frekvence_stelby + UnityEngine.Random.Range(0f, 0.1f);

            laserLine.enabled = true;
            laserLine.SetPosition(0, KanonPos.transform.position);

            laser.origin = KanonPos.transform.position;
            // Ray normalises its direction, so multiplying by range does not change the cast, and
            // the line end below still lands range units away.
            laser.direction = KanonPos.transform.forward * range;

            

            // Bullet scale sets how many enemies a beam pierces: scale 0.25 gives 2.5, truncated
            // to 2 hits. Scale below 0.1 still pierces one.
            float pomBullet = bulletScale * 10;
            int velikostStrely = Mathf.Max(1, (int)pomBullet);

            RaycastHit[] hits;
            // Collects every Shootable collider along the beam up to range.
            hits = Physics.RaycastAll(laser, range, shootableMask);

            // Fewer hits than the pierce count means the beam passes through everything, so it is
            // drawn at full length.
            if (hits.Length < velikostStrely)
            {
                laserLine.SetPosition(1, laser.origin + (laser.direction * range));
             }

            if (hits.Length > 0)
			{
                
            	// Each hit up to the pierce limit gets sparks for half a second and is killed if
            	// it carries Interakce; when the loop reaches the limit, the beam is cut at that
            	// hit. With a pierce count of 2 and three hits, the first two are processed and
            	// the line ends at the second.
            	for (int i = 0; i < hits.Length; i++) 
				{
					Interakce inter = hits[i].collider.GetComponent<Interakce>();
	       			if (inter != null)
	    			{
                   	   GameObject jisk = Instantiate(jiskry, hits[i].transform.position,  
                                                                 hits[i].transform.rotation);
                       Destroy(jisk, 0.5f);
		       		   inter.Kill(0);  
		    		}   
                     if (i + 1 == velikostStrely)
                     {
                     	laserLine.SetPosition (1, hits[i].point);
                     	break;
                     }
				}
			}
			else
			{
				 laserLine.SetPosition(1, laser.origin + (laser.direction * range));
			}
            return nextFireLocal;
        }

        return nextFireLocal;
    }

    /// <summary>
    /// Activates barrels to match pocetStrel; any count other than 1, 2 or 3, including 0, falls
    /// back to the first barrel alone. Setting PocetStrel does not call this, so the barrels change
    /// only when this method runs.
    /// </summary>
    public void CheckNumOfGuns()
    {
        switch (pocetStrel)
        {
            case 1:
                {
                    Kanon.SetActive(true);
                    Kanon2.SetActive(false);
                    Kanon3.SetActive(false);
                    break;
                }
            case 2:
                {
                    Kanon.SetActive(true);
                    Kanon2.SetActive(true);
                    Kanon3.SetActive(false);
                    break;
                }
            case 3:
                {
                    Kanon.SetActive(true);
                    Kanon2.SetActive(true);
                    Kanon3.SetActive(true);
                    break;
                }
            default:
                {
                    Kanon.SetActive(true);
                    Kanon2.SetActive(false);
                    Kanon3.SetActive(false);
                    break;
                }
        }
    }

    /// <summary>
    /// Bullet mode uses one fire time for all barrels, so with pocetStrel 3 all three clones leave
    /// in the same frame and the shot sound plays once per volley.
    /// </summary>
    void KulometSlow()
    {
        if (Input.GetMouseButton(0) && Kulomet  && Time.time > nextFire)
        {
            // Set the next time to fire to now plus the delay between bullets.
            nextFire = Time.time + frekvence_stelby;

            PlayShotAudio(1);

            if (pocetStrel == 1)
            {
                MakeClone(Kanon);
            }
            if (pocetStrel == 2)
            {
                MakeClone(Kanon);
                MakeClone(Kanon2);
            }
            if (pocetStrel == 3)
            {
                MakeClone(Kanon);
                MakeClone(Kanon2);
                MakeClone(Kanon3);
            }

        } 

    }


    /// <summary>
    /// Ray mode gives each active barrel its own fire time and writes back the value that
    /// KulometRayShot returns.
    /// </summary>
    void KulometRayCount()
    {
        if (pocetStrel == 1)
            nextFire = KulometRayShot(Kanon, nextFire);
        if (pocetStrel == 2)
        {
            nextFire = KulometRayShot(Kanon, nextFire);
            nextFire2 = KulometRayShot(Kanon2, nextFire2);
        }
        if (pocetStrel == 3)
        {
            nextFire = KulometRayShot(Kanon, nextFire);
            nextFire2 = KulometRayShot(Kanon2, nextFire2);
            nextFire3 = KulometRayShot(Kanon3, nextFire3);
        }



    }

    public void setFrekvence(float frek)
    {
        frekvence_stelby = frek;
    }
    public float getFrekvence()
    {
        return frekvence_stelby;
    }

    public void EquipMachineGun()
    {
        Kulomet = true;
    }
    public void EquipShotgun()
    {
        Kulomet = false;
    }

    public int PocetStrel
    {
        get { return pocetStrel; }
        set { pocetStrel = value; }
    }

	/// <summary>
	/// Randomises the pitch to within 0.1 of the given value and the volume to between 0.4 and 0.5
	/// on this object's AudioSource, then hands its clip to the AudioPlayer component on the same
	/// object.
	/// </summary>
	public void PlayShotAudio(float pitch)
	{
         GetComponent<AudioSource> ().pitch = Random.Range(pitch-0.1f, pitch+0.1f);
         GetComponent<AudioSource> ().volume = Random.Range(0.4f, 0.5f);
         AudioPlayer audiply = (AudioPlayer)GetComponent(typeof(AudioPlayer));
         audiply.PlayAudio (GetComponent<AudioSource>().clip);

	}

    void Update()
    {

        // The two modes are checked independently, so with both flags on, a single frame can fire
        // both bullets and beams.
        if (Kulomet)
        {
            KulometSlow();
        }
        if (KulometRay)
        {
            KulometRayCount();
            DisableEfects();
        }

        // Only an exact zero shows the out-of-ammo object; the else branch hides it again once the
        // count is non-zero.
        if (magazine == 0)
        {
            outOffAmmo.SetActive(true);
           
                
        }
        else
        {
            if (outOffAmmo.activeSelf)
            {
                outOffAmmo.SetActive(false);
            }
        }
      

    }

}
